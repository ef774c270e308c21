namespace GenericApp.Code
{
    /// <summary>
    /// Switches the app between the login pages and the main menu.
    /// </summary>
    public interface ILoginManager
    {
        void ShowMainPage();
        void Logout();
    }
}
