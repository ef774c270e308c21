// Stand-in for the Acr.UserDialogs package, which no registry serves here: only the members the
// app calls. The platform (the stand-in phone) hands in the instance that shows the dialogs.
using System;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void ShowLoading(string title = null);
        void HideLoading();
    }

    public static class UserDialogs
    {
        static IUserDialogs instance;

        public static IUserDialogs Instance
        {
            get => instance ?? throw new InvalidOperationException("UserDialogs.Instance: the platform has not handed in its dialogs.");
            set => instance = value;
        }
    }
}
