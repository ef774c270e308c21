/*
 * Loads the requests returned by CallBackend.ViewAuthorizerRequests into a bindable collection and
 * reloads them through a command. The constructor starts DoWork without awaiting it, so
 * construction returns before any data arrives. RefreshCommand sets IsRefreshing around another
 * DoWork call. DoWork binds a fresh collection, lets the backend call fill it through a callback,
 * and shows a notice when nothing was added. GetRequestStatus and GetRequest only pass a request
 * model on to CallBackend.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using GenericApp.Controllers;
using GenericApp.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace GenericApp.ViewModels
{
    public class AuthorizerViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<SolicitudModel> items;
        public ObservableCollection<SolicitudModel> Items
        {
            get => items;
            set
            {
                items = value;
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// DoWork's task is discarded here, so an exception from the first load is not observed by
        /// the constructor.
        /// </summary>
        public AuthorizerViewModel()
        {
            DoWork();

        }
        public async Task<string> GetRequestStatus(SolicitudModel model)
        {
            return await CallBackend.GetRequestStatus(model);
        }

        public async Task<SolicitudModel> GetRequest(SolicitudModel model)
        {
            return await CallBackend.GetRequest(model);
        }

        public async Task DoWork()
        {
            // A new collection is bound first, so a refresh empties the list before new data
            // arrives; each load fills only its own.
            var requests = Items = new ObservableCollection<SolicitudModel>();
            await CallBackend.ViewAuthorizerRequests((data) =>
            {
                foreach (var dataItem in data)
                {
                    requests.Add(dataItem);
                }                
            });
            // The count is read after the backend call's task completes, and an empty result shows
            // a notice instead of just an empty list.
            if (requests.Count == 0)
                await App.Current.MainPage.DisplayAlert("Aviso", "No hay solicitudes pendientes de autorizar", "Ok");
        }

        /// <summary>
        /// INotifyPropertyChanged Members
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Both properties pass their names as literals, so the CallerMemberName default is not
        /// relied on.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }
        /// <summary>
        /// A new Command is created on every read of this property instead of being cached.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // IsRefreshing is true for the whole reload and goes back to false once DoWork
                    // finishes.
                    IsRefreshing = true;
                    await DoWork();
                    IsRefreshing = false;
                });
            }
        }

    }
}
