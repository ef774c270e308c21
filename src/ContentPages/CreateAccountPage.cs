/*
 * Shows the account-creation form: a username, password and confirmation entry, plus create and
 * cancel buttons, in one padded stack. The create handler checks the three entries and, when they
 * pass, alerts and asks the injected login manager to show the main page. The cancel handler posts
 * a "Login" message that the login carousel uses to switch back to its login page.
 */
using Xamarin.Forms;
using GenericApp.Code;
using GenericApp.Models;


namespace GenericApp.ContentPages
{
    /// <summary>
    /// Account-creation page in the login carousel. Every entry must be non-empty, and the password
    /// confirmed, before the main page is shown.
    /// </summary>
    public class CreateAccountPage : ContentPage
    {
        /// <summary>
        /// The entries are fields because the click handlers read their Text when tapped, after the
        /// constructor has assigned them below.
        /// </summary>
        Entry username;
        Entry password;
        Entry confirmPassword;

        public CreateAccountPage(ILoginManager loginManager)
        {
            var createButton = new Button
            {
                Text = "Crear Cuenta"
            };

            createButton.Clicked += (sender, e) =>
            {
                // Whitespace counts as content here, so an entry holding only spaces passes this
                // check.
                if(string.IsNullOrEmpty(username.Text) || string.IsNullOrEmpty(password.Text) || string.IsNullOrEmpty(confirmPassword.Text))
                {
                    DisplayAlert("Aviso", "Captura la clave y el password", "Reintentar");
                }
                else if (password.Text != confirmPassword.Text)
                {
                    DisplayAlert("Aviso", "El password y su confirmación no coinciden", "Reintentar");
                }
                else
                {
                    // The alert is not awaited, so ShowMainPage runs at once rather than after the
                    // user dismisses the message.
                    DisplayAlert("Aviso", "La cuenta ha sido creada", "Ok");
                    loginManager.ShowMainPage();
                }
            };

            var cancelButton = new Button
            {
                Text = "Cancelar"
            };

            cancelButton.Clicked += (sender, e) =>
            {
                // The page itself is the sender, and the carousel's "Login" subscriber responds by
                // selecting its login child.
                MessagingCenter.Send<ContentPage>(this, "Login");
            };

            username = new Entry
            {
                Text = ""
            };

            password = new Entry
            {
                Text = ""
            };

            confirmPassword = new Entry
            {
                Text = ""
            };

            var layout = new StackLayout();
            layout.Padding = new Thickness(10, 40, 10, 10);

            layout.Children.Add(new Label
            {
                Text = "Crear Cuenta ",
                Font = Font.SystemFontOfSize(NamedSize.Medium)
            });
            layout.Children.Add(new Label
            {
                Text = "Elije un nombre de usuario"
            });
            layout.Children.Add(username);

            layout.Children.Add(new Label
            {
                Text = "Password"
            });
            layout.Children.Add(password);

            layout.Children.Add(new Label
            {
                Text = "Confirma el password"
            });
            layout.Children.Add(confirmPassword);
            layout.Children.Add(createButton);
            layout.Children.Add(cancelButton);


            Content = layout;

        }

    }
}
