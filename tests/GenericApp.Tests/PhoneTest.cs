/*
 * Test helpers that drive the app through the UI thread. Ui runs a call on that thread, or runs it
 * directly when already on it. WaitFor and Alert poll through Ui. Front follows the containers of
 * app.MainPage down to the visible page, and Type, Tap, Button, TapRow and Rows all search that
 * page. So Start or SignIn must run before any of them, because they read app.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using GenericApp.Code;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace GenericApp.Tests
{
    /// <summary>
    /// Runs the app on the stand-in phone's platform against the server stand-in, started on a
    /// free loopback port with fresh seed data for each test. Alerts are collected here and
    /// answered by the tests.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        /// <summary>
        /// Static, so one temp folder serves every test in the process.
        /// </summary>
        static readonly string Folder = Directory.CreateTempSubdirectory("phone").FullName;
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        readonly WebApplication server;
        protected App app;

        static PhoneTest()
        {
            // The phone's local application-data folder, where the app keeps its database.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
            // Runs once, before the first test instance is made.
            FormsConsole.Phone.Setup(Folder);
        }

        protected PhoneTest()
        {
            // The folder is shared, so this removes the file an earlier test left there.
            File.Delete(Path.Combine(Folder, "GenericApp.properties.json"));
            // Port 0 makes the system pick a free port. The listener is stopped so that the server
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = ViaticosServer.Server.Build(url);
            server.StartAsync().Wait();
            CTE.SERVER_URL = url + "/";
            // Every alert raised on any page lands in the list until Alert takes it.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                lock (alerts)
                    alerts.Add(alert);
            });
        }

        public void Dispose()
        {
            // Unsubscribing stops this instance from collecting the alerts raised by later tests.
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            StopServer();
        }

        protected void StopServer() => server.StopAsync().Wait();

        /// <summary>
        /// Runs directly on the UI thread, because waiting there for a posted call would never
        /// finish. Elsewhere it posts the call and fails after 15 seconds.
        /// </summary>
        protected static T Ui<T>(Func<T> func)
        {
            if (!Device.IsInvokeRequired)
                return func();
            var task = Device.InvokeOnMainThreadAsync(func);
            Assert.True(task.Wait(TimeSpan.FromSeconds(15)), "the UI thread did not answer");
            return task.Result;
        }

        /// <summary>
        /// The action is wrapped as a function that returns 0, so it can share the waiting logic.
        /// </summary>
        protected static void Ui(Action action) => Ui(() => { action(); return 0; });

        /// <summary>
        /// Checks the condition on the UI thread every 50 ms, and fails once 15 seconds pass
        /// without it holding.
        /// </summary>
        protected static void WaitFor(Func<bool> condition, string what = "")
        {
            var until = DateTime.Now.AddSeconds(15);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < until, "timed out waiting: " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for the alert with this message and takes it.
        /// </summary>
        protected AlertArguments Alert(string message)
        {
            AlertArguments alert = null;
            WaitFor(() =>
            {
                lock (alerts)
                    alert = alerts.FirstOrDefault(a => a.Message == message);
                return alert != null;
            }, message);
            // Removing the alert means the same alert cannot satisfy a second call. When several
            // alerts share a message, they are taken oldest first.
            lock (alerts)
                alerts.Remove(alert);
            return alert;
        }

        protected void NoAlert(string message)
        {
            // Only alerts raised within these 300 ms are seen.
            Thread.Sleep(300);
            lock (alerts)
                Assert.DoesNotContain(alerts, a => a.Message == message);
        }

        /// <summary>
        /// The page in front, as the phone shows it.
        /// </summary>
        protected Page Front => Ui(() =>
        {
            // For example, a MasterDetailPage whose drawer is closed leads to Detail. If Detail is
            // a NavigationPage, its CurrentPage is the result.
            Page page = app.MainPage;
            while (true)
            {
                switch (page)
                {
                    case MasterDetailPage menu: page = menu.IsPresented ? menu.Master : menu.Detail; break;
                    case NavigationPage navigation: page = navigation.CurrentPage; break;
                    case CarouselPage carousel: page = carousel.CurrentPage; break;
                    default: return page;
                }
            }
        });

        protected void Start() => app = Ui(() => new App());

        /// <summary>
        /// The index counts every InputView, Entry and Editor alike, in the front page's tree
        /// order.
        /// </summary>
        protected void Type(int entry, string text) => Ui(() => Front.Descendants().OfType<InputView>().ElementAt(entry).Text = text);

        protected void Tap(string button) => Ui(() => ((IButtonController)Button(button)).SendClicked());

        /// <summary>
        /// Single throws unless exactly one button on the front page has this text.
        /// </summary>
        protected Button Button(string text) => Ui(() => Front.Descendants().OfType<Button>().Single(b => b.Text == text));

        /// <summary>
        /// The password defaults to the user name. The wait lasts until the main page becomes
        /// MainMenu.
        /// </summary>
        protected void SignIn(string user, string password = null)
        {
            Start();
            Type(0, user);
            Type(1, password ?? user);
            Tap("Acceso al sistema");
            WaitFor(() => app.MainPage is MainMenu, "main menu");
        }

        /// <summary>
        /// Taps row N of the first list on the page in front.
        /// </summary>
        protected void TapRow(int row) => Ui(() => ((IListViewController)Front.Descendants().OfType<ListView>().First()).NotifyRowTapped(row, null));

        /// <summary>
        /// The list's ItemsSource is cast to T, so a wrong T throws.
        /// </summary>
        protected List<T> Rows<T>() => Ui(() => Front.Descendants().OfType<ListView>().First().ItemsSource.Cast<T>().ToList());
    }
}
