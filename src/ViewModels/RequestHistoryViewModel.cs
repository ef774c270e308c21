/*
 * Loads the list returned by CallBackend.MyRequests into a bindable collection and reloads it
 * through a command. The constructor starts DoWork without awaiting it, so the list fills in after
 * construction returns. RefreshCommand sets IsRefreshing to true, awaits DoWork, then sets it back
 * to false. Unlike the authorizer list, an empty result shows no notice. GetRequestStatus and
 * GetRequest only pass a request model on to CallBackend.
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
    public class RequestHistoryViewModel : INotifyPropertyChanged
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

        public RequestHistoryViewModel()
        {
            // The returned task is discarded, so a failure of the first load is not observed here.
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
            // Replaced on each load, and each load fills only its own, so results from an earlier
            // call are dropped and not merged.
            var requests = Items = new ObservableCollection<SolicitudModel>();
            await CallBackend.MyRequests((data) =>
            {
                foreach (var dataItem in data)
                {
                    requests.Add(dataItem);
                }                
            });
            
        }

        /// <summary>
        /// INotifyPropertyChanged Members
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Callers pass names explicitly, so the CallerMemberName default is not used.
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
        /// A new Command is created on every read instead of being cached.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(async () =>
                {
                    IsRefreshing = true;
                    await DoWork();
                    IsRefreshing = false;
                });
            }
        }
        
    }



}
