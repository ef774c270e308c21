// Stand-in for the phone that runs the app: the Xamarin.Forms platform services, one UI thread,
// the dependencies a platform hands in (system resources, the file that keeps
// Application.Properties, the loading dialog). No Xamarin.Forms renderer is served here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsConsole
{
    public static class Phone
    {
        internal static UiThread Ui { get; private set; }

        /// <summary>
        /// Set when the app has asked to end (Application.Quit).
        /// </summary>
        public static bool HasQuit { get; internal set; }

        internal static event Action Quitting;

        /// <summary>
        /// Sets up the stand-in platform, once per process. Application.Properties are kept in a
        /// file in dataFolder (by default the user's local application-data folder).
        /// </summary>
        public static void Setup(string dataFolder = null)
        {
            if (Ui != null)
                return;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("es-MX");
            dataFolder = dataFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            Ui = new UiThread();
            Ui.Worked += ShowVisiblePages;
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile(Path.Combine(dataFolder, "GenericApp.properties.json")));
            UserDialogs.Instance = new LoadingDialog();
        }

        /// <summary>
        /// The pages on screen, from the application's main page down to the one in front.
        /// </summary>
        internal static List<Page> Shown { get; private set; } = new List<Page>();

        /// <summary>
        /// What a renderer does after each change: the pages on screen are enabled for the
        /// platform (so their alerts show) and get Appearing; those no longer there, Disappearing.
        /// </summary>
        static void ShowVisiblePages()
        {
            var visible = new List<Page>();
            for (var page = Application.Current?.MainPage; page != null; page = Child(page))
                visible.Add(page);
            foreach (var gone in Shown.Except(visible))
                gone.SendDisappearing();
            foreach (var page in visible)
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            Shown = visible;
        }

        static Page Child(Page page)
        {
            switch (page)
            {
                case MasterDetailPage menu: return menu.IsPresented ? menu.Master : menu.Detail;
                case NavigationPage navigation: return navigation.CurrentPage;
                case CarouselPage carousel: return carousel.CurrentPage;
                default: return null;
            }
        }

        internal static void Quit()
        {
            HasQuit = true;
            Quitting?.Invoke();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => Thread.CurrentThread != Ui.Thread;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => Ui.Post(_ => action(), null);

            public Ticker CreateTicker() => new UiTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Append(typeof(GenericApp.App).Assembly).Distinct().ToArray();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Large: return 18;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri) => Console.WriteLine("(abre " + uri + ")");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Ui.Post(__ =>
                {
                    if (!callback())
                        timer.Dispose();
                }, null), null, interval, interval);
            }

            public void QuitApplication() => Quit();

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
        }

        class UiTicker : Ticker
        {
            Timer timer;

            protected override void EnableTimer() => timer = new Timer(_ => Ui.Post(__ => SendSignals(), null), null, 16, 16);

            protected override void DisableTimer() => timer?.Dispose();
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// Keeps Application.Properties in a JSON file, as the phone keeps them between starts.
        /// </summary>
        class PropertiesFile : IDeserializer
        {
            readonly string path;

            public PropertiesFile(string path)
            {
                this.path = path;
            }

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                IDictionary<string, object> properties = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (var property in JObject.Parse(File.ReadAllText(path)).Properties())
                        properties[property.Name] = (property.Value as JValue)?.Value;
                return Task.FromResult(properties);
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(properties));
                return Task.CompletedTask;
            }
        }

        class LoadingDialog : IUserDialogs
        {
            public void ShowLoading(string title = null) => Console.WriteLine("... " + title);

            public void HideLoading()
            {
            }
        }
    }

    /// <summary>
    /// The phone's UI thread: runs posted work in order, and is the SynchronizationContext that
    /// await continuations come back to.
    /// </summary>
    class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();

        public Thread Thread { get; }

        /// <summary>
        /// Raised on the UI thread after each piece of work.
        /// </summary>
        public event Action Worked;

        public UiThread()
        {
            Thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            Thread.Start();
        }

        public bool IsIdle => queue.Count == 0;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ =>
                {
                    try { d(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, null);
                done.Wait();
                if (error != null)
                    throw error;
            }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    // An exception nothing caught ends the app, as on the phone.
                    Console.Error.WriteLine("Unhandled exception, the app closes: " + e);
                    Phone.Quit();
                }
                Worked?.Invoke();
            }
        }
    }
}
