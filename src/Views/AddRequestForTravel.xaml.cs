using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GenericApp.Code;
using GenericApp.Controllers;
using GenericApp.Models;

namespace GenericApp.Views
{
    /// <summary>
    /// The request page: a new request, one in CAPTURA to modify and send, any other to consult,
    /// and, for the approver, one in VALIDAR to authorize or send back. After a change it sends
    /// "FORCE_LOAD_DATA", so the list it came from reloads.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddRequestForTravel : ContentPage
    {
        readonly int solicitudId;

        public AddRequestForTravel()
        {
            InitializeComponent();
            pickerFechaInicio.Date = DateTime.Today;
            pickerFechaFin.Date = DateTime.Today;
        }

        public AddRequestForTravel(int id, SolicitudModel request) : this()
        {
            solicitudId = id;
            labelSolicitud.Text = "No. Solicitud: " + id + " - " + request.ESTATUS_SOLICITUD;
            entryNumeroSiniestro.Text = request.NUMERO_SINIESTRO;
            entryNumeroPoliza.Text = request.NUMERO_POLIZA;
            entryAsegurado.Text = request.ASEGURADO;
            entryAseguradora.Text = request.ASEGURADORA;
            entryAjustador.Text = request.AJUSTADOR;
            pickerFechaInicio.Date = request.FECHA_INICIO ?? DateTime.Today;
            pickerFechaFin.Date = request.FECHA_FIN ?? DateTime.Today;
            entryMonto.Text = request.MONTO_TOTAL_SOLICITADO.ToString();
            editorNotas.Text = request.NOTAS;
            entryNotasAutorizador.Text = request.NOTAS_DEL_AUTORIZADOR;
        }

        /// <summary>
        /// CTE.IS_DISABLED makes the page read-only: nothing can be edited or sent.
        /// </summary>
        public string SetDisabled
        {
            set
            {
                var editable = value != CTE.IS_DISABLED;
                foreach (var entry in new InputView[] { entryNumeroSiniestro, entryNumeroPoliza, entryAsegurado, entryAseguradora, entryAjustador, entryMonto, editorNotas })
                    entry.IsReadOnly = !editable;
                pickerFechaInicio.IsEnabled = editable;
                pickerFechaFin.IsEnabled = editable;
                buttonEnviar.IsVisible = editable;
            }
        }

        /// <summary>
        /// Shows the approver's notes and the Autorizar and Rechazar buttons.
        /// </summary>
        public bool AuthorizerEnabled
        {
            get => layoutAutorizador.IsVisible;
            set => layoutAutorizador.IsVisible = value;
        }

        async void Enviar_Clicked(object sender, EventArgs e)
        {
            if (!decimal.TryParse(entryMonto.Text, out decimal monto))
            {
                await DisplayAlert("Aviso", "Captura el monto solicitado", "Ok");
                return;
            }
            var returnData = await Send(CallBackend.Guardar(new SolicitudModel
            {
                SOLICITUD_ID = solicitudId,
                USUARIO_ID = App.Current.Properties[CTE.SESSION_USER_CODE].ToString(),
                NUMERO_SINIESTRO = entryNumeroSiniestro.Text,
                NUMERO_POLIZA = entryNumeroPoliza.Text,
                ASEGURADO = entryAsegurado.Text,
                ASEGURADORA = entryAseguradora.Text,
                AJUSTADOR = entryAjustador.Text,
                FECHA_INICIO = pickerFechaInicio.Date,
                FECHA_FIN = pickerFechaFin.Date,
                MONTO_TOTAL_SOLICITADO = monto,
                NOTAS = editorNotas.Text
            }));
            if (returnData)
            {
                Navigation.InsertPageBefore(new ShowInfo(), this);
                await Navigation.PopAsync();
            }
        }

        void Autorizar_Clicked(object sender, EventArgs e)
        {
            Authorize("APROBADA");
        }

        void Rechazar_Clicked(object sender, EventArgs e)
        {
            Authorize("CAPTURA");
        }

        async void Authorize(string estatus)
        {
            if (await Send(CallBackend.Autorizar(new SolicitudModel
            {
                SOLICITUD_ID = solicitudId,
                ESTATUS_SOLICITUD = estatus,
                NOTAS_DEL_AUTORIZADOR = entryNotasAutorizador.Text
            })))
                await Navigation.PopAsync();
        }

        /// <summary>
        /// Waits for the server's answer with the buttons off. On success the lists are told to
        /// reload; otherwise the server's message, or the connection notice, is shown.
        /// </summary>
        async Task<bool> Send(Task<RETURN_DATA> call)
        {
            IsEnabled = false;
            var returnData = await call;
            IsEnabled = true;
            if (returnData != null && returnData.Code == CTE.CTE_TRANSACCION_CORRECTA)
            {
                MessagingCenter.Send(this, "FORCE_LOAD_DATA");
                return true;
            }
            await DisplayAlert("Aviso", returnData?.Message ?? "No se puede conectar al servidor", "Ok");
            return false;
        }
    }
}
