/*
 * Sets up the app's side menu and picks its first screen from session values, then swaps screens
 * when a menu entry is chosen. The constructor reads the approver flag and user code from
 * App.Current.Properties and fills the drawer. Choosing an entry builds a fresh page of that
 * entry's TargetType, except the logout entry, which asks first and then clears the session
 * values. The back button also asks, and closes the app on a yes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GenericApp.Models;
using GenericApp.Views;
using GenericApp.Code;
using GenericApp.ContentPages;

namespace GenericApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenu : MasterDetailPage
    {
        /// <summary>
        /// Source for the drawer list; entries appear in the order they are added below.
        /// </summary>
        public List<MasterPageItem> menuList { get; set; }
        /// <summary>
        /// The selection handler checks only CERRAR_SESION; the other entries open by TargetType
        /// alone.
        /// </summary>
        const int NUEVA_SOLICITUD = 1, MIS_SOLICITUDES = 2, COMPROBAR_GASTOS = 3, CERRAR_SESION = 4, ACERCA_ESTA_APP = 5, ENVIAR_INFORMACION_PENDIENTE=6;
        public MainMenu()
        {
            InitializeComponent();
            // The argument is the namespace-qualified name of an image embedded in the assembly.
            imageLogo.Source = ImageSource.FromResource("GenericApp.Resources.Images.jalrarel1.png");
            BackgroundColor = Color.White;
            menuList = new List<MasterPageItem>();
            var misSolicitudes = new MasterPageItem() { Id = MIS_SOLICITUDES, Title = "Mis Solicitudes", Icon = "log_icon.png", TargetType = typeof(RequestView) };
            var comprobarGastos = new MasterPageItem { Id = COMPROBAR_GASTOS, Title = "Comprobar gastos", Icon = "log_icon.png", TargetType = typeof(PageAbout) };
            var cerrarSesion = new MasterPageItem { Id = CERRAR_SESION, Title = "Cerrar sesión", Icon = "exit_icon.png", TargetType = typeof(PageAbout) };
            var acercaEstaApp = new MasterPageItem { Id = ACERCA_ESTA_APP, Title = "Acerca de esta App", Icon = "info_icon.png", TargetType = typeof(PageAbout) };
            var enviarInformacionPendiente = new MasterPageItem { Id = ENVIAR_INFORMACION_PENDIENTE, Title = "Enviar comprobaciones pendientes", Icon = "log_icon.png", TargetType = typeof(EnviarInformacionPendiente) };
            menuList.Add(misSolicitudes);
            menuList.Add(enviarInformacionPendiente);
            menuList.Add(cerrarSesion);
            menuList.Add(acercaEstaApp);

            // Only an explicit false shows the request list. A null or missing value, or any value
            // that converts to true, opens the approver screen.
            App.Current.Properties.TryGetValue(CTE.SESSION_IS_AUTORIZATOR, out object isAutorizator);
            App.Current.Properties.TryGetValue(CTE.SESSION_USER_CODE, out object userCode);
            // A stored value that Convert.ToBoolean cannot convert, such as a string other than
            // "true" or "false", throws here while the page is being built.
            if (isAutorizator != null && !Convert.ToBoolean(isAutorizator))
            {
                navigationDrawerList.ItemsSource = menuList;
                Detail = new NavigationPage(new RequestView())
                {
                    BarBackgroundColor = Color.FromHex(CTE.PRIMARY_COLOR),
                    BarTextColor = Color.FromHex(CTE.TEXT_COLOR)
                };
            }
            else
            {
                navigationDrawerList.ItemsSource = menuList;
                Detail = new NavigationPage(new AuthorizerView())
                {
                    BarBackgroundColor = Color.FromHex(CTE.PRIMARY_COLOR),
                    BarTextColor = Color.FromHex(CTE.TEXT_COLOR)
                };
            }

            // With no stored user code, the label keeps its text from the XAML.
            if (userCode != null)
            {
                userLogged.Text = userCode.ToString();
            }
       }

        void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so the cast can yield null.
            var item = (MasterPageItem)e.SelectedItem;

            // The confirmation is queued without waiting; only the answer acts, so Detail stays as
            // it is.
            if (item != null && item.Id == CERRAR_SESION)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Logout runs only when the user answers "SI" on Android; on other platforms
                    // the answer is ignored and the session stays as it is.
                    if (await this.DisplayAlert("Confirma!", "Deseas cerrar la sesión?", "SI", "NO") && Device.OS == TargetPlatform.Android)
                    {
                        IsPresented = false;
                        App.Current.Properties[CTE.SESSION_IS_LOGGED_IN] = false;
                        // Clearing these to empty strings rather than removing them keeps the keys
                        // present, so a later TryGetValue still finds them.
                        App.Current.Properties[CTE.SESSION_USER_CODE] = "";
                        App.Current.Properties[CTE.SESSION_CUSTOMER_CODE] = "";
                        App.Current.Properties[CTE.SESSION_TOKEN] = "";
                        App.Current.Properties[CTE.SESSION_IS_OPERATOR] = "";
                        App.Current.Logout();
                    }
                });
                return;
            }
            if (item == null)
                return;
            Type page = item.TargetType;
            // TargetType must derive from Page and have a public parameterless constructor, or
            // this throws. Each pick builds a new page, so the previous page's state is dropped.
            Detail = new NavigationPage((Page)Activator.CreateInstance(page))
            {
                BarBackgroundColor = Color.FromHex(CTE.PRIMARY_COLOR),
                BarTextColor = Color.FromHex(CTE.TEXT_COLOR)
            };
            // Closes the drawer so the new page is visible.
            IsPresented = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // The base result is ignored, because the method answers for itself below.
            base.OnBackButtonPressed();
            Device.BeginInvokeOnMainThread(async () =>
            {
             
                if (await this.DisplayAlert("Confirma!", "Deseas salir del sistema?", "SI", "NO") && Device.OS == TargetPlatform.Android)
                {
                   DependencyService.Get<IExitInterfaceMethods>().CloseApp();
                }


            });
            // Returning true marks the press as handled, so back never leaves this page by itself.
            // The app closes only through CloseApp after a "SI" on Android.
            return true;
        }


    }
}
