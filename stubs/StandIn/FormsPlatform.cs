// Stand-in for the Xamarin.Forms platform of a phone (no renderer): the main thread, timers, named sizes,
// device info and system resources; it shows pages (platform-enabled, with Appearing and Disappearing as a
// phone sends them) and answers alerts, action sheets and prompts through the user.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    /// <summary>
    /// Runs a single background thread named main that executes queued actions in order, installs a
    /// SynchronizationContext so awaits in app code resume there, and records any exception instead
    /// of ending the loop; Invoke waits for a result unless already on that thread. Init must come
    /// first: it registers the platform services, device info and system resources, and sets the
    /// results of page alerts, action sheets and prompts on a later turn of the queue. Load then
    /// wires the Application to this modal stack, sending Disappearing to the page hidden and
    /// Appearing to the page shown on each push, pop or MainPage change.
    /// </summary>
    public class FormsPlatform : IPlatformServices, INavigation
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly List<Page> modals = new List<Page>();
        Thread thread;
        Application app;

        /// <summary>Exceptions that escaped the app's code on the main thread; on a phone each is a crash.</summary>
        public static readonly List<Exception> Crashes = new List<Exception>();
        public static FormsPlatform Current { get; private set; }

        /// <summary>Starts the main thread and sets Xamarin.Forms up as a phone's platform does.</summary>
        public static FormsPlatform Init()
        {
            var platform = new FormsPlatform();
            Current = platform;
            var started = new ManualResetEventSlim();
            platform.thread = new Thread(() => platform.Loop(started)) { IsBackground = true, Name = "main" };
            platform.thread.Start();
            started.Wait();
            platform.Invoke(() =>
            {
                Device.PlatformServices = platform;
                Device.Info = new PhoneInfo();
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                MessagingCenter.Subscribe<Page, AlertArguments>(platform, Page.AlertSignalName, (page, a) =>
                {
                    var answer = User.Choose("alert", a.Title, a.Message, a.Accept ?? a.Cancel, a.Accept, a.Cancel);
                    platform.Later(() => a.SetResult(a.Accept != null && answer == a.Accept));
                });
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(platform, Page.ActionSheetSignalName, (page, a) =>
                {
                    var buttons = new[] { a.Destruction }.Concat(a.Buttons).Concat(new[] { a.Cancel }).Where(b => !string.IsNullOrEmpty(b)).ToArray();
                    var answer = User.Choose("action sheet", a.Title, null, a.Buttons.FirstOrDefault(b => !string.IsNullOrEmpty(b)), buttons);
                    platform.Later(() => a.SetResult(answer));
                });
                MessagingCenter.Subscribe<Page, PromptArguments>(platform, Page.PromptSignalName, (page, a) =>
                {
                    var answer = User.Choose("prompt", a.Title, a.Message, a.InitialValue ?? "", a.Accept, a.Cancel);
                    platform.Later(() => a.SetResult(answer == a.Cancel ? null : answer));
                });
            });
            return platform;
        }

        void Loop(ManualResetEventSlim started)
        {
            SynchronizationContext.SetSynchronizationContext(new MainContext(this));
            started.Set();
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception ex)
                {
                    lock (Crashes) Crashes.Add(ex);
                    User.Print("[crash] " + ex);
                }
            }
        }

        class MainContext : SynchronizationContext
        {
            readonly FormsPlatform platform;
            public MainContext(FormsPlatform platform) { this.platform = platform; }
            public override void Post(SendOrPostCallback d, object state) => platform.Later(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => platform.Invoke(() => d(state));
        }

        /// <summary>Runs the action on the main thread after what is queued there now.</summary>
        public void Later(Action action) => queue.Add(action);

        /// <summary>Runs the function on the main thread and waits for its result.</summary>
        public T Invoke<T>(Func<T> function)
        {
            if (!IsInvokeRequired) return function();
            var done = new TaskCompletionSource<T>();
            Later(() =>
            {
                try { done.SetResult(function()); }
                catch (Exception ex) { done.SetException(ex); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action action) => Invoke(() => { action(); return true; });

        /// <summary>Loads the app as a phone's activity does: shows its main page, then starts it.</summary>
        public void Load(Application application)
        {
            Invoke(() =>
            {
                app = application;
                modals.Clear();
                app.NavigationProxy.Inner = this;
                app.PropertyChanging += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) Hide(Top); };
                app.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName != nameof(Application.MainPage)) return;
                    modals.Clear();
                    Show(app.MainPage);
                };
                app.PageAppearing += (s, page) =>
                {
                    Enable(page);
                    User.Show("[page] " + page.GetType().Name);
                };
                Show(app.MainPage);
                app.SendStart();
            });
        }

        /// <summary>The page the user sees: the top modal page, else the main page.</summary>
        public Page Top => modals.LastOrDefault() ?? app?.MainPage;

        static void Enable(Page page)
        {
            page.IsPlatformEnabled = true;
            if (page is TabbedPage tabs)
            {
                tabs.CurrentPageChanged -= ChangeTab;
                tabs.CurrentPageChanged += ChangeTab;
            }
            foreach (var scrollView in Descendants(page).OfType<IScrollViewController>())
            {
                scrollView.ScrollToRequested -= Scroll;
                scrollView.ScrollToRequested += Scroll;
            }
        }

        /// <summary>A tab of a TabbedPage is shown as its renderer shows it: the others disappear, it appears.</summary>
        static void ChangeTab(object sender, EventArgs e)
        {
            var tabs = (TabbedPage)sender;
            foreach (var tab in tabs.Children.Where(t => t != tabs.CurrentPage)) tab.SendDisappearing();
            tabs.CurrentPage?.SendAppearing();
        }

        internal static IEnumerable<Element> Descendants(Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(child => new[] { child }.Concat(Descendants(child)));

        /// <summary>Scrolls at once, as a renderer does when it is told not to animate.</summary>
        static void Scroll(object sender, ScrollToRequestedEventArgs e)
        {
            var scrollView = (IScrollViewController)sender;
            // Only a position request moves the view; an element request just reports the scroll
            // as finished, though the renderer scrolls to that element.
            if (e.Mode == ScrollToMode.Position) scrollView.SetScrolledPosition(e.ScrollX, e.ScrollY);
            scrollView.SendScrollFinished();
        }

        static void Show(Page page)
        {
            if (page == null) return;
            Enable(page);
            if (page is Shell shell)
            {
                ShowTab(shell);
                shell.PropertyChanged -= OnTabChanged;
                shell.PropertyChanged += OnTabChanged;
            }
            page.SendAppearing();
        }

        static void OnTabChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Shell.CurrentState)) ShowTab((Shell)sender);
        }

        /// <summary>Creates the page of the Shell's current tab, as the Shell's renderer does.</summary>
        static void ShowTab(Shell shell)
        {
            var content = shell.CurrentItem?.CurrentItem?.CurrentItem;
            if (content != null) Enable(((IShellContentController)content).GetOrCreateContent());
        }

        static void Hide(Page page) => page?.SendDisappearing();

        // INavigation: the modal stack, as the phone's platform keeps it.
        public IReadOnlyList<Page> ModalStack => modals.ToList();
        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        public Task PushModalAsync(Page page, bool animated)
        {
            Hide(Top);
            modals.Add(page);
            Show(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public Task<Page> PopModalAsync(bool animated)
        {
            var page = modals.LastOrDefault();
            if (page == null) return Task.FromResult<Page>(null);
            Hide(page);
            modals.Remove(page);
            Show(Top);
            return Task.FromResult(page);
        }

        const string NeedsNavigationPage = "PushAsync is not supported globally on Android, please use a NavigationPage.";
        public Task PushAsync(Page page) => throw new InvalidOperationException(NeedsNavigationPage);
        public Task PushAsync(Page page, bool animated) => throw new InvalidOperationException(NeedsNavigationPage);
        public Task<Page> PopAsync() => throw new InvalidOperationException(NeedsNavigationPage);
        public Task<Page> PopAsync(bool animated) => throw new InvalidOperationException(NeedsNavigationPage);
        public Task PopToRootAsync() => throw new InvalidOperationException(NeedsNavigationPage);
        public Task PopToRootAsync(bool animated) => throw new InvalidOperationException(NeedsNavigationPage);
        public void InsertPageBefore(Page page, Page before) => throw new InvalidOperationException(NeedsNavigationPage);
        public void RemovePage(Page page) => throw new InvalidOperationException(NeedsNavigationPage);

        // IPlatformServices
        public bool IsInvokeRequired => Thread.CurrentThread != thread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Fixed at Light, while the Android platform reports the system's dark or light setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => Later(action);
        public Ticker CreateTicker() => new PhoneTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        static readonly Dictionary<NamedSize, double> sizes = new Dictionary<NamedSize, double>
        {
            [NamedSize.Default] = 14, [NamedSize.Micro] = 10, [NamedSize.Small] = 14, [NamedSize.Medium] = 17,
            [NamedSize.Large] = 22, [NamedSize.Body] = 16, [NamedSize.Header] = 96, [NamedSize.Title] = 24,
            [NamedSize.Subtitle] = 16, [NamedSize.Caption] = 12,
        };
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => sizes[size];
        public Color GetNamedColor(string name) => Color.Default;
        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri));
        }
        /// <summary>
        /// Throws, while the Android platform returns the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on the stand-in phone");
        public void OpenUriAction(Uri uri) => Phone.Open(uri.ToString());
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Later(() =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }
        public void QuitApplication() => User.Show("[quit]");
        /// <summary>
        /// Every view measures 100 by 40 here, whatever its constraints, while the Android platform
        /// measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));

        class PhoneTicker : Ticker
        {
            Timer timer;
            readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            protected override void EnableTimer() =>
                timer = new Timer(_ => Current.Later(() => SendSignals(clock.ElapsedMilliseconds)), null, 16, 16);
            protected override void DisableTimer() => timer?.Dispose();
        }

        class PhoneInfo : DeviceInfo
        {
            /// <summary>
            /// A fixed 1080 by 1920 pixel screen at scale 3, that is 360 by 640 units, where a
            /// phone reports its real display.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// Empty, so the Device.Styles keys that the Android provider fills in are missing
            /// here.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
