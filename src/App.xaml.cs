/*
 * Application root that picks the first page from a stored login flag and switches between the
 * login page and the main menu. The login page gets this instance as its login manager, so it can
 * call ShowMainPage or Logout to swap pages. The shared local database is opened lazily on first
 * access.
 */
using Xamarin.Forms;
using Plugin.Settings;
using GenericApp.Models;
using GenericApp.ContentPages;
using GenericApp.Code;

namespace GenericApp {
	public class App : Application,ILoginManager {

        private static ILoginManager loginManager;
        public static  App Current;
        static DBTables database;
        public App() {
            // Set before reading Properties, because App.Current here is this class's own static
            // field, not the base one.
            Current = this;
            //Determinar si ya estabamos logeados
            if (App.Current.Properties.ContainsKey(CTE.SESSION_IS_LOGGED_IN) && (bool)App.Current.Properties[CTE.SESSION_IS_LOGGED_IN])
                MainPage = new MainMenu();
            else
                MainPage = new LoginModalPage(this);
        }

        public static DBTables Database
        {
            get
            {
                if (database == null)
                {
                    database = new DBTables(DependencyService.Get<IDbPathHelper>().GetLocalFilePath("ixnevodb.db3"));
                }
                return database;
            }
        }

        public void ShowMainPage() {
            MainPage = new MainMenu();
        }

        public void Logout() {
            // Resetting the flag to false keeps the bool cast in the constructor valid on the next
            // start.
            Current.Properties[CTE.SESSION_IS_LOGGED_IN]   = false;
            Current.Properties[CTE.SESSION_USER_CODE]  = "";
            Current.Properties[CTE.SESSION_CUSTOMER_CODE]   = "";
            Current.Properties[CTE.SESSION_TOKEN]    = "";
            Current.Properties[CTE.SESSION_IS_OPERATOR] = "";
            MainPage = new LoginModalPage(this);
        }
    }
}
