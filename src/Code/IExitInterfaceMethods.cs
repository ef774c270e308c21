namespace GenericApp.Code
{
    /// <summary>
    /// Ends the app.
    /// </summary>
    public interface IExitInterfaceMethods
    {
        void CloseApp();
    }
}
