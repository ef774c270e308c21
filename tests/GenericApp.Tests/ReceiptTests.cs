/*
 * Drives the pending-receipts page from end to end. Each test signs in, empties the local
 * database, stores one receipt per request id given and opens the page from the drawer. It then
 * taps Enviar and checks the three counter labels and which receipts stay stored. Send relies on
 * OpenPage having left the page in front.
 */
using System.Linq;
using GenericApp.ContentPages;
using GenericApp.Models;
using Xamarin.Forms;
using Xunit;

namespace GenericApp.Tests
{
    /// <summary>
    /// "Enviar comprobaciones pendientes" sends the receipts kept in the app's local file.
    /// </summary>
    public class ReceiptTests : PhoneTest
    {
        EnviarInformacionPendiente OpenPage(params int[] solicitudes)
        {
            SignIn("empleado1");
            // Clearing the database first makes the stored count match the ids passed exactly, so
            // OpenPage(1, 1, 2) yields three pending receipts even though two share request 1.
            App.Database.DeleteAllAsync().Wait();
            foreach (var solicitud in solicitudes)
                App.Database.SendDataSaveItemAsync(new SendData { Id = -1, SOLICITUD_ID = solicitud, USER_CODE = "empleado1", MONTO_CAPTURADO = "150.5", FECHA_GASTO = "2026-11-11", CONCEPTO = "Comida", BASE64FILE1 = "UERG" }).Wait();
            Ui(() => ((MainMenu)app.MainPage).IsPresented = true);
            // Drawer row 1 is the pending-receipts entry, which the cast in the return depends on.
            TapRow(1);
            return (EnviarInformacionPendiente)Front;
        }

        string[] Labels => Ui(() => Front.Descendants().OfType<Label>().Select(l => l.Text).ToArray());

        void Send()
        {
            Tap("Enviar");
            // The wait ends only when the button is enabled again and no label still reads the
            // bare "Comprobaciones enviadas: " text without a count.
            WaitFor(() => Button("Enviar").IsEnabled && !Labels.Contains("Comprobaciones enviadas: "), "send");
        }

        [Fact]
        public void SendsEachPendingReceiptAndDeletesTheAccepted()
        {
            OpenPage(1, 1, 2);
            Assert.Equal("Comprobaciones por enviar: 3", Labels[0]);
            Send();
            Assert.Equal(new[] { "Comprobaciones por enviar: 0", "Comprobaciones enviadas: 3", "Comprobaciones no enviadas: 0" }, Labels);
            Assert.Empty(App.Database.ComprobacionesPorEnviar().Result);
        }

        [Fact]
        public void RejectedReceiptsAndThoseWithNoServerStay()
        {
            // The test expects the receipt for request 6 to be refused while the one for request 1
            // is accepted, giving one sent, one not sent and one left.
            OpenPage(1, 6);
            Send();
            Assert.Equal(new[] { "Comprobaciones por enviar: 1", "Comprobaciones enviadas: 1", "Comprobaciones no enviadas: 1" }, Labels);
            Assert.Equal(6, Assert.Single(App.Database.ComprobacionesPorEnviar().Result).SOLICITUD_ID);

            // With the server stopped the whole send fails, the alert is dismissed, and the
            // refused receipt must still be stored.
            StopServer();
            Tap("Enviar");
            Alert("No se pudo enviar la información al servidor").SetResult(false);
            WaitFor(() => Button("Enviar").IsEnabled);
            Assert.Single(App.Database.ComprobacionesPorEnviar().Result);
        }
    }
}
