using System;
using System.Collections.Generic;
using System.Globalization;
using MivaRio.Views;
using StandIn;
using Xamarin.Forms;

namespace MivaRio.Host
{
    /// <summary>
    /// Starts the app on the stand-in phone as its platform head does on a real one. The tests start it
    /// the same way.
    /// </summary>
    public static class Start
    {
        public const string Usage =
            "MivaRio.Host [--data FOLDER] [--serve | --service http://127.0.0.1:PORT] [--offline] [--deny-permissions]\n" +
            "             [--position LAT,LNG] [--camera FILE] [--answer TEXT=ANSWER]...";

        static readonly object started = new object();
        static FormsPlatform platform;

        /// <summary>Sets the phone up from the options, then creates the app and shows it.</summary>
        public static FormsPlatform Run(params string[] args)
        {
            string service = null;
            bool serve = false;
            for (int i = 0; i < args.Length; i++)
            {
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value\n" + Usage);
                switch (args[i])
                {
                    case "--data": Phone.DataFolder = Next(); break;
                    case "--service": service = Next().TrimEnd('/'); break;
                    case "--serve": serve = true; break;
                    case "--offline": Phone.Connected = false; break;
                    case "--deny-permissions": Phone.PermissionsGranted = false; break;
                    case "--camera": Phone.CameraFile = Next(); break;
                    case "--position":
                        var position = Next().Split(',');
                        Phone.Position = Tuple.Create(double.Parse(position[0], CultureInfo.InvariantCulture), double.Parse(position[1], CultureInfo.InvariantCulture));
                        break;
                    case "--answer":
                        var answer = Next().Split(new[] { '=' }, 2);
                        User.Answer(answer[0], answer[1]);
                        break;
                    default: throw new ArgumentException("unknown option " + args[i] + "\n" + Usage);
                }
            }

            if (serve) service = Server.ServiceReplacement.Start(0, System.IO.Path.Combine(Phone.Folder("Service"), "state.json")).Address;

            lock (started)
            {
                if (platform == null)
                {
                    platform = FormsPlatform.Init();
                    platform.Invoke(() => DependencyService.Register<iSQLite, SQLiteService>());
                }
            }
            platform.Invoke(() =>
            {
                // URL2 first, so the app's own first-start steps (defaults for the missing URL1, the
                // seeded states, the translation sync) run against the service; URL1 once they are done.
                if (service != null) SetUrl("URL2", "VSP Api Url", service + "/api");
                var app = new App();
                if (service != null) SetUrl("URL1", "VSP Portal Url", service + "/");
                platform.Load(app);
            });
            return platform;
        }

        static void SetUrl(string name, string title, string url)
        {
            var setting = AppGlobals.GL_URL_SETTINGS_GET(name) ?? new GlobalDatabase.GL_URL_SETTINGS { URL_NAME = name, URL_TITLE = title };
            setting.URL = url;
            AppGlobals.GL_URL_SETTINGS_SAVE(setting);
        }
    }
}
