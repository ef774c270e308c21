/*
 * Exercises the travel-request screens under both profiles. The employee's list loads, refreshes
 * and opens each request with a title and editability set by its status. New or modified requests
 * are sent and come back with a new status. The approver's list opens requests to authorize or
 * send back, and PrePublish leads to a new request. Most tests sign in, wait for the list, then
 * open rows through Opened and go Back, so row indices follow the list order the first test
 * asserts.
 */
using System.Linq;
using System.Threading.Tasks;
using GenericApp.Models;
using GenericApp.Views;
using Xamarin.Forms;
using Xunit;

namespace GenericApp.Tests
{
    /// <summary>
    /// The employee's list, the request page (new, modify, consult), the approver's list and its
    /// answers, PrePublish.
    /// </summary>
    public class RequestTests : PhoneTest
    {
        /// <summary>
        /// Retries until the request list holds exactly count rows; the count also labels the wait.
        /// </summary>
        void WaitForRows(int count) => WaitFor(() => Rows<SolicitudModel>().Count == count, count + " rows");

        void Back() => Ui(() => { Front.Navigation.PopAsync(); });

        /// <summary>
        /// Blocks until the request page is in front, so callers can read its title at once.
        /// </summary>
        AddRequestForTravel Opened(int row)
        {
            TapRow(row);
            WaitFor(() => Front is AddRequestForTravel, "request page");
            return (AddRequestForTravel)Front;
        }

        /// <summary>
        /// A refresh while the last load still runs: both loads go out before either answers.
        /// </summary>
        static void LoadTwiceAtOnce(System.Func<Task> load) => Task.WhenAll(Ui(() => new[] { load(), load() })).Wait();

        /// <summary>
        /// A page counts as editable only when the send button is visible and the first Entry
        /// accepts input; if either check fails, the result is false.
        /// </summary>
        bool Editable => Ui(() => Button("Enviar solicitud").IsVisible && !Front.Descendants().OfType<Entry>().First().IsReadOnly);

        [Fact]
        public void MyRequestsListsOwnRequestsWithPeriodAmountStatusAndRefreshes()
        {
            SignIn("empleado1");
            WaitForRows(5);
            var rows = Rows<SolicitudModel>();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, rows.Select(r => r.SOLICITUD_ID));
            // Row 0 shows its period as two dd/MM/yyyy dates joined by "al" and its amount of 3500
            // with a dollar sign, thousands separator and two decimals.
            Assert.Equal("10/11/2026 al 12/11/2026", rows[0].PERIODO);
            Assert.Equal("$3,500.00", rows[0].MONTO_SOLICITADO_STR);
            Assert.Equal(new[] { "CAPTURA", "SOLICITUD EN PROCESO DE AUTORIZACION", "APROBADA", "DEPOSITADA", "CERRADA" }, rows.Select(r => r.ESTATUS_SOLICITUD));

            var list = Ui(() => Front.Descendants().OfType<ListView>().First());
            var before = Ui(() => list.ItemsSource);
            // Comparing ItemsSource with the saved reference proves the refresh assigned a new
            // list rather than keeping the old one.
            Ui(() => ((IListViewController)list).SendRefreshing());
            WaitFor(() => list.ItemsSource != before && !list.IsRefreshing && Rows<SolicitudModel>().Count == 5, "refresh");

            // Two overlapping loads must leave five rows, not ten.
            LoadTwiceAtOnce(((ViewModels.RequestHistoryViewModel)Front.BindingContext).DoWork);
            Assert.Equal(5, Rows<SolicitudModel>().Count);
        }

        [Fact]
        public void TapOpensTheRequestPageByStatus()
        {
            SignIn("empleado1");
            WaitForRows(5);
            // Each tuple is row, title and editability. Only the CAPTURA request can be edited.
            // The two in authorization or APROBADA open read-only under the modify title, and
            // DEPOSITADA opens for consulting.
            foreach (var (row, title, editable) in new[] { (0, "Modificar solicitud", true), (1, "Modificar solicitud", false), (2, "Modificar solicitud", false), (3, "Consultar solicitud", false) })
            {
                Assert.Equal(title, Opened(row).Title);
                Assert.Equal(editable, Editable);
                Back();
                WaitFor(() => Front is RequestView);
            }
            // Row 4 is the CERRADA request; tapping it leaves the list in front.
            TapRow(4);
            NoAlert("");
            Assert.IsType<RequestView>(Front);
        }

        [Fact]
        public void NewRequestChecksTheAmountSendsAndTheListReloads()
        {
            SignIn("empleado1");
            WaitForRows(5);
            Ui(() => Front.Descendants().OfType<FAB.Forms.FloatingActionButton>().Single().SendClicked());
            Assert.Equal("Nueva solicitud", Front.Title);
            // Entries are addressed by index: 0 takes the claim number, 2 the insured name and 5
            // the amount, as the check on the added row confirms.
            Type(0, "S-3001");
            Type(2, "Laura Paz");
            // "abc" is not an amount, so the send is refused with the amount alert and the page
            // stays for another try.
            Type(5, "abc");
            Tap("Enviar solicitud");
            Alert("Captura el monto solicitado").SetResult(false);

            Type(5, "2750.50");
            Tap("Enviar solicitud");
            WaitFor(() => Front is ShowInfo, "ShowInfo");
            Back();
            // Going back reloads the list, and the new request appears as a sixth row already in
            // authorization.
            WaitForRows(6);
            var added = Rows<SolicitudModel>().Last();
            Assert.Equal(("S-3001", "Laura Paz", 2750.50m, "SOLICITUD EN PROCESO DE AUTORIZACION"), (added.NUMERO_SINIESTRO, added.ASEGURADO, added.MONTO_TOTAL_SOLICITADO, added.ESTATUS_SOLICITUD));
        }

        [Fact]
        public void CapturaRequestModifiedAndSentGoesToValidar()
        {
            SignIn("empleado1");
            WaitForRows(5);
            Opened(0);
            Type(5, "3600");
            Tap("Enviar solicitud");
            WaitFor(() => Front is ShowInfo, "ShowInfo");
            Back();
            // The list reloads after Back, so the test waits until row 0 shows the new status
            // before checking the amount of 3600.
            WaitFor(() => Rows<SolicitudModel>().FirstOrDefault()?.ESTATUS_SOLICITUD == "SOLICITUD EN PROCESO DE AUTORIZACION", "VALIDAR");
            Assert.Equal(3600m, Rows<SolicitudModel>()[0].MONTO_TOTAL_SOLICITADO);
        }

        [Fact]
        public void ApproverAuthorizesOrSendsBackAValidarRequest()
        {
            SignIn("autorizador1");
            WaitForRows(6);
            // Rows 1 and 5 both open as "Autorizar solicitud". Autorizar moves a request to
            // APROBADA and Rechazar returns it to CAPTURA, and the notes typed into entry 7 are
            // kept as NOTAS_DEL_AUTORIZADOR.
            foreach (var (row, button, status) in new[] { (1, "Autorizar", "APROBADA"), (5, "Rechazar", "CAPTURA") })
            {
                var page = Opened(row);
                Assert.Equal("Autorizar solicitud", page.Title);
                Assert.True(page.AuthorizerEnabled);
                Assert.False(Editable);
                Type(7, "Notas de " + button);
                Tap(button);
                // Requiring six rows as well keeps the same index pointing at the same request
                // after the reload.
                WaitFor(() => Front is AuthorizerView && Rows<SolicitudModel>().Count == 6 && Rows<SolicitudModel>()[row].ESTATUS_SOLICITUD == status, status);
                Assert.Equal("Notas de " + button, Rows<SolicitudModel>()[row].NOTAS_DEL_AUTORIZADOR);
            }
        }

        [Fact]
        public void ApproverOpensOtherRequestsReadOnlyWithTheirTitles()
        {
            SignIn("autorizador1");
            WaitForRows(6);
            // Requests not awaiting authorization open read-only with the authorizer controls off,
            // and the title names their state.
            foreach (var (row, title) in new[] { (0, "Pendiente por usuario"), (2, "Consultar solicitud - aprobada"), (4, "Consultar solicitud - cerrada") })
            {
                var page = Opened(row);
                Assert.Equal(title, page.Title);
                Assert.False(page.AuthorizerEnabled);
                Assert.False(Editable);
                Back();
                WaitFor(() => Front is AuthorizerView);
            }
        }

        [Fact]
        public void ApproverListLoadsEachRequestOnceAndWhenEmptyGivesTheNotice()
        {
            SignIn("autorizador1");
            WaitForRows(6);
            // The approver's load must also not duplicate rows when it runs twice at once.
            LoadTwiceAtOnce(((ViewModels.AuthorizerViewModel)Front.BindingContext).DoWork);
            Assert.Equal(6, Rows<SolicitudModel>().Count);
            // With the server stopped, a refresh gives the empty-list notice and clears the rows.
            StopServer();
            Ui(() => ((IListViewController)Front.Descendants().OfType<ListView>().First()).SendRefreshing());
            Alert("No hay solicitudes pendientes de autorizar").SetResult(false);
            Assert.Empty(Rows<SolicitudModel>());
        }

        [Fact]
        public void PrePublishContinuarOpensTheNewRequestPage()
        {
            SignIn("empleado1");
            // PrePublish is pushed onto the current navigation stack, and Continuar must lead to
            // an editable request page.
            Ui(() => { Front.Navigation.PushAsync(new PrePublish()); });
            Tap("Continuar");
            WaitFor(() => Front is AddRequestForTravel, "request page");
            Assert.True(Editable);
        }
    }
}
