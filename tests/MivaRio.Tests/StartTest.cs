/*
 * Start-up tests that launch the app on its data folder and check what the first start writes: URL
 * settings, 15 states and their districts. They also cover the login page's language toggle and a
 * start whose state seeding fails. Calling StartApp twice shows that a second start keeps data
 * changed after the first.
 */
using System;
using System.IO;
using System.Linq;
using MivaRio.Views;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace MivaRio.Tests
{
    /// <summary>The start, and the language of the login page.</summary>
    public class StartTest : AppTest
    {
        [Fact]
        public void FirstStartWritesSettingsSeedsStatesAndShowsLogin_SecondStartKeepsAChangedUrl()
        {
            StartApp();
            Screen.WaitForPage<vLogin>();
            OnMain(() =>
            {
                Assert.Equal("https://service-portal.example/", AppGlobals.GL_URL_SETTINGS_GET("URL1").URL);
                Assert.Equal("https://service-portal.example/api2/api", AppGlobals.GL_URL_SETTINGS_GET("URL2").URL);
                Assert.Equal(15, AppGlobals.GL_STATE_GET_ALL().Count);
                Assert.Equal(new[] { "Batu Pahat", "Iskandar Puteri", "Johor Bahru (Selatan)" },
                    AppGlobals.GL_STATE_DISTRICT_GET_STATE_ID(AppGlobals.GL_STATE_GET("Johor").STATE_ID).Select(d => d.DISTRICT_NAME).Take(3));
                var url1 = AppGlobals.GL_URL_SETTINGS_GET("URL1");
                url1.URL = "http://127.0.0.1:1/";
                // URL1 is pointed at an unreachable local address and saved, so the second start
                // can be checked for keeping it rather than rewriting it.
                return AppGlobals.GL_URL_SETTINGS_SAVE(url1);
            });
            Screen.Tap("LOG MASUK");
            Screen.WaitFor(() => Screen.FindAll<Entry>("Masukkan nama ahli anda").Any(), "the login form");
            // After a complete first start, the login button must be usable.
            Assert.True(Screen.Find<Button>("LOG MASUK").IsEnabled);

            StartApp();
            Screen.WaitForPage<vLogin>();
            Assert.Equal("http://127.0.0.1:1/", OnMain(() => AppGlobals.GL_URL_SETTINGS_GET("URL1").URL));
            // The state count staying at 15 shows the second start adds no duplicate states.
            Assert.Equal(15, OnMain(() => AppGlobals.GL_STATE_GET_ALL().Count));
        }

        [Fact]
        public void TheEnLabelTurnsTheLoginTextsEnglish()
        {
            StartApp();
            Screen.WaitForPage<vLogin>();
            // Adds the row that maps "Log Masuk" to "Log In", giving the EN label an English text
            // to switch to.
            OnMain(() => AppGlobals.GL_LANGUAGE_TRANSLATE_SAVE(new GlobalDatabase.GL_LANGUAGE_TRANSLATE { LANGUAGE_TRANSLATE_ID = 1, KEYWORD = "Log Masuk", BM = "Log Masuk", EN = "Log In" }));

            Screen.Tap("EN");
            Screen.WaitFor(() => Screen.FindAll<Button>("LOG IN").Any(), "the English login button");
            Screen.Tap("MY");
            Screen.WaitFor(() => Screen.FindAll<Button>("LOG MASUK").Any(), "the Malay login button");
        }

        [Fact]
        public void LoginIsDisabledWhenTheFirstStartCouldNotSeedTheStates()
        {
            // Pre-creates GL_STATE with a trigger that silently ignores every insert, so the first
            // start's state seeding leaves the table empty without raising an error.
            Directory.CreateDirectory(Path.Combine(Data, "Databases"));
            using (var globals = new SQLiteConnection(Path.Combine(Data, "Databases", "Globals.db3")))
            {
                globals.CreateTable<GlobalDatabase.GL_STATE>();
                globals.Execute("create trigger full_disk before insert on GL_STATE begin select raise(ignore); end");
            }

            StartApp();
            Screen.WaitForDialog("Pemasangan belum selesai lagi");
            // With seeding incomplete, no URL settings are expected to be written.
            Assert.Equal(0, OnMain(() => AppGlobals.GL_URL_SETTINGS_GET_COUNT()));
            Screen.Tap("LOG MASUK");
            Screen.WaitFor(() => Screen.FindAll<Entry>("Masukkan nama ahli anda").Any(), "the login form");
            // Screen.Tap throws on the login button here, which is how the test shows it cannot be
            // pressed after the failed seeding.
            Assert.Throws<InvalidOperationException>(() => Screen.Tap("LOG MASUK"));
        }
    }
}
