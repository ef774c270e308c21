/*
 * Shows the user's list of requests and opens an AddRequestForTravel page for a chosen entry or
 * for a new one. The constructor binds the page to a RequestHistoryViewModel and hooks list
 * selection. On first appearance, the page subscribes to a "FORCE_LOAD_DATA" message from
 * AddRequestForTravel that reloads the data through the model. Selecting an item fetches the full
 * request, and its status decides whether the page opens editable, read-only or not at all.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GenericApp.Code;
using GenericApp.Models;
using GenericApp.ViewModels;

namespace GenericApp.Views {

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RequestView : ContentPage {

		/// <summary>
		/// Static, so it is shared by all instances, but each constructor resets it to zero, so a
		/// newly built page subscribes again on its first appearance.
		/// </summary>
		private static int _onAppearingCount;

		private RequestHistoryViewModel model = new RequestHistoryViewModel();

		public RequestView () {
			this.InitializeComponent();

			this.Title = "Mis solicitudes de viáticos";
			this.BindingContext = this.model;

			listView.ItemSelected += listView_ItemSelected;

			_onAppearingCount = 0;
        }

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Clearing the selection lets the same row be tapped again after returning; the
			// resulting null selection is ignored by the handler.
			listView.SelectedItem = null;

			if (_onAppearingCount != 0) {
				return;
			}

			_onAppearingCount++;

			// Removing any earlier subscription first keeps one message from triggering two
			// reloads.
			MessagingCenter.Unsubscribe<AddRequestForTravel>(this, "FORCE_LOAD_DATA");
            MessagingCenter.Subscribe<AddRequestForTravel>(
                this,
                "FORCE_LOAD_DATA",
                (sender) =>
                {
					this.LoadData();
				});
		}

		public async void LoadData() {
			await model.DoWork();
		}

		async void listView_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			SolicitudModel item = (SolicitudModel)e.SelectedItem;

			if (item == null) {
				return;
			}

			var request = await model.GetRequest(item);

			// Closed requests open no page.
			if (request.ESTATUS_INTERNO == CTE.SOLICITUD_CERRADA) {
				return;
			}

			if (request.ESTATUS_SOLICITUD == "APROBADA") {
				// If an AddRequestForTravel is already on top of the stack, for example after a
				// second tap during the await above, no duplicate page is pushed.
				var currentPage = this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1];

				if (currentPage.GetType() == typeof(AddRequestForTravel)) {
					return;
				}

				AddRequestForTravel addRequestForTravel = new AddRequestForTravel(item.SOLICITUD_ID, request);
				addRequestForTravel.Title = "Modificar solicitud";
                addRequestForTravel.SetDisabled = CTE.IS_DISABLED;

				await this.Navigation.PushAsync(addRequestForTravel);

				return;
			}

			// Only CAPTURA opens the page editable, with an empty SetDisabled; any status not
			// matched here opens nothing.
			if (request.ESTATUS_SOLICITUD == "CAPTURA") {
                var currentPage = this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1];

                if (currentPage.GetType() == typeof(AddRequestForTravel))
                {
                    return;
                }

                AddRequestForTravel addRequestForTravel = new AddRequestForTravel(item.SOLICITUD_ID, request);
                addRequestForTravel.Title = "Modificar solicitud";
                addRequestForTravel.SetDisabled = "";
                await this.Navigation.PushAsync(addRequestForTravel);
			} else if (request.ESTATUS_SOLICITUD == "VALIDAR") {
                var currentPage = this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1];

                if (currentPage.GetType() == typeof(AddRequestForTravel))
                {
                    return;
                }

                AddRequestForTravel addRequestForTravel = new AddRequestForTravel(item.SOLICITUD_ID, request);
                addRequestForTravel.Title = "Modificar solicitud";
                addRequestForTravel.SetDisabled = CTE.IS_DISABLED;

                await this.Navigation.PushAsync(addRequestForTravel);

                return;
			}
            else if (request.ESTATUS_SOLICITUD == "DEPOSITADA")
            {
				var currentPage = this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1];

				if (currentPage.GetType() == typeof(AddRequestForTravel))
				{
                    return;
				}

				AddRequestForTravel addRequestForTravel = new AddRequestForTravel(item.SOLICITUD_ID, request);
				// Deposited requests get a viewing title rather than a modifying one, and stay
				// disabled like APROBADA and VALIDAR.
				addRequestForTravel.Title = "Consultar solicitud";
				addRequestForTravel.SetDisabled = CTE.IS_DISABLED;

				await this.Navigation.PushAsync(addRequestForTravel);

				return;
            }


		}

		void Handle_FabClicked (object sender, EventArgs e)
		{
			// The parameterless constructor starts a blank request, with no status check.
			AddRequestForTravel addRequestForTravel = new AddRequestForTravel();
			addRequestForTravel.Title = "Nueva solicitud";
			this.Navigation.PushAsync(addRequestForTravel);
		}
	}
}
