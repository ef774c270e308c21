/*
 * Lists travel-expense requests bound to an AuthorizerViewModel and opens a tapped request in an
 * AddRequestForTravel page. On the first appearance the page subscribes to the FORCE_LOAD_DATA
 * message from AddRequestForTravel, which calls LoadData and so model.DoWork. Tapping a row
 * fetches the full request through the view model, and its status sets the page title and whether
 * authorizing is on.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GenericApp.ViewModels;
using GenericApp.Models;
using GenericApp.Code;

namespace GenericApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthorizerView : ContentPage
	{
        public ObservableCollection<string> Items { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance. The constructor resets it to 0, so
        /// OnAppearing subscribes once after each construction.
        /// </summary>
        static int _onAppearingCount = 0;
        AuthorizerViewModel model = new AuthorizerViewModel();

		public AuthorizerView ()
		{
			InitializeComponent ();
            Title = "Autorizar/Consultar Sol. Viáticos";
            BindingContext = model;
            _onAppearingCount = 0;
        }

		

		protected override void OnAppearing()
		{
            base.OnAppearing();
            // Later appearances return here, so the handler is not registered again.
            if (_onAppearingCount != 0) { return; }
            _onAppearingCount++;
            // Removing this page's earlier subscription first leaves one handler, so one message
            // triggers one reload.
            MessagingCenter.Unsubscribe<AddRequestForTravel>(this, "FORCE_LOAD_DATA");
            MessagingCenter.Subscribe<AddRequestForTravel>(this, "FORCE_LOAD_DATA", (sender) =>
            {
                LoadData();
            });
        }

        /// <summary>
        /// Declared async void, so the message callback does not wait for DoWork to finish.
        /// </summary>
        public async void LoadData()
        {
            await model.DoWork();
        }


        async void Handle_ItemTapped(Object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null) return;
            SolicitudModel item = (SolicitudModel)e.Item;
            // The tapped row is passed to GetRequest. A null result skips all branches and goes to
            // deselecting.
            SolicitudModel request = await model.GetRequest(item);
            if (request != null)
            {
                // The internal closed status is checked before ESTATUS_SOLICITUD, so a closed
                // request always opens as closed.
                if (request.ESTATUS_INTERNO == CTE.SOLICITUD_CERRADA)
                {
                    var stack = Navigation.NavigationStack;
                    // If an AddRequestForTravel is already on top of the stack, a repeated tap
                    // does nothing and no second page is pushed.
                    if (stack[stack.Count - 1].GetType() == typeof(AddRequestForTravel)) { return; }
                    AddRequestForTravel add = new AddRequestForTravel(request.SOLICITUD_ID, request);
                    add.Title = "Consultar solicitud - cerrada";
                    add.SetDisabled = CTE.IS_DISABLED;
                    //SE LANZA LA PÁGINA
                    await Navigation.PushAsync(add);
                    return;
                }

                else if (request.ESTATUS_SOLICITUD == "APROBADA")
                {
                    var stack = Navigation.NavigationStack;
                    if (stack[stack.Count - 1].GetType() == typeof(AddRequestForTravel)) { return; }
                    AddRequestForTravel add = new AddRequestForTravel(request.SOLICITUD_ID, request);
                    add.Title = "Consultar solicitud - aprobada";
                    add.SetDisabled = CTE.IS_DISABLED;
                    //SE LANZA LA PÁGINA
                    await Navigation.PushAsync(add);
                    return;
                }

                else if (request.ESTATUS_SOLICITUD == "CAPTURA")
                {
                    var stack = Navigation.NavigationStack;
                    if (stack[stack.Count - 1].GetType() == typeof(AddRequestForTravel)) { return; }
                    AddRequestForTravel add = new AddRequestForTravel(request.SOLICITUD_ID, request);
                    add.Title = "Pendiente por usuario";
                    add.SetDisabled = CTE.IS_DISABLED;
                    //SE LANZA LA PÁGINA
                    await Navigation.PushAsync(add);
                    return;
                }

                else if (request.ESTATUS_SOLICITUD == "VALIDAR")
                {
                    var stack = Navigation.NavigationStack;
                    if (stack[stack.Count - 1].GetType() == typeof(AddRequestForTravel)) { return; }
                    AddRequestForTravel add = new AddRequestForTravel(request.SOLICITUD_ID, request);
                    add.Title = "Autorizar solicitud";
                    add.SetDisabled = CTE.IS_DISABLED;
                    // Only a request in VALIDAR opens with authorizing turned on.
                    add.AuthorizerEnabled = true;
                    //SE LANZA LA PÁGINA
                    await Navigation.PushAsync(add);
                    return;
                }
            }
            //se desselecciona
            ((ListView)sender).SelectedItem = null;
        }
    }
}
