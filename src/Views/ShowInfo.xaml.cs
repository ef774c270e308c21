/*
 * Code-behind for a XAML page compiled at build time; the constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GenericApp;

namespace GenericApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowInfo : ContentPage
    {
        public ShowInfo()
        {
            InitializeComponent();
        }
    }
}
