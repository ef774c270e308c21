/*
 * Uploads locally stored expense receipts to the server and reports how many went through. The
 * constructor counts pending records for the summary label, and the button runs the upload. The
 * upload loop turns each stored record into a request model and posts it as JSON with the
 * session's bearer token. The local record is deleted only when the server replies with the
 * success code. The labels are then refreshed. The user code and token come from
 * Application.Current.Properties, so a session must already be stored there.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Settings;
using GenericApp.Code;
using GenericApp.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

using System.Text;

namespace GenericApp.ContentPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class EnviarInformacionPendiente : ContentPage
    {
        /// <summary>
        /// These controls are fields so that EnviarInformacion can rewrite their text and toggle
        /// the button after the upload.
        /// </summary>
        Label labelCompResumen = new Label();
        Label labelCompEnviadasOk = new Label();
        Label labelCompEnviadasError = new Label();
        Button botonEnviar = new Button();

        public EnviarInformacionPendiente()
        {
            // This count is taken once, so the summary label only changes again when an upload
            // finishes.
            int iTotal = RevisarComprobacionesPendientes();

            botonEnviar.Text = "Enviar";
            botonEnviar.FontSize = 20;
            botonEnviar.FontAttributes = FontAttributes.Bold;
            botonEnviar.Clicked += async (sender, e) =>
            {
                await EnviarInformacion();
            };

            labelCompResumen.Text = "Comprobaciones por enviar: " + iTotal;
            labelCompResumen.FontSize = 20;
            labelCompResumen.FontAttributes = FontAttributes.Bold;
            labelCompResumen.TextColor = Color.Black;

            //Resumen enviados
            labelCompEnviadasOk.Text = "Comprobaciones enviadas: ";
            labelCompEnviadasOk.FontSize = 20;
            labelCompEnviadasOk.FontAttributes = FontAttributes.Bold;
            labelCompEnviadasOk.TextColor = Color.Blue;

            labelCompEnviadasError.Text = "Comprobaciones no enviadas: ";
            labelCompEnviadasError.FontSize = 20;
            labelCompEnviadasError.FontAttributes = FontAttributes.Bold;
            labelCompEnviadasError.TextColor = Color.Red;

            StackLayout stackLayoutEncabezado = new StackLayout();
            stackLayoutEncabezado.Children.Add(labelCompResumen);
            stackLayoutEncabezado.Children.Add(new BoxView { Color = Color.Transparent, WidthRequest = 200, HeightRequest = 50 });
            stackLayoutEncabezado.Children.Add(botonEnviar);
            stackLayoutEncabezado.Children.Add(new BoxView { Color = Color.Transparent, WidthRequest = 200, HeightRequest = 50 });
            stackLayoutEncabezado.Children.Add(labelCompEnviadasOk);
            stackLayoutEncabezado.Children.Add(labelCompEnviadasError);
            
            

            var scrollView = new ScrollView
            {
                Content = stackLayoutEncabezado
            };


            this.Content = scrollView;
            this.Title = "Enviar comprobaciones";
        }

        /// <summary>
        /// Verifica si existen solicitudes no enviadas.
        /// </summary>
        private int RevisarComprobacionesPendientes()
        {
            // When the lookup returns null, the count stays 0.
            int iResult = 0;
            var objLista = App.Database.ComprobacionesPorEnviar();
            if (objLista != null)
            {
                iResult = objLista.Result.Count;
            }
            return iResult;
        }

       /// <summary>
       /// Trata de enviar la información capturada en la app
       /// </summary>
        private async Task EnviarInformacion()
        {
            // The button stays disabled until the finally block, which blocks a second tap from
            // starting an overlapping upload of the same records.
            botonEnviar.IsEnabled = false;
            try
            {
                int iTotalOk = 0;
                int iTotalError = 0;
                int iTotalPendientes = 0;

                //obtenemos las solicitudes pendientes de ENVIAR
                var objComprobacionesPorEnviar = App.Database.ComprobacionesPorEnviar();


                // With nothing pending, no loading dialog is shown and the loop below does
                // nothing.
                if (objComprobacionesPorEnviar.Result.Count >= 1)
                {
                    UserDialogs.Instance.ShowLoading("Enviando información al servidor, espere...");
                }

                iTotalPendientes = objComprobacionesPorEnviar.Result.Count;

                foreach (var item in objComprobacionesPorEnviar.Result)
                {
                    string sUrl;

                    //Variables utilizadas para el envio de solicitudes
                    ComprobanteMovilModel objComprobanteMovilModel = new ComprobanteMovilModel();

                    // Properties is a dictionary, so a missing session key throws here and ends in
                    // the catch block's alert.
                    objComprobanteMovilModel.USER_CODE = Application.Current.Properties[CTE.SESSION_USER_CODE].ToString();
                    objComprobanteMovilModel.SOLICITUD_ID = item.SOLICITUD_ID;
                    objComprobanteMovilModel.FECHA_REGISTRO = DateTime.Now;
                    objComprobanteMovilModel.MONTO_CAPTURADO = Convert.ToDecimal(item.MONTO_CAPTURADO);
                    // Empty notes and an empty second file are not copied, so the model keeps its
                    // default for those fields.
                    if (item.NOTAS != null && item.NOTAS != "")
                    {
                        objComprobanteMovilModel.NOTAS = item.NOTAS;
                    }
                    objComprobanteMovilModel.CONCEPTO = item.CONCEPTO;
                    objComprobanteMovilModel.CONCEPTO_ID = item.CONCEPTO_ID;
                    objComprobanteMovilModel.VOBO_FINANZAS = false;
                    objComprobanteMovilModel.ORIGEN_DATOS = item.ORIGEN_DATOS;
                    objComprobanteMovilModel.BASE64FILE1 = item.BASE64FILE1;

                    if (item.BASE64FILE2 != null && item.BASE64FILE2 != "")
                    {
                        objComprobanteMovilModel.BASE64FILE2 = item.BASE64FILE2;
                    }
                    objComprobanteMovilModel.FECHA_GASTO = Convert.ToDateTime(item.FECHA_GASTO);

                    var token = Application.Current.Properties[CTE.SESSION_TOKEN].ToString();

                    sUrl = CTE.SERVER_URL.TrimEnd('/') + "/api/Solicitud/InsertaComprobanteMovil";

                    var json = JsonConvert.SerializeObject(objComprobanteMovilModel);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    // Each request uses its own client, carrying the JSON Accept header and the
                    // session bearer token; it is released after this receipt.
                    using HttpClient httpClient = new HttpClient();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    using var response = await httpClient.PostAsync(sUrl, content);

                    if (response.IsSuccessStatusCode)
                    {
                        // Result blocks on the body read inside this async method.
                        var responseData = response.Content.ReadAsStringAsync().Result;

                        RETURN_DATA returnData = null;
                        JToken data = JToken.Parse(responseData);
                        // The server may answer with one object or an array. For an array, only
                        // its first element is used.
                        if (data.Type != JTokenType.Array)
                        {
                            returnData = JsonConvert.DeserializeObject<RETURN_DATA>(data.ToString());
                        }
                        else
                        {
                            returnData = JsonConvert.DeserializeObject<List<RETURN_DATA>>(responseData)[0];
                        }

                        // Only this code removes the record from local storage, so any other reply
                        // leaves it to be sent again later.
                        if (returnData.Code == CTE.CTE_TRANSACCION_CORRECTA)
                        {
                            //borramos la información de MEMORIA local
                            await App.Database.SendDataDeleteItemAsync(item);
                            iTotalOk += 1;
                        }
                        else
                        {
                            // A non-success HTTP status is counted as neither sent nor failed. For
                            // example, with 5 pending, 3 succeeding, 1 returning another code and
                            // 1 returning HTTP 500, the labels show 3 sent, 1 not sent and 2 still
                            // to send.
                            iTotalError += 1;
                        }
                    }
                }

                labelCompEnviadasOk.Text = "Comprobaciones enviadas: " + iTotalOk;
                labelCompEnviadasError.Text = "Comprobaciones no enviadas: " + iTotalError;
                labelCompResumen.Text = "Comprobaciones por enviar: " + (iTotalPendientes - iTotalOk);

            }
            catch (Exception)
            {
                // The loading dialog is hidden before the alert so it does not cover it. If the
                // exception happens partway through, the labels are not updated, but records
                // already deleted stay deleted.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("Aviso", "No se pudo enviar la información al servidor", "Ok");
            }
            finally
            {
                // This runs on both paths, so the dialog is always cleared and the button is
                // enabled again.
                UserDialogs.Instance.HideLoading();
                botonEnviar.IsEnabled = true;
            }
        }
    }
}
