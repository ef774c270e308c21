/*
 * Base class supplying PropertyChanged and OnPropertyChanged. Through CallerMemberName, the name
 * defaults to the calling member's, so a property setter can call it without arguments.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GenericApp.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// INotifyPropertyChanged Members
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
