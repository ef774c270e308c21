/*
 * Checks the session flow from launch to exit: the login page and its alerts, the password mask,
 * account creation, the drawer rows, logout and the back-button prompt. Every test begins with
 * Start or SignIn. Several tests stop the server partway through to reach the connection alerts,
 * and the drawer row indices depend on the order asserted in DrawerRowsOpenTheirPages.
 */
using System.Linq;
using GenericApp.ContentPages;
using GenericApp.Models;
using GenericApp.Views;
using Xamarin.Forms;
using Xunit;

namespace GenericApp.Tests
{
    /// <summary>
    /// Start, sign in, create account, the drawer, logout, about, back.
    /// </summary>
    public class SessionTests : PhoneTest
    {
        [Fact]
        public void StartShowsLoginThenAfterSignInAndRestartTheMainMenu()
        {
            Start();
            Assert.IsType<LoginModalPage>(app.MainPage);
            Assert.IsType<LoginPage>(Front);

            Type(0, "empleado1");
            Type(1, "empleado1");
            Tap("Acceso al sistema");
            WaitFor(() => app.MainPage is MainMenu);
            // The second Start opens MainMenu directly only because the session properties are
            // saved first.
            Ui(() => app.SavePropertiesAsync().Wait());

            Start();
            Assert.IsType<MainMenu>(app.MainPage);
        }

        /// <summary>
        /// The profile decides the first page: an approver lands on AuthorizerView and an employee
        /// on RequestView, each with its own title.
        /// </summary>
        [Theory]
        [InlineData("autorizador1", typeof(AuthorizerView), "Autorizar/Consultar Sol. Viáticos")]
        [InlineData("empleado1", typeof(RequestView), "Mis solicitudes de viáticos")]
        public void SignInOpensTheProfilesListAndShowsTheUserInTheDrawer(string user, System.Type view, string title)
        {
            SignIn(user);
            Assert.IsType(view, Front);
            Assert.Equal(title, Front.Title);
            Ui(() => ((MainMenu)app.MainPage).IsPresented = true);
            // The signed-in user code must appear as a label once the drawer is open.
            Assert.Contains(Front.Descendants().OfType<Label>(), l => l.Text == user);
        }

        [Fact]
        public void SignInAlertsOnEmptyFieldWrongPasswordAndNoServer()
        {
            Start();
            // Only the user is filled, so the empty password triggers the first alert.
            Type(0, "empleado1");
            Tap("Acceso al sistema");
            Alert("Captura la clave y password").SetResult(false);

            Type(1, "malo");
            Tap("Acceso al sistema");
            Alert("Datos incorrectos!").SetResult(false);
            // Waiting for the button to be enabled again keeps the next attempt from starting
            // while the previous one is still running.
            WaitFor(() => Button("Acceso al sistema").IsEnabled);

            StopServer();
            Type(1, "empleado1");
            Tap("Acceso al sistema");
            Alert("No se puede conetar al servidor!").SetResult(false);
            WaitFor(() => Button("Acceso al sistema").IsEnabled);
            Assert.IsType<LoginModalPage>(app.MainPage);
        }

        [Fact]
        public void ShowPasswordTogglesTheMask()
        {
            Start();
            var password = Ui(() => Front.Descendants().OfType<Entry>().ElementAt(1));
            var check = Ui(() => Front.Descendants().OfType<XLabs.Forms.Controls.CheckBox>().Single());
            Assert.Equal("Mostrar password", check.DefaultText);
            // Checking the box unmasks the password entry, and unchecking it masks the entry
            // again.
            Ui(() => check.Checked = true);
            Assert.False(password.IsPassword);
            Ui(() => check.Checked = false);
            Assert.True(password.IsPassword);
        }

        [Fact]
        public void CreateAccountShowsItsPageCancelsAndCreates()
        {
            Start();
            Tap("Crear cuenta");
            Assert.IsType<CreateAccountPage>(Front);
            Tap("Cancelar");
            Assert.IsType<LoginPage>(Front);

            Tap("Crear cuenta");
            // Only the first field is filled, so creation is refused and the page stays.
            Type(0, "nuevo");
            Tap("Crear Cuenta");
            Alert("Captura la clave y el password").SetResult(false);
            Assert.IsType<CreateAccountPage>(Front);

            // With both password fields set to the same value, the account is created and the app
            // moves straight to MainMenu.
            Type(1, "clave");
            Type(2, "clave");
            Tap("Crear Cuenta");
            Alert("La cuenta ha sido creada").SetResult(false);
            Assert.IsType<MainMenu>(app.MainPage);
        }

        [Fact]
        public void DrawerRowsOpenTheirPages()
        {
            SignIn("empleado1");
            var menu = (MainMenu)app.MainPage;
            var rows = menu.menuList;
            // The drawer has four rows in this order: 0 requests, 1 receipts, 2 logout and 3
            // about.
            Assert.Equal(new[] { "Mis Solicitudes", "Enviar comprobaciones pendientes", "Cerrar sesión", "Acerca de esta App" }, rows.Select(r => r.Title));
            // Row 0 is visited last, so the loop ends back on the requests list.
            foreach (var (row, page) in new[] { (1, typeof(EnviarInformacionPendiente)), (3, typeof(PageAbout)), (0, typeof(RequestView)) })
            {
                Ui(() => menu.IsPresented = true);
                TapRow(row);
                Assert.IsType(page, Front);
            }
        }

        [Fact]
        public void LogoutAsksAndOnSiShowsTheLoginPage()
        {
            SignIn("empleado1");
            var menu = (MainMenu)app.MainPage;
            Ui(() => menu.IsPresented = true);
            TapRow(2);
            // Answering no keeps the same MainMenu with RequestView as its detail page, and the
            // prompt must not come back.
            Alert("Deseas cerrar la sesión?").SetResult(false);
            NoAlert("Deseas cerrar la sesión?");
            Assert.Same(menu, app.MainPage);
            Assert.IsType<RequestView>(Ui(() => ((NavigationPage)menu.Detail).CurrentPage));

            Ui(() => menu.IsPresented = true);
            TapRow(0);
            Ui(() => menu.IsPresented = true);
            TapRow(2);
            Alert("Deseas cerrar la sesión?").SetResult(true);
            WaitFor(() => app.MainPage is LoginModalPage);
            // Logging out resets the stored session: the logged-in flag becomes false and the
            // token an empty string.
            Assert.Equal(false, Ui(() => app.Properties[Code.CTE.SESSION_IS_LOGGED_IN]));
            Assert.Equal("", Ui(() => app.Properties[Code.CTE.SESSION_TOKEN]));
        }

        [Fact]
        public void AboutShowsTheAppAndItsNotice()
        {
            SignIn("empleado1");
            Ui(() => ((MainMenu)app.MainPage).IsPresented = true);
            TapRow(3);
            var texts = Ui(() => Front.Descendants().OfType<Label>().Select(l => l.Text).ToList());
            Assert.Equal("Acerca de esta App", Front.Title);
            Assert.Contains("JALRAREL Sistema de Inventarios ver 1.0.0", texts);
            Assert.Contains(texts, t => t.Contains("Aviso de Privacidad"));
        }

        [Fact]
        public void BackAsksAndOnSiEndsTheApp()
        {
            SignIn("empleado1");
            // A true result means the back press was handled, so the app asks before closing
            // instead of closing at once.
            Assert.True(Ui(() => app.MainPage.SendBackButtonPressed()));
            Alert("Deseas salir del sistema?").SetResult(false);
            // Answering no leaves the app running.
            Assert.False(FormsConsole.Phone.HasQuit);

            Ui(() => app.MainPage.SendBackButtonPressed());
            Alert("Deseas salir del sistema?").SetResult(true);
            WaitFor(() => FormsConsole.Phone.HasQuit);
        }
    }
}
