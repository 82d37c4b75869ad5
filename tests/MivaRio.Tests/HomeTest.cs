using System.IO;
using System.Linq;
using MivaRio.Views;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace MivaRio.Tests
{
    /// <summary>The home page, and panic alerts by text and by voice.</summary>
    public class HomeTest : AppTest
    {
        /// <summary>
        /// Set by LogInToHome, or directly by the incomplete-profile test; its USER_ID checks who
        /// owns each alert.
        /// </summary>
        Server.Member member;

        void LogInToHome()
        {
            member = AddMember();
            StartOnline();
            // Waiting for the stored banner before LogIn means later Banner reads do not find it
            // missing.
            Screen.WaitFor(() => AppGlobals.GL_ADVERTISEMENT_GET_BY_NAME("banner1.png") != null, "the banner stored");
            LogIn("ALI", member.USER_ID);
            Screen.WaitForPage<vMain>();
        }

        /// <summary>
        /// TITLE_MY holds the banner's local file path here; the tests read and overwrite the file
        /// through it.
        /// </summary>
        string Banner => OnMain(() => AppGlobals.GL_ADVERTISEMENT_GET_BY_NAME("banner1.png").TITLE_MY);

        [Fact]
        public void HomeShowsTheBannersAndAnnouncementsAndItsShortcutsSwitchTabs()
        {
            LogInToHome();
            // The stored file matches the test's Banners/banner1.png byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "Banners", "banner1.png")), File.ReadAllBytes(Banner));
            // The carousel's ItemsSource is read on the main thread and reduced to image links; it
            // must hold exactly the one stored banner path.
            var shown = OnMain(() => ((System.Collections.IEnumerable)Screen.Find<PanCardView.CarouselView>("mcvView").ItemsSource).Cast<Models.mMedia>().Select(m => m.imageLink).ToList());
            Assert.Equal(new[] { Banner }, shown);
            Screen.WaitFor(() => Screen.FindAll<Label>("Selamat datang ke aplikasi Sample Watch Group.").Any(), "the announcement");
            // With no newer build on the service, no update prompt appears.
            Assert.DoesNotContain(User.Seen, s => s.Contains("Sila muat turun versi yang terbaru."));

            Screen.Tap("btnForm");
            Screen.WaitForPage<vAduan>();
            Screen.TapTab("Laman Utama");
            Screen.WaitForPage<vMain>();
            Screen.Tap("btnCalendar");
            Screen.WaitForPage<vItem>();
        }

        [Fact]
        public void ANewerBuildOnTheServiceSendsTheUserToTheStore()
        {
            // With LatestBuild set to 2, the app prompts for an update and opens the store link.
            Service.Data.LatestBuild = "2";
            LogInToHome();
            Screen.WaitForDialog("Sila muat turun versi yang terbaru.");
            Screen.WaitFor(() => Phone.Opened.Contains("market://details/?id=my.gov.onegovappstore.rv2"), "the store opened");
        }

        [Fact]
        public void StoredBannersAreNotDownloadedAgain()
        {
            LogInToHome();
            // The stored banner is overwritten before the restart. If it were downloaded again the
            // text would change, so "kept" surviving shows it was not; the table still holds one
            // entry.
            File.WriteAllText(Banner, "kept");
            StartOnline();
            Screen.WaitForPage<vMain>();
            Assert.Equal("kept", File.ReadAllText(Banner));
            Assert.Single(OnMain(() => AppGlobals.GL_ADVERTISEMENT_GET_ALL()));
        }

        [Fact]
        public void APanicMessageIsSentWithTheDevicePosition()
        {
            LogInToHome();
            // Answers for the dialog chain: Mesej instead of the voice recording, the typed text
            // at the prompt with Batal, then Hantar to confirm.
            User.Answer("Rakaman Suara", "Mesej");
            User.Answer("Batal", "Tolong, rumah saya dipecah masuk");
            User.Answer("Anda bersetuju bahawa", "Hantar");
            Screen.Tap("btnPanic");
            Screen.WaitForDialog("Mesej berjaya dihantar");

            var alert = Service.Store.Transactions.Single();
            Assert.Equal((2, member.USER_ID), (alert.CategoryID, alert.Owner));
            // The typed text is wrapped with the device position 3.139, 101.6869, which appears
            // twice: as the place and as Latitud and Longitud.
            Assert.Equal("Minta bantuan segera. Tolong, rumah saya dipecah masuk, Tempat kejadian : 3.139, 101.6869 [ Latitud : 3.139 , Longitud : 101.6869 ]", alert.Sent["message"]);
            // The service records Diterima as the first progress for the new reference.
            Assert.Equal("Diterima", Service.Store.Progress.Single(p => p.RefNo == alert.RefNo).Progress);
        }

        [Fact]
        public void AVoiceAlertUploadsTheRecordingUnderItsReference()
        {
            LogInToHome();
            // Choosing Rakaman Suara sends a recording instead of typed text.
            User.Answer("Rakaman Suara", "Rakaman Suara");
            User.Answer("Anda bersetuju bahawa", "Ya");
            Screen.Tap("btnPanic");
            Screen.WaitForDialog("Mesej berjaya dihantar");

            var alert = Service.Store.Transactions.Single();
            var upload = Service.Store.Uploads.Single();
            // The upload carries the alert's reference and audio/wav, and its first four bytes
            // read RIFF.
            Assert.Equal((alert.RefNo, "audio/wav", "RIFF"), (upload.RefNo, upload.ContentType, System.Text.Encoding.ASCII.GetString(upload.Bytes, 0, 4)));
            Assert.Matches("^ALI_[0-9]{14}_voice_recording.wav$", upload.Name);
        }

        [Fact]
        public void AVoiceAlertWithoutTheMicrophoneSendsNothing()
        {
            LogInToHome();
            // With permissions refused, the voice path stops at the microphone dialog and sends
            // nothing.
            Phone.PermissionsGranted = false;
            User.Answer("Rakaman Suara", "Rakaman Suara");
            User.Answer("Anda bersetuju bahawa", "Ya");
            Screen.Tap("btnPanic");
            Screen.WaitForDialog("Sila benarkan Microphone di App Permissions sebelum meneruskan.");
            Assert.Empty(Service.Store.Transactions);
        }

        [Fact]
        public void NoPanicIsSentOffline()
        {
            LogInToHome();
            // Offline, the connection check stops the panic without any answers being set.
            Phone.Connected = false;
            Screen.Tap("btnPanic");
            Screen.WaitForDialog("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif.");
            Assert.Empty(Service.Store.Transactions);
        }

        [Fact]
        public void AnIncompleteProfileSignedInByItselfIsLoggedOutWithPanicDisabled()
        {
            member = AddMember(complete: false);
            StartOnline();
            LogIn("ALI", member.USER_ID);
            Screen.WaitForPage<vProfileFirst>();

            // On the second start the app signs in by itself; with the profile incomplete, it
            // returns to vLogin as both main page and top page.
            StartOnline();
            Screen.WaitFor(() => Application.Current.MainPage is vLogin && Platform.Top is vLogin, "the login page again");
            // IS_STAY_ONLINE is cleared, but the stored password still decrypts to the member
            // number.
            Assert.Equal(0, OnMain(() => AppGlobals.GLOBAL_INFO_GET("ALI").IS_STAY_ONLINE));
            Assert.Equal(member.USER_ID, OnMain(() => Encryption2020.psDecrypt(AppGlobals.GLOBAL_INFO_GET("ALI").PASSWORD)));
        }
    }
}
