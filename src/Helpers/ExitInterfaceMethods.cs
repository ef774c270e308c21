/*
 * Registered with DependencyService as IExitInterfaceMethods. CloseApp asks the current
 * Application to quit.
 */
using Xamarin.Forms;
using GenericApp.Code;
using GenericApp.Helpers;

[assembly: Dependency(typeof(ExitInterfaceMethods))]
namespace GenericApp.Helpers
{
    public class ExitInterfaceMethods : IExitInterfaceMethods
    {
        public void CloseApp()
        {
            Application.Current.Quit();
        }
    }
}
