/*
 * UI tests for the member area. Each test logs a member in and drives the profile, settings and
 * menu pages through the Screen and User helpers, then checks the results. Some checks read the
 * member record returned at log-in, and others read the app's local stores through OnMain.
 * OpenMenu and OpenProfile are shared preludes, and both set the member field that later
 * assertions read.
 */
using System.Linq;
using MivaRio.Views;
using StandIn;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xunit;

namespace MivaRio.Tests
{
    /// <summary>The profile, the language setting and the menu (offices, social links, about us, log out).</summary>
    public class MenuTest : AppTest
    {
        /// <summary>
        /// Set by LogInAsMember in every test, so assertions can compare what a save changed on
        /// this record against its starting values.
        /// </summary>
        Server.Member member;

        void OpenMenu(string item)
        {
            member = LogInAsMember();
            Screen.TapTab("Menu");
            Screen.WaitForPage<vMenu>();
            Screen.Tap(item);
        }

        void OpenProfile()
        {
            member = LogInAsMember();
            Screen.TapTab("Profil Ahli");
            Screen.WaitForPage<vProfile>();
            // Waits until the loaded name appears so the test does not type into or save a form
            // that is still empty.
            Screen.WaitFor(() => Screen.Find<Entry>("txtName").Text == "ALI BIN ABU", "the profile");
        }

        [Fact]
        public void TheProfileIsEditedWithAMapPickAndATac()
        {
            OpenProfile();
            Screen.Tap("Dapatkan Koordinat Lokasi Sekarang");
            Screen.WaitForPage<vMAPHome>();
            PickOnMap<vProfile>(3.2, 101.65);
            Screen.Pick("ddlState", "Kuala Lumpur");
            Screen.Pick("ddlDistrict", "Sentul");
            Screen.Tap("Dapatkan Kod Keselamatan VSP GARNENIX");
            // TacSentTo gives the code issued for that phone number, so this save carries a valid
            // TAC, unlike the "000000" in the failing test.
            Screen.Type("txtCode", TacSentTo("0123456789"));
            User.Answer("Anda bersetuju bahawa", "Ya");
            Screen.Tap("Simpan");

            Screen.WaitForDialog("Maklumat ahli berjaya dikemas kini.");
            Screen.WaitForPage<vMain>();
            // The picked point 3.2, 101.65 is expected to be stored as the text "3.2, 101.65" in
            // ADDRESS and "3.2" in LAT, and picking Sentul is expected to give DISTRICT_CODE "39".
            Assert.Equal(("3.2, 101.65", "39", "3.2"), (member.ADDRESS, member.DISTRICT_CODE, member.LAT));
            // The same address and district must also reach the locally stored user info, which is
            // read on the main thread.
            Assert.Equal(("3.2, 101.65", "39"), OnMain(() => (AppGlobals.USER_INFO_GET("ALI").ADDRESS, AppGlobals.USER_INFO_GET("ALI").DISTRICT_CODE)));
        }

        [Fact]
        public void AnEmptyFieldOrAWrongTacLeavesTheMemberUnchanged()
        {
            OpenProfile();
            Screen.Type("txtName", "");
            Screen.Tap("Simpan");
            Screen.WaitForDialog("Sila isikan semua maklumat.");
            // An empty name stops the save before any TAC is requested, so the TAC store must
            // still be empty.
            Assert.Empty(Service.Store.Tacs);

            Screen.Type("txtName", "Ali Baru");
            Screen.Pick("ddlDistrict", "Sentul");
            Screen.Type("txtCode", "000000");
            User.Answer("Anda bersetuju bahawa", "Ya");
            Screen.Tap("Simpan");
            Screen.WaitForDialog("Kod TAC tidak sah.");
            // After the rejected TAC, name and district must keep their starting values, even
            // though the form now shows "Ali Baru" and Sentul.
            Assert.Equal(("ALI BIN ABU", "37"), (member.NAME, member.DISTRICT_CODE));
        }

        [Fact]
        public void ChangingTheLanguageEndsTheSessionAndShowsTheLoginInIt()
        {
            member = LogInAsMember();
            Screen.TapTab("Konfigurasi");
            Screen.WaitForPage<vSetting>();
            Screen.Tap("English");
            Screen.WaitForDialog("Default language changed to English.");
            Screen.WaitForPage<vLogin>();
            Screen.WaitFor(() => Screen.FindAll<Button>("LOG IN").Any(), "the English login page");
            // Switching the language stores "EN" and clears IS_STAY_ONLINE to 0, which is why the
            // English login page follows.
            Assert.Equal(("EN", 0), OnMain(() => (AppGlobals.GLOBAL_INFO_GET("ALI").LANGUAGE_CHOSE, AppGlobals.GLOBAL_INFO_GET("ALI").IS_STAY_ONLINE)));
        }

        [Fact]
        public void PoliceOfficesShowTheirAddressAndPin()
        {
            OpenMenu("Formasi");
            Screen.Tap("Ibu Pejabat Bukit Aman");
            var head = Screen.WaitForPage<vPanic>();
            // The head-office page shows its name through a Label used as the shell title view.
            Assert.Equal("Ibu Pejabat Polis Bukit Aman", OnMain(() => ((Label)Shell.GetTitleView(head)).Text));
            Screen.Tap("Kembali");
            Screen.WaitForPage<vMenu>();

            Screen.Tap("Balai");
            Screen.WaitForPage<vState>();
            Screen.Tap("Selangor");
            Screen.Tap("Balai Polis Shah Alam");
            var station = Screen.WaitForPage<vPanic>();
            Assert.Equal("Balai Polis Shah Alam", OnMain(() => Screen.Find<Map>("map").Pins.Single().Label));
            // While offline, tapping navigate must only show the connectivity dialog. After
            // reconnecting, the same tap opens the in-app browser on a Waze directions link.
            Phone.Connected = false;
            Screen.Tap("btnNavigate");
            Screen.WaitForDialog("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif.");
            Phone.Connected = true;
            Screen.Tap("btnNavigate");
            var browser = Screen.WaitForPage<InAppBrowser>();
            Assert.StartsWith("https://www.waze.com/live-map/directions", OnMain(() => browser.uri.ToString()));
        }

        [Fact]
        public void ASocialLinkOpensInTheBrowserPage()
        {
            OpenMenu("Media Sosial DALNOREN");
            Screen.Tap("Facebook");
            Screen.WaitForPage<vBrowser>();
            Assert.Equal("https://www.facebook.com/examplepolice", OnMain(() => ((UrlWebViewSource)Screen.Find<WebView>("wvBrowser").Source).Url));
        }

        [Fact]
        public void AboutUsShowsBothRecordsInTheLanguage()
        {
            OpenMenu("Mengenai Kami");
            Screen.WaitForPage<vAboutUs>();
            // The "\r" characters are removed so the two-line title compares equal whatever line
            // ending the stored text uses.
            Assert.Equal(("Sample Watch Group\n(SWG)", "Keahlian"), (Screen.Find<Label>("contexta1").Text.Replace("\r", ""), Screen.Find<Label>("contextb1").Text));
            Assert.StartsWith("Aplikasi ahli skim kawalan komuniti.", Screen.Find<Label>("contexta2").Text);
        }

        [Fact]
        public void LoggingOutAsksFirstAndEndsTheSession()
        {
            OpenMenu("Log Keluar");
            // "Tidak" declines the prompt raised by the menu tap, so the page must stay on vMenu.
            User.Answer("Pastikan anda log keluar?", "Tidak");
            Screen.WaitForDialog("Pastikan anda log keluar?");
            Assert.IsType<vMenu>(Screen.Page);
            // The answer is set to "Ya" before the second tap, so this time log-out goes through
            // and IS_STAY_ONLINE drops to 0.
            User.Answer("Pastikan anda log keluar?", "Ya");
            Screen.Tap("Log Keluar");
            Screen.WaitForPage<vLogin>();
            Assert.Equal(0, OnMain(() => AppGlobals.GLOBAL_INFO_GET("ALI").IS_STAY_ONLINE));

            // A fresh online start must land on the login page with no user name, which shows that
            // log-out did not leave a session behind.
            StartOnline();
            Screen.WaitForPage<vLogin>();
            Assert.Null(OnMain(() => App.USER_INFO.USER_NAME));
        }
    }
}
