/*
 * Covers the login page's paths: online login that stores the member, automatic sign-in on the
 * next start, offline login from the cached profile, and each refusal. Tests start the app through
 * StartOnline or StartApp with arguments and log in with a login name, using the member number as
 * password. They then check the page reached, the dialogs seen and the app's local tables, read on
 * the main thread through OnMain.
 */
using System;
using System.Linq;
using MivaRio.Views;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace MivaRio.Tests
{
    /// <summary>Logging in online, signing in again by itself, logging in offline; and the login's rules.</summary>
    public class LoginTest : AppTest
    {
        const string ServiceDown = "Perkhidmatan tergendala pada masa ini";
        const string NoSuchMember = "Ahli tidak wujud. Sila pastikan nama pengguna atau no. ahli anda adalah betul.";

        [Fact]
        public void LoggingInOnlineSavesTheMemberAndShowsTheShell()
        {
            var member = AddMember();
            StartOnline();
            // "ali " in lower case with a trailing space still finds the member, whose record is
            // stored under ALI.
            LogIn("ali ", member.USER_ID);

            Screen.WaitForPage<vMain>();
            OnMain(() =>
            {
                Assert.Equal("ALI BIN ABU", App.USER_INFO.NAME);
                // The saved password decrypts to the member number but is not stored as that plain
                // value.
                Assert.Equal(member.USER_ID, Encryption2020.psDecrypt(AppGlobals.GLOBAL_INFO_GET("ALI").PASSWORD));
                Assert.NotEqual(member.USER_ID, AppGlobals.GLOBAL_INFO_GET("ALI").PASSWORD);
                // Login also fills the lookup tables: contingents, stations, translations and one
                // announcement.
                Assert.NotNull(AppGlobals.GL_CONTINGENT_GET("30"));
                Assert.NotEmpty(AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("54"));
                Assert.Equal("Log In", AppGlobals.GL_LANGUAGE_TRANSLATE_GET(6).EN);
                // Returning a value lets OnMain run the lambda as a function; Assert.Single also
                // checks that exactly one announcement is stored.
                return Assert.Single(AppGlobals.GL_ANNOUNCEMENT_GET_ALL());
            });
        }

        [Fact]
        public void TheNextStartSignsTheMemberInWithoutTheService()
        {
            var member = AddMember();
            StartOnline();
            LogIn("ALI", member.USER_ID);
            Screen.WaitForPage<vMain>();
            // The service is stopped before the restart, so the sign-in below can use only stored
            // data.
            Service.Stop();

            StartOnline();
            Screen.WaitForPage<vMain>();
            Assert.Equal("ALI BIN ABU", OnMain(() => App.USER_INFO.NAME));
        }

        [Fact]
        public void AfterLoggingOutTheMemberLogsInOfflineFromTheCachedProfile()
        {
            var member = AddMember();
            StartOnline();
            LogIn("ALI", member.USER_ID);
            Screen.WaitForPage<vMain>();
            Screen.TapTab("Menu");
            User.Answer("Pastikan anda log keluar?", "Ya");
            Screen.Tap("Log Keluar");
            Screen.WaitForPage<vLogin>();

            StartApp("--offline");
            // With --offline, a wrong number such as 999 gets the same dialog as an unknown
            // member.
            LogIn("ali", "999");
            Screen.WaitForDialog(NoSuchMember);
            LogIn("ali", member.USER_ID);
            Screen.WaitForPage<vMain>();
            // The address comes from the profile cached at the earlier online login.
            Assert.Equal("Jalan 1, Kuala Lumpur", OnMain(() => App.USER_INFO.ADDRESS));
        }

        [Fact]
        public void AnUnknownMemberStaysOnTheLoginPageAndIsOfferedTheMembershipCheck()
        {
            StartOnline();
            // Answering Semakan Keahlian leads to vSemak after the refusal, and nothing is saved
            // for NOBODY.
            User.Answer("menyemak semula Nama Ahli", "Semakan Keahlian");
            LogIn("NOBODY", "1");
            Screen.WaitForDialog(NoSuchMember);
            Screen.WaitForPage<vSemak>();
            Assert.Null(OnMain(() => AppGlobals.GLOBAL_INFO_GET("NOBODY")));
        }

        [Fact]
        public void AnEmptyFieldIsRefusedBeforeAnyServiceCall()
        {
            // ServiceDown never appears below, which shows the empty password was refused before
            // this address was contacted.
            StartApp("--service", "http://127.0.0.1:9");
            User.Answer("Daftar Keahlian Baru", "Tidak");
            LogIn("ALI", "");
            Screen.WaitForDialog("Sila masukkan nama pengguna / nombor ahli yang betul.");
            Screen.WaitForDialog("klik di sini untuk Daftar Keahlian Baru");
            Assert.DoesNotContain(User.Seen, s => s.Contains(ServiceDown));
            Assert.IsType<vLogin>(Screen.Page);
        }

        [Fact]
        public void DenyingTheLocationConsentStopsTheLogin()
        {
            var member = AddMember();
            // Every consent prompt is denied. It is asked twice, and neither the permission count
            // nor the member is stored.
            User.Answer("Permission Required", "DENY / MENAFIKAN");
            StartOnline();
            LogIn("ALI", member.USER_ID);
            Screen.WaitFor(() => User.Seen.Count(s => s.Contains("-> DENY")) == 2, "the consent asked again and denied");
            Assert.Equal(0, OnMain(() => AppGlobals.GL_CHECK_PERMISSION_GET_COUNT("LOCATION")));
            Assert.Null(OnMain(() => AppGlobals.GLOBAL_INFO_GET("ALI")));
            Assert.IsType<vLogin>(Screen.Page);
        }

        [Fact]
        public void AServiceThatIsDownIsReported()
        {
            var member = AddMember();
            StartOnline();
            // Stopped after the start but before LogIn, so only the login call meets the stopped
            // service.
            Service.Stop();
            LogIn("ALI", member.USER_ID);
            Screen.WaitForDialog(ServiceDown);
            Assert.IsType<vLogin>(Screen.Page);
        }
    }
}
