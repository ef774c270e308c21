/*
 * Builds a sign-in form in code and runs the login flow when the button is tapped. The flow checks
 * the two entries and asks Support.GetToken for an OAuth 2 token. It then posts the trimmed user
 * code with that bearer token to a profile endpoint and records the session in
 * App.Current.Properties. Finally it hands control to the injected login manager. Every failure
 * path hides the loading dialog and re-enables the button. A second button broadcasts a "Create"
 * message, and the checkbox switches password masking.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using GenericApp.Code;
using GenericApp.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GenericApp.ContentPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class LoginPage : ContentPage
    {
        // define controles objeto de la clase
        readonly Entry username;
        /// <summary>
        /// These entries are assigned later in the constructor than the click handler that reads
        /// them; that works because the lambda only reads the fields when the button is tapped,
        /// after construction has finished.
        /// </summary>
        readonly Entry password;
        /// <summary>
        /// Only its CheckedChanged event is used, to flip masking on the password entry.
        /// </summary>
        readonly XLabs.Forms.Controls.CheckBox passwordVisible;

        /// <summary>
        /// loginManager is only called after a token is obtained. It opens the main screen, so
        /// this page never navigates by itself.
        /// </summary>
        public LoginPage(ILoginManager loginManager)
        {
            var buttonLogin = new Button { Text = "Acceso al sistema" };
            // The handler captures buttonLogin so it can disable and re-enable itself around the
            // network calls.
            buttonLogin.Clicked += async (sender, e) =>
            {
                try
                {
                    // Whitespace-only input passes this check; the user code is trimmed later,
                    // when it is sent and stored.
                    if (string.IsNullOrEmpty(username.Text) || string.IsNullOrEmpty(password.Text))
                    {
                        await DisplayAlert("Aviso", "Captura la clave y password", "Reintentar");
                        return;
                    }

                    // Disabled before the first await so a second tap cannot start a parallel
                    // login; the success path never re-enables it because the page is replaced.
                    buttonLogin.IsEnabled = false;
                    UserDialogs.Instance.ShowLoading("Validando datos...");
                    IsBusy = true;

                    // Get oAuth 2 token
                    var url = $"{CTE.SERVER_URL}Token";
                    // The result is either a token or one of the sentinel strings "error" and
                    // "error_connection"; any other string is treated as a valid token below.
                    var token = await Support.GetToken(url, username.Text, password.Text);

                    if (token != "error" && token != "error_connection")
                    {
                        // Set autorization false before define perfil
                        App.Current.Properties[CTE.SESSION_IS_AUTORIZATOR] = false;

                        //Busca perfil del usuario actual para pasar autorizador    
                        url = CTE.SERVER_URL.TrimEnd('/') + "/api/Usuario/GetPerfilUsuario";
                        // The request body is CurrentUserModel serialized to JSON, for example
                        // {"USER_CODE":"abc"} when the entry holds " abc ".
                        var content = new StringContent(
                            JsonConvert.SerializeObject(new CurrentUserModel
                            {
                                USER_CODE = username.Text.Trim()
                            }), System.Text.Encoding.UTF8, "application/json");

                        // Configura encabezado con Token
                        using HttpClient httpClient = new HttpClient();
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        // The token from the previous step is sent as a Bearer authorization
                        // header on this single request.
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                        using HttpResponseMessage response = await httpClient.PostAsync(url, content);
                        // A non-success status does not stop the login: the authorizer flag keeps
                        // the false written above, and no profile is stored on this attempt.
                        if (response.IsSuccessStatusCode)
                        {
                            // The body is read as a JSON string literal, so deserializing to
                            // string yields the bare profile text; the read waits synchronously
                            // for the content.
                            var perfilResult = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result);
                            // An empty or null profile is treated like a missing one: nothing is
                            // stored and the authorizer flag stays false.
                            if (!String.IsNullOrEmpty(perfilResult))
                            {
                                // Set Key PERID en Properties para ser consultable en modo OFFLINE
                                App.Current.Properties[CTE.SESSION_PERFIL] = perfilResult.ToUpper();

                                // si no AUTORIZADOR se asume que es CAPTURISTA
                                if (perfilResult == CTE.PERFIL_AUTORIZADOR)
                                {
                                    // pasa derechos de autorizador
                                    App.Current.Properties[CTE.SESSION_IS_AUTORIZATOR] = true;

                                }
                            }
                        }

                        // login values to session storage
                        App.Current.Properties[CTE.SESSION_IS_LOGGED_IN] = true;
                        // The same trimmed code that was sent to the profile endpoint is stored,
                        // so the session matches what the server saw.
                        App.Current.Properties[CTE.SESSION_USER_CODE] = username.Text.Trim();
                        // The raw token is kept for later authenticated calls by other code that
                        // reads this key.
                        App.Current.Properties[CTE.SESSION_TOKEN] = token;

                        // Go to main page
                        IsBusy = false;
                        UserDialogs.Instance.HideLoading();
                        // Loading is hidden first so the dialog does not stay over the main page.
                        loginManager.ShowMainPage();  

                    }
                    else
                    {
                        // Error getting token
                        IsBusy = false;
                        // Re-enabled here because the user stays on this page to retry.
                        buttonLogin.IsEnabled = true;
                        UserDialogs.Instance.HideLoading();

                        // Only "error_connection" gets the connection message; "error" is reported
                        // as wrong credentials.
                        if (token != "error_connection")
                            await DisplayAlert("Aviso", "Datos incorrectos!", "Reintentar");
                        else
                            await DisplayAlert("Aviso", "No se puede conetar al servidor!", "Ok");
                    }
                }
                catch (Exception)
                {
                    // Any exception in the flow, including HTTP or JSON failures during the
                    // profile lookup, is shown as a connection problem with the UI reset as above.
                    IsBusy = false;
                    buttonLogin.IsEnabled = true;
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("Aviso", "No se puede conectar al servidor", "Ok");
                }

            };

            var registerButton = new Button { Text = "Crear cuenta" };
            registerButton.Clicked += (sender, e) =>
            {
                // The page sends itself as a ContentPage, so only subscribers registered for
                // ContentPage senders and the "Create" message receive it.
                MessagingCenter.Send<ContentPage>(this, "Create");
            };

            var instructions = new Label
            {
                Text = "JALRAREL - Inventarios",
                FontSize = 18,
                FontAttributes = FontAttributes.Bold
            };

            username = new Entry { Text = "" };
            password = new Entry { Text = "", IsPassword = true };
            // Starts unchecked while the password entry starts masked; the toggle handler relies
            // on these two states starting in sync.
            passwordVisible = new XLabs.Forms.Controls.CheckBox { DefaultText = "Mostrar password" };
            passwordVisible.CheckedChanged += OnPasswordVisibleChanged;

            // The checkbox and the create-account button are added after the layout is built, so
            // they appear below the sign-in button.
            Content = new StackLayout
            {
                Padding = new Thickness(10, 40, 10, 10),
                Children = {
                    instructions,
                    new Label {
                        Text = "Entrar al sistema",
                        FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
                    },
                    new Label { Text = "Clave de usuario" },
                    username,
                    new Label { Text = "Password" },
                    password,
                    buttonLogin
                }
            };
            ((StackLayout)Content).Children.Add(passwordVisible);
            ((StackLayout)Content).Children.Add(registerButton);
        }

        /// <summary>
        /// Inverts the current masking instead of reading the checkbox state, so each check change
        /// flips visibility once.
        /// </summary>
        private void OnPasswordVisibleChanged(object sender, EventArgs e)
        {
            password.IsPassword = !password.IsPassword;
        }
    }
}
