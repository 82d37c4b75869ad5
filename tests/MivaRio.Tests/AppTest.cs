using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MivaRio.Host;
using MivaRio.Server;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MivaRio.Tests
{
    /// <summary>
    /// A phone of its own for each test: a new data folder, the device's defaults, and the app started
    /// by the start's own code as a new process would start it.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly string Data = Path.Combine(Path.GetTempPath(), "MivaRio.Tests", Guid.NewGuid().ToString("N"));
        protected Screen Screen;
        protected FormsPlatform Platform;
        ServiceReplacement service;

        /// <summary>The service replacement, started for this test on a free port.</summary>
        protected ServiceReplacement Service => service ?? (service = ServiceReplacement.Start());

        /// <summary>
        /// Starts the app pointed at the service replacement, the device at a position in Kuala Lumpur, and
        /// waits for the translations that App() downloads without waiting, as a user's first look would.
        /// </summary>
        protected void StartOnline(params string[] args)
        {
            StartApp(new[] { "--service", Service.Address, "--position", "3.139,101.6869" }.Concat(args).ToArray());
            Screen.WaitFor(() => App.Translate("SendOTP") != "SendOTP", "the translations");
        }

        /// <summary>A member the service holds, with a complete profile unless told otherwise.</summary>
        protected Member AddMember(string name = "ALI", bool complete = true)
        {
            var member = new Member
            {
                USER_ID = (++Service.Store.LastMemberNumber).ToString(), USER_NAME = name, NAME = complete ? "ALI BIN ABU" : "",
                IDENTITY_NO = "800101-14-5555", ADDRESS = complete ? "Jalan 1, Kuala Lumpur" : "", EMAIL = "ali@example.com",
                STATE_CODE = "1013", DISTRICT_CODE = "37", MOBILENO = "0123456789", LAT = "3.139", LNG = "101.6869",
            };
            lock (Service.Store) Service.Store.Members.Add(member);
            return member;
        }

        /// <summary>A picture on the phone, the one its camera and file picker hand a copy of.</summary>
        protected static readonly string Picture = Path.Combine(AppContext.BaseDirectory, "Data", "rumah.png");

        /// <summary>Starts the app online and logs in as a member with a complete profile; returns the member.</summary>
        protected Member LogInAsMember(params string[] args)
        {
            var member = AddMember();
            StartOnline(args);
            LogIn("ALI", member.USER_ID);
            Screen.WaitForPage<Views.vMain>();
            return member;
        }

        /// <summary>On the map page now shown, the user taps the point and chooses it; back on the form page TForm, its latitude shows.</summary>
        protected void PickOnMap<TForm>(double latitude, double longitude) where TForm : Xamarin.Forms.Page
        {
            Screen.TapMap("MyMap", latitude, longitude);
            var address = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}", latitude, longitude);
            Screen.WaitFor(() => Screen.Find<Xamarin.Forms.Label>("lbladdress").Text == address, "the plotted address");
            Screen.Tap("Pilih");
            Screen.WaitForPage<TForm>();
            Screen.WaitFor(() => Screen.Find<Xamarin.Forms.Entry>("txtLatitude").Text == latitude.ToString(), "the plotted point");
        }

        /// <summary>The user logs in on the login page: opens the form when it is closed, types the name and number.</summary>
        protected void LogIn(string name, string number)
        {
            Screen.WaitForPage<Views.vLogin>();
            if (!Screen.FindAll<Xamarin.Forms.Entry>("Masukkan nama ahli anda").Any()) Screen.Tap("LOG MASUK");
            Screen.WaitFor(() => Screen.FindAll<Xamarin.Forms.Entry>("Masukkan nama ahli anda").Any(), "the login form");
            Screen.Type("Masukkan nama ahli anda", name);
            Screen.Type("Masukkan nombor ahli anda", number);
            Screen.Tap("LOG MASUK");
        }

        /// <summary>What the service replacement printed: the SMS and e-mail it would send.</summary>
        protected readonly System.Collections.Generic.List<string> ServicePrinted = new System.Collections.Generic.List<string>();

        protected AppTest()
        {
            User.Print = _ => { };
            User.Answer("Permission Required", "ACCEPT / TERIMA");
            ServiceReplacement.Print = line => { lock (ServicePrinted) ServicePrinted.Add(line); };
        }

        /// <summary>The TAC code the service sent by SMS to the phone number.</summary>
        protected string TacSentTo(string phone)
        {
            Screen.WaitForDialog("Kod TAC telah dihantar");
            lock (Service.Store) return Service.Store.Tacs.Single(t => t.Phone == phone).Code;
        }

        /// <summary>Starts the app as a new process does: the app's static state gone, the data folder kept.</summary>
        protected void StartApp(params string[] args)
        {
            foreach (var field in typeof(App).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                field.SetValue(null, null);
            Platform = Start.Run(new[] { "--data", Data }.Concat(args).ToArray());
            Screen = new Screen(Platform);
        }

        protected T OnMain<T>(Func<T> function) => Platform.Invoke(function);

        public void Dispose()
        {
            var crashes = FormsPlatform.Crashes.ToList();
            FormsPlatform.Crashes.Clear();
            User.Reset();
            Phone.Connected = true;
            Phone.PermissionsGranted = true;
            Phone.Position = null;
            Phone.CameraFile = null;
            Phone.Opened.Clear();
            service?.Stop();
            Assert.Empty(crashes);
        }
    }
}
