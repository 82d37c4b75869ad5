/*
 * Tests the inbox pages. Cases are created through the app's own WebService client, so the service
 * holds them before the app lists them. Send runs its async calls on the main thread through
 * OnMainAsync and blocks until it has the reference. OpenInbox, Refresh and References then drive
 * the list and read it. Refresh counts the "Data telah dikemas kini." messages seen before its tap
 * and waits for one more, so each call waits for its own refresh.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using MivaRio.Views;
using Newtonsoft.Json;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace MivaRio.Tests
{
    /// <summary>The inbox's lists, refresh, progress, removal and attachments.</summary>
    public class InboxTest : AppTest
    {
        /// <summary>Sends a case through the app's own service client, as its forms do; returns its reference.</summary>
        string Send(WebService.VSPApiService endpoint, string memberId, string message, params Media[] files) => OnMainAsync(async () =>
        {
            // Builds the same params as the forms send: member, message, ipdID 37 and code
            // POLISKL. The endpoint chooses the kind of case, and the reference comes back in
            // noaduan.
            var client = new WebService();
            var json = JsonConvert.SerializeObject(new GALVONEXParamsSendAduan { memberid = memberId, message = message, ipdID = 37, code = "POLISKL" });
            var refNo = (await client.Result<GALVONEXResultNo>(endpoint, json)).noaduan;
            // Files are uploaded only when given, under the reference just returned.
            if (files.Length > 0) await client.Upload<GALVONEXResult>(WebService.VSPApiService.uploadMediaNew, refNo, files);
            return refNo;
        });

        /// <summary>
        /// Runs work on the main thread and blocks the test thread on its task.
        /// </summary>
        T OnMainAsync<T>(System.Func<System.Threading.Tasks.Task<T>> work)
        {
            System.Threading.Tasks.Task<T> task = null;
            // task is assigned inside the callback, so this relies on Platform.Invoke running it
            // before returning; otherwise task would still be null below.
            Platform.Invoke(() => task = work());
            return task.GetAwaiter().GetResult();
        }

        void OpenInbox(string tab = null)
        {
            Screen.TapTab("Inbox");
            Screen.WaitForPage<vInboxAduan>();
            if (tab != null) Screen.TapTab(tab);
        }

        void Refresh()
        {
            var shown = User.Seen.Count(s => s.Contains("Data telah dikemas kini."));
            Screen.Tap("refresh");
            Screen.WaitFor(() => User.Seen.Count(s => s.Contains("Data telah dikemas kini.")) > shown, "the refresh");
        }

        /// <summary>
        /// Reference labels are found by an opening parenthesis and kept only when the text ends in
        /// ")", e.g. a reference followed by " (Aduan)".
        /// </summary>
        List<string> References() => Screen.FindAll<Label>("(").Select(l => l.Text).Where(t => t.EndsWith(")")).ToList();

        [Fact]
        public void RefreshingListsTheMembersCasesOfTheCategory()
        {
            var member = LogInAsMember();
            var other = AddMember("ABU");
            // The HTML tags in this message are expected to be stripped in the list, which then
            // shows "Lampu jalan rosak".
            var complaint = Send(WebService.VSPApiService.sendAduanNew, member.USER_ID, "Lampu <b>jalan</b> rosak");
            var panic = Send(WebService.VSPApiService.sendPanic, member.USER_ID, "Tolong");
            Send(WebService.VSPApiService.sendAduanNew, other.USER_ID, "Bukan aduan saya");

            OpenInbox();
            // The list stays empty until a refresh fetches from the service.
            Assert.Empty(References());
            Refresh();
            // Only this member's complaint is shown; the other member's case is left out, and the
            // panic case appears only on the SOS28 tab.
            Assert.Equal(new[] { complaint + " (Aduan)" }, References());
            Screen.Find<Label>("Lampu jalan rosak");
            Screen.TapTab("SOS28");
            Screen.WaitForPage<vInboxPanic>();
            Refresh();
            Assert.Equal(new[] { panic + " (Butang Panik)" }, References());
        }

        [Fact]
        public void AnotherMemberLoggingInOnThePhoneSeesOnlyTheirOwnCases()
        {
            var member = LogInAsMember();
            var other = AddMember("ABU");
            Send(WebService.VSPApiService.sendAduanNew, member.USER_ID, "Lampu jalan rosak");
            OpenInbox();
            Refresh();
            Assert.Single(References());
            Screen.TapTab("Menu");
            User.Answer("Pastikan anda log keluar?", "Ya");
            Screen.Tap("Log Keluar");

            // The second member's list is checked without a refresh, so the first member's cases
            // must not carry over on the phone.
            LogIn("ABU", other.USER_ID);
            Screen.WaitForPage<vMain>();
            OpenInbox();
            Assert.Empty(References());
        }

        [Fact]
        public void TheProgressOfACaseIsListed()
        {
            var member = LogInAsMember();
            var complaint = Send(WebService.VSPApiService.sendAduanNew, member.USER_ID, "Lampu jalan rosak");
            OpenInbox();
            Refresh();
            // progress48 opens the case's progress page, which shows the service's first note and
            // the reference exactly once.
            Screen.Tap("progress48");
            Screen.WaitForPage<vProgress>();
            Screen.Find<Label>("Aduan diterima.");
            Assert.Equal(complaint, Screen.FindAll<Label>(complaint).Single().Text);
            Screen.Tap("Kembali");
            Screen.WaitForPage<vInboxAduan>();
        }

        [Fact]
        public void ARemovedCaseStaysRemovedAfterARefresh()
        {
            var member = LogInAsMember();
            var complaint = Send(WebService.VSPApiService.sendAduanNew, member.USER_ID, "Lampu jalan rosak");
            OpenInbox();
            Refresh();
            User.Answer("Anda bersetuju padam rekod ini?", "Ya");
            Screen.Tap("trash48");
            // After the removal, a refresh must not bring the case back, and the local row is left
            // with IS_ACTIVE 0.
            Screen.WaitFor(() => References().Count == 0, "the case removed");
            Refresh();
            Assert.Empty(References());
            Assert.Equal(0, OnMain(() => AppGlobals.DB_TRANSACTION_GET(complaint).IS_ACTIVE));
        }

        [Fact]
        public void TheAttachmentsOfACaseOpenOnThePortal()
        {
            var member = LogInAsMember();
            var stream = System.IO.File.OpenRead(Picture);
            // Uploaded under a fixed file name, so the portal link can be found by that name
            // below.
            var complaint = Send(WebService.VSPApiService.sendAduanNew, member.USER_ID, "Lampu jalan rosak",
                new Media { name = "ALI_202401010000_comp1.png", contexttype = "image/png", media = stream });
            Send(WebService.VSPApiService.sendAduanNew, member.USER_ID, "Tanpa lampiran");
            OpenInbox();
            Refresh();
            // Only the case that has files gets an attachment icon.
            Assert.Single(Screen.FindAll<Image>("attachment48"));

            // Offline, the tap is refused; back online, it opens InAppBrowser on the portal page
            // for the reference.
            Phone.Connected = false;
            Screen.Tap("attachment48");
            Screen.WaitForDialog("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif.");
            Phone.Connected = true;
            Screen.Tap("attachment48");
            var browser = Screen.WaitForPage<InAppBrowser>();
            var page = Service.Address + "/Aduan/ViewAttachment?refno=" + complaint;
            // The browser's content is a StackLayout holding one WebView, whose UrlWebViewSource
            // must point at the page.
            Screen.WaitFor(() => (((StackLayout)browser.Content).Children.OfType<WebView>().Single().Source as UrlWebViewSource)?.Url == page, "the portal page loaded");

            using (var http = new HttpClient())
            {
                var html = http.GetStringAsync(page).Result;
                // The link beside the file name is taken from the page's HTML. It is HTML-decoded
                // and resolved against the page URL, and the bytes it serves must equal Picture.
                var link = System.Text.RegularExpressions.Regex.Match(html, "href=\"([^\"]+)\">ALI_202401010000_comp1.png<").Groups[1].Value;
                Assert.Equal(System.IO.File.ReadAllBytes(Picture), http.GetByteArrayAsync(new System.Uri(new System.Uri(page), System.Net.WebUtility.HtmlDecode(link))).Result);
            }
        }
    }
}
