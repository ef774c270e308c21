/*
 * Login window that checks the typed credentials against USERS. On success it stores the user in
 * App.User, opens MainWindow and closes itself. Both fields are trimmed first, so leading or
 * trailing spaces in a password are ignored. Enter in the username box moves focus to the password
 * box, and Enter there submits like the login button. The close button shuts the whole application
 * down.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace GenericApp
{
    public partial class winLogin : Window
    {
        void Login()
        {
            User user = UserController.Authenticate(txtUsername.Text.Trim(), txtPassword.Password.Trim());

            if (user != null)
            {
                GenericApp.App.User = user;
                MainWindow main = new MainWindow();
                main.Show();
                this.Close();
            }
            else MessageBox.Show("Yanlış. Giriş bilgilerini kontrol ediniz!");
        }

        #region Window Events

        public winLogin()
        {
            InitializeComponent();
        }
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            Login();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is not pressed, and the empty catch
                // swallows that so a click never breaks the window.
                if (e.ChangedButton == MouseButton.Left)
                    this.DragMove();
            }
            catch (Exception)
            {
            }
        }
        private void btnTest_Click(object sender, RoutedEventArgs e)
        {

        }
        

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtUsername.Focus();
        }


        #endregion Window Events

        private void txtUsername_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {

                txtPassword.Focus();
            }
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                Login();
        }
    }
}
