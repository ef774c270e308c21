using System;
using System.Linq;

using Xamarin.Forms;
using GenericApp.Code;
using GenericApp.Models;

namespace GenericApp.ContentPages
{
    /// <summary>
    /// Carousel holding the login and account-creation pages. Those pages switch it through
    /// MessagingCenter messages.
    /// </summary>
    public class LoginModalPage : CarouselPage
    {
        ContentPage login;
        ContentPage create;

        public LoginModalPage(ILoginManager loginManager)
        {

            // Each page is built once, so switching back and forth shows the same instances with
            // their entered text.
            login = new LoginPage(loginManager);
            create = new CreateAccountPage(loginManager);
            this.Children.Add(login);
            this.Children.Add(create);


            // message from account creation and display the login page again
            MessagingCenter.Subscribe<ContentPage>(this, "Login", sender =>
            {
                // The "Login" and "Create" messages come from any ContentPage, and the subscriber
                // just changes the selected child.
                SelectedItem = login;
            });
            // message from login page and display the account creation
            MessagingCenter.Subscribe<ContentPage>(this, "Create", sender =>
            {
                SelectedItem = create;
            });

        }
    }
}
