using System;
using System.IO;
using MivaRio.Helper;
using MivaRio.Services;
using MivaRio.View;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MivaRio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            var dir = DependencyService.Get<IPathService>().GeFolderPath();

            if (dir == null || !Directory.Exists(dir))
            {
                DependencyService.Get<IPathService>().CreateAppFoler();
            }

            var path = DependencyService.Get<IPathService>().GeDbPath();

            if (path == null || !File.Exists(path))
                DependencyService.Get<IPathService>().CopyDatabase();

            // The path is read again because the first value may have been null or pointed to a
            // missing file before CopyDatabase ran.
            path = DependencyService.Get<IPathService>().GeDbPath();

            DependencyService.Get<IPathService>().SetDefaultDb(path);

            InitializeComponent();

            MISAREN360Server _myLib = new MISAREN360Server();
            // .Result blocks the constructor until the check finishes, so MainPage is assigned
            // only afterwards.
            if (_myLib.IsServerOnlineAsync().Result)
            {
                if (VCXConstants.LastKnownActiveServer != _myLib._server)
                {
                    // An empty value means no server was known, either on first run or after a
                    // failed check cleared it, so the change popup is skipped and only the new
                    // server is stored.
                    if (VCXConstants.LastKnownActiveServer != "")
                        VCXUtils.ShowPopUp("App Message", "The server now connected to [ " + _myLib._server + " ]" +
                            "\n Previously online server was [ " + VCXConstants.LastKnownActiveServer + " ]");

                    VCXConstants.LastKnownActiveServer = _myLib._server;
                }
            }
            else
            {
                VCXUtils.ShowPopUp("App Message", "The server now unavailable. Try again later.");
                // Clearing this stops the next successful check from reporting a server change.
                VCXConstants.LastKnownActiveServer = "";
                VCXConstants.ActiveServerAlert = "The server now unavailable. Try again later.";
                VCXUtils.ExecuteThreadAsync();
            }

            var notificationSetting = DependencyService.Get<INotificationService>().GetNotificationPermissions();
            // Any value other than 2 triggers a permission request.
            if (notificationSetting != 2)
                DependencyService.Get<INotificationService>().RequestPermissions();

            MainPage = new MainPage();

            MainPage.Navigation.PushAsync(new PinChecker());
        }

        /// <summary>
        /// Template that shows its content on a white grid.
        /// </summary>
        internal static ControlTemplate WhiteContentTemplate => new ControlTemplate(() =>
        {
            var grid = new Grid { BackgroundColor = Color.White };
            grid.Children.Add(new ContentPresenter());
            return grid;
        });

        /// <summary>
        /// Template that shows its content as it is.
        /// </summary>
        internal static ControlTemplate PlainContentTemplate => new ControlTemplate(() => new ContentPresenter());

        /// <summary>
        /// Supported Actions
        /// </summary>
        [Flags]
        public enum NotificationAction
        {
            /// <summary>
            /// Values are powers of two so they combine, e.g. Clicked | Dismissed = 6.
            /// </summary>
            Timeout = 1,
            Clicked = 2,
            Dismissed = 4,
            ApplicationHidden = 8,
            Failed = 16
        }
    }
}
