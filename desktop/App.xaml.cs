using System.Windows;

namespace GenericApp
{
    public partial class App : Application
    {
        /// <summary>
        /// The signed-in user, set by winLogin before the main window opens.
        /// </summary>
        public static User User { get; set; }
    }
}
