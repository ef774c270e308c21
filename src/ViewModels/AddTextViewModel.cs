using System;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Threading.Tasks;
using GenericApp.Code;
using FFImageLoading.Forms;

namespace GenericApp.ViewModels
{
    public class AddTextViewModel : BindableBase //Inherits the BindableBase we developped to support MVVM and reactive code to our pages
    {
        private DelegateCommand _editText;
        /// <summary>
        /// Created with the view model and never shown by the code here.
        /// </summary>
        private ContentPage editorPage = new ContentPage();

        public ICommand EditText
        {
            get
            {
                return _editText ?? (_editText = new DelegateCommand(async () => await EditTextAction()));
            }
        }
        /// <summary>
        /// Has no body, so the EditText command does nothing.
        /// </summary>
        async Task EditTextAction()
        {
        }
    }
}
