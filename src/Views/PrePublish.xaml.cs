namespace GenericApp.Views
{
    using System;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Class PrePublish.
    /// Implements the <see cref="Xamarin.Forms.ContentPage" />
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrePublish : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrePublish"/> class.
        /// </summary>
        public PrePublish()
        {
            // Loads the XAML, which also wires the Continuar button to Continuar_Clicked.
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the Clicked event of the Continuar button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        async void Continuar_Clicked(object sender, EventArgs e)
        {
            // Each click builds a fresh form page, so nothing carries over from an earlier visit.
            var addRequestForTravel = new AddRequestForTravel();

            // Pushing keeps this notice on the navigation stack, so Back returns here. PushAsync
            // only works when this page is hosted inside a NavigationPage.
            await this.Navigation.PushAsync(addRequestForTravel);
        }
    }
}
