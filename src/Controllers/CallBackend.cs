/*
 * Posts JSON requests to the backend at CTE.SERVER_URL and turns the replies into SolicitudModel
 * lists, a single SolicitudModel, a status string or a RETURN_DATA. Every call reads the user code
 * and bearer token from App.Current.Properties, so the keys CTE.SESSION_USER_CODE and
 * CTE.SESSION_TOKEN must be stored before any method runs. Each method builds its own HttpClient
 * and counts only HTTP 200 as success. On failure no exception escapes: the list methods skip
 * their callback, and the other methods return an empty string or null.
 */
using GenericApp.Code;
using GenericApp.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace GenericApp.Controllers
{
    public class CallBackend
    {
        /// <summary>
        /// Posts the session user code to GetAllByEmployee and passes the returned requests,
        /// formatted for display, to action. The callback runs at most once. It gets the list, or
        /// null if the body is JSON null. On a non-200 status or any exception it does not run.
        /// </summary>
        public async static Task MyRequests(Action<IEnumerable<SolicitudModel>> action)
        {
            // Every exception is swallowed, including one thrown by action itself, so the caller
            // gets neither a callback nor an error.
            try
            {
                // TrimEnd removes any trailing slashes from SERVER_URL, so the path is joined with
                // exactly one '/'.
                var restURL = CTE.SERVER_URL.TrimEnd('/') + "/api/Solicitud/GetAllByEmployee";
                // USER_CODE and USUARIO_ID both carry the session user code. If the session key is
                // missing, the indexer throws and the catch absorbs it.
                var jsonData = JsonConvert.SerializeObject(new SolicitudModel
                {
                    USER_CODE = App.Current.Properties[CTE.SESSION_USER_CODE].ToString(),
                    USUARIO_ID = App.Current.Properties[CTE.SESSION_USER_CODE].ToString()
                });
                var content = new StringContent(jsonData, Encoding.UTF8, "application/json");
                var strToken = App.Current.Properties[CTE.SESSION_TOKEN].ToString();
                // A new client is created and disposed on each call, so the headers set next apply
                // to this request only.
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", strToken);
                using var result = await client.PostAsync(restURL, content);

                // Only exactly 200 counts as success. Any other code, including other 2xx codes
                // such as 204, skips the callback without notice.
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    var data = JsonConvert.DeserializeObject<IEnumerable<SolicitudModel>>(await result.Content.ReadAsStringAsync());
                    if (data != null)
                    {
                        foreach (var item in data)
                        {
                            // Convert.ToDateTime turns a null FECHA_INICIO into DateTime.MinValue
                            // instead of throwing. .Date drops the time, and the '/' in the format
                            // becomes the current culture's date separator.
                            item.FECHA_INICIO_STR = Convert.ToDateTime(item.FECHA_INICIO).Date.ToString("dd/MM/yyyy");
                            item.FECHA_FIN_STR = Convert.ToDateTime(item.FECHA_FIN).Date.ToString("dd/MM/yyyy");
                            // PERIODO joins the two strings with ' al ', giving '<start> al
                            // <end>', both in dd/MM/yyyy form.
                            item.PERIODO = item.FECHA_INICIO_STR + " al " + item.FECHA_FIN_STR;
                            // Format 'C' follows the current culture. Under a culture with a '$'
                            // symbol and two decimals, 1500.5 becomes '$1,500.50'.
                            item.MONTO_SOLICITADO_STR = item.MONTO_TOTAL_SOLICITADO.ToString("C");
                            // The comparisons are ordinal and case-sensitive, so 'validar' in
                            // lower case keeps its raw text.
                            if (item.ESTATUS_SOLICITUD == "VALIDAR")
                            {
                                item.ESTATUS_SOLICITUD = "SOLICITUD EN PROCESO DE AUTORIZACION";
                            }
                            else if (item.ESTATUS_SOLICITUD == "APROBADA")
                            {

                                item.NOTAS_HISTORIA = "";
                            }

                            // Las solcitudes cerradas mandarlas a mostrar como cerradas
                            if (item.ESTATUS_INTERNO == CTE.SOLICITUD_CERRADA)
                            {
                                // This check runs after the status rewrite above, so a closed item
                                // ends as 'CERRADA' even if it arrived as 'VALIDAR'.
                                item.ESTATUS_SOLICITUD = "CERRADA";
                            }
                        }
                    }
                    // The edits above were made on the items themselves, so action sees the
                    // formatted values.
                    action(data);
                }

            }
            catch (Exception)
            {

            }
        }
        

        /// <summary>
        /// Posts SOLICITUD_ID with the session user code and returns the status text from the
        /// reply. It returns an empty string on a non-200 status, a JSON null body or any
        /// exception.
        /// </summary>
        public async static Task<string> GetRequestStatus(SolicitudModel model)
        {
            try
            {
                var restURL = CTE.SERVER_URL.TrimEnd('/') + "/api/Solicitud/GetRequestStatus";
                var jsonData = JsonConvert.SerializeObject(new SolicitudModel
                {
                    USER_CODE = App.Current.Properties[CTE.SESSION_USER_CODE].ToString(),
                    USUARIO_ID = App.Current.Properties[CTE.SESSION_USER_CODE].ToString(),
                    SOLICITUD_ID = model.SOLICITUD_ID
                });
                var content = new StringContent(jsonData, Encoding.UTF8, "application/json");
                var strToken = App.Current.Properties[CTE.SESSION_TOKEN].ToString();
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", strToken);
                using var result = await client.PostAsync(restURL, content);

                if (result.StatusCode == HttpStatusCode.OK)
                {
                    // The body must be a JSON string literal. A quoted "APROBADA" yields APROBADA,
                    // while bare unquoted text fails to parse and ends in the catch.
                    var data = JsonConvert.DeserializeObject<string>(await result.Content.ReadAsStringAsync());
                    if (data != null)
                    {
                        return data;
                    }
                }
                return "";

            }
            catch (Exception)
            {
                return "";
            }
        }
        
		/// <summary>
		/// Loads one request by SOLICITUD_ID. It returns null on a non-200 status or any exception,
		/// and also when the body is JSON null, so callers must check for null.
		/// </summary>
		public async static Task<SolicitudModel> GetRequest(SolicitudModel model)
		{
			try
			{
				var restURL = CTE.SERVER_URL.TrimEnd('/') + "/api/Solicitud/GetOne";
				var jsonData = JsonConvert.SerializeObject(new SolicitudModel
				{
					USER_CODE = App.Current.Properties[CTE.SESSION_USER_CODE].ToString(),
					USUARIO_ID = App.Current.Properties[CTE.SESSION_USER_CODE].ToString(),
					SOLICITUD_ID = model.SOLICITUD_ID
				});
				var content = new StringContent(jsonData, Encoding.UTF8, "application/json");
				var strToken = App.Current.Properties[CTE.SESSION_TOKEN].ToString();
				using var client = new HttpClient();
				client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", strToken);
				using var result = await client.PostAsync(restURL, content);

				if (result.StatusCode == HttpStatusCode.OK)
				{
					return JsonConvert.DeserializeObject<SolicitudModel>(await result.Content.ReadAsStringAsync());
				}
				return null;

			}
			catch (Exception)
			{
                return null;
			}
		}

        /// <summary>
        /// Works like MyRequests but posts only USER_CODE to GetAll, leaves USUARIO_ID at its
        /// default, and keeps a 'VALIDAR' status text as received.
        /// </summary>
        public async static Task ViewAuthorizerRequests(Action<IEnumerable<SolicitudModel>> action)
        {
            try
            {

                var restURL = CTE.SERVER_URL.TrimEnd('/') + "/api/Solicitud/GetAll";
                var jsonData = JsonConvert.SerializeObject(new SolicitudModel
                {
                    USER_CODE = App.Current.Properties[CTE.SESSION_USER_CODE].ToString()
                });
                var content = new StringContent(jsonData, Encoding.UTF8, "application/json");
                var strToken = App.Current.Properties[CTE.SESSION_TOKEN].ToString();
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", strToken);
                using var result = await client.PostAsync(restURL, content);


                if (result.StatusCode == HttpStatusCode.OK)
                {
                    var data = JsonConvert.DeserializeObject<IEnumerable<SolicitudModel>>(await result.Content.ReadAsStringAsync());
                    // A JSON null body makes this foreach throw. The catch absorbs it, so action
                    // is not called, whereas MyRequests passes the null on.
                    foreach (var item in data)
                    {
                        // Uses the same display formatting as MyRequests: dd/MM/yyyy dates,
                        // PERIODO and currency text.
                        item.FECHA_INICIO_STR = Convert.ToDateTime(item.FECHA_INICIO).Date.ToString("dd/MM/yyyy");
                        item.FECHA_FIN_STR = Convert.ToDateTime(item.FECHA_FIN).Date.ToString("dd/MM/yyyy");
                        item.PERIODO = item.FECHA_INICIO_STR + " al " + item.FECHA_FIN_STR;
                        item.MONTO_SOLICITADO_STR = item.MONTO_TOTAL_SOLICITADO.ToString("C");
                        if (item.ESTATUS_SOLICITUD == "VALIDAR")
                        {
                        }
                        else if (item.ESTATUS_SOLICITUD == "APROBADA")
                        {
                            item.NOTAS_HISTORIA = "";
                        }

                        // Las solcitudes cerradas mandarlas a mostrar como cerradas
                        if (item.ESTATUS_INTERNO == CTE.SOLICITUD_CERRADA)
                        {
                            item.ESTATUS_SOLICITUD = "CERRADA";
                        }
                    }
                    action(data);
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Sends a new request (SOLICITUD_ID 0) or the changes to one in CAPTURA. Returns null on a
        /// non-200 status or any exception.
        /// </summary>
        public static Task<RETURN_DATA> Guardar(SolicitudModel model)
        {
            return SendRequest("/api/Solicitud/Guardar", model);
        }

        /// <summary>
        /// Sends the approver's answer: ESTATUS_SOLICITUD "APROBADA", or "CAPTURA" to send the
        /// request back to the employee. Returns null on failure.
        /// </summary>
        public static Task<RETURN_DATA> Autorizar(SolicitudModel model)
        {
            return SendRequest("/api/Solicitud/Autorizar", model);
        }

        /// <summary>
        /// Shared by Guardar and Autorizar. It stamps the session user code onto the caller's
        /// model, posts the whole model to api and reads a RETURN_DATA reply.
        /// </summary>
        async static Task<RETURN_DATA> SendRequest(string api, SolicitudModel model)
        {
            try
            {
                var restURL = CTE.SERVER_URL.TrimEnd('/') + api;
                // This writes USER_CODE on the passed object itself, so the caller sees the change
                // after the call returns.
                model.USER_CODE = App.Current.Properties[CTE.SESSION_USER_CODE].ToString();
                var content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
                var strToken = App.Current.Properties[CTE.SESSION_TOKEN].ToString();
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", strToken);
                using var result = await client.PostAsync(restURL, content);

                if (result.StatusCode == HttpStatusCode.OK)
                {
                    // A JSON null body also yields null, the same value returned for failures.
                    return JsonConvert.DeserializeObject<RETURN_DATA>(await result.Content.ReadAsStringAsync());
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
