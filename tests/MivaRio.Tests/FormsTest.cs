using System;
using System.IO;
using System.Linq;
using MivaRio.Views;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace MivaRio.Tests
{
    /// <summary>Complaints and house-watch requests with their map picks and attachments, and the forms' checks.</summary>
    public class FormsTest : AppTest
    {
        /// <summary>
        /// The dialog the complaint form shows when required fields are empty;
        /// AComplaintIsCheckedBeforeItIsSent waits for it.
        /// </summary>
        const string AllFields = "Sila isikan semua maklumat.";

        /// <summary>
        /// Opens the complaint form and plots the incident point at 3.15, 101.7, ending back on
        /// vAduan with the form on screen for the caller to fill.
        /// </summary>
        void OpenComplaintPlotted()
        {
            Screen.TapTab("Aduan");
            Screen.WaitForPage<vAduan>();
            // Waits until the form has put the device position into txtLatitude, so the map pick
            // that follows is applied after it.
            Screen.WaitFor(() => Screen.Find<Entry>("txtLatitude").Text == "3.139", "the device position");
            Screen.Tap("Dapatkan Koordinat Lokasi Kejadian");
            Screen.WaitForPage<vMAP>();
            PickOnMap<vAduan>(3.15, 101.7);
        }

        [Fact]
        public void AComplaintIsSentWithItsAttachments()
        {
            // The app starts with --camera and Picture, so both the capture and the file pick
            // below give attachments with Picture's bytes.
            var member = LogInAsMember("--camera", Picture);
            OpenComplaintPlotted();
            Screen.Pick("ddlState", "Kuala Lumpur");
            Screen.Pick("ddlDistrict", "Cheras");
            Screen.Type("txtNoLot", "12");
            Screen.Type("txtComplaint", "Lampu jalan rosak");
            Screen.Tap("btnUpload");
            Screen.Tap("btnCapture");
            // Two attachments are expected: one captured photo, whose label contains photo_, and
            // one picked file named rumah.png.
            Screen.WaitFor(() => Screen.FindAll<Label>("photo_").Count == 1 && Screen.FindAll<Label>("rumah.png").Count == 1, "both attachments listed");
            // Set before the tap, because Hantar raises this confirmation.
            User.Answer("Anda bersetuju bahawa", "Ya");
            Screen.Tap("Hantar");

            // The false-complaint warning appears first and the success dialog after it.
            Screen.WaitForDialog("Awas! Membuat aduan palsu");
            Screen.WaitForDialog("Aduan berjaya dihantar.");
            Screen.WaitForPage<vMain>();
            var complaint = Service.Store.Transactions.Single();
            // One tuple checks category, owner, IpkID and the sent fields together; latitute is
            // the key as sent, and its value is the map pick 3.15, not the device's 3.139.
            Assert.Equal((3, member.USER_ID, 5, "Lampu jalan rosak", "POLISKL", "3.15"),
                (complaint.CategoryID, complaint.Owner, complaint.IpkID, complaint.Sent["message"], complaint.Sent["code"], complaint.Sent["latitute"]));
            var uploads = Service.Store.Uploads.Where(u => u.RefNo == complaint.RefNo).ToList();
            Assert.Equal(2, uploads.Count);
            Assert.All(uploads, u => Assert.Equal(File.ReadAllBytes(Picture), u.Bytes));
            // Names join the login name, a 14-digit number and comp1 or comp2, e.g. ALI_ followed
            // by 14 digits and _comp1.png.
            Assert.All(uploads, u => Assert.Matches("^ALI_[0-9]{14}_comp[12].png$", u.Name));

            // Reopening the tab shows the form emptied after a successful send.
            Screen.TapTab("Aduan");
            Screen.WaitFor(() => string.IsNullOrEmpty(Screen.Find<Editor>("txtComplaint").Text), "the form reset");
            Screen.Type("txtAddress", "Jalan 2, Kuala Lumpur");
        }

        [Fact]
        public void AComplaintIsCheckedBeforeItIsSent()
        {
            LogInAsMember();
            Screen.TapTab("Aduan");
            Screen.WaitForPage<vAduan>();
            // With no map pick yet, the location check refuses the send before any field check.
            Screen.Tap("Hantar");
            Screen.WaitForDialog("Sila plot lokasi kejadian pada Dapatkan Koordinat Lokasi Kejadian");
            OpenComplaintPlotted();
            Screen.Pick("ddlState", "Kuala Lumpur");
            Screen.Pick("ddlDistrict", "Cheras");
            // State and district are set but the complaint text is not, which gives AllFields.
            Screen.Tap("Hantar");
            Screen.WaitForDialog(AllFields);
            // The connection is cut only once every field is filled, so the offline dialog shows
            // it is checked after the fields.
            Phone.Connected = false;
            Screen.Type("txtComplaint", "Lampu jalan rosak");
            Screen.Tap("Hantar");
            Screen.WaitForDialog("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif.");
            // None of the three refusals reached the service.
            Assert.Empty(Service.Store.Transactions);
        }

        [Fact]
        public void AMapTapWithoutTheGeocoderStillChoosesThePoint()
        {
            LogInAsMember();
            Screen.TapTab("Aduan");
            Screen.WaitForPage<vAduan>();
            Screen.Tap("Dapatkan Koordinat Lokasi Kejadian");
            Screen.WaitForPage<vMAP>();
            // Going offline after the map opens leaves no geocoder, yet Pilih must still return to
            // vAduan with the tapped point.
            Phone.Connected = false;
            Screen.TapMap("MyMap", 3.15, 101.7);
            Screen.Tap("Pilih");
            Screen.WaitForPage<vAduan>();

            // The same check on the house-watch tab uses vMAPHome, still offline.
            Screen.TapTab("Balik Kampung");
            Screen.WaitForPage<vItem>();
            Screen.Tap("Dapatkan Koordinat Lokasi Sekarang");
            Screen.WaitForPage<vMAPHome>();
            Screen.TapMap("MyMap", 3.2, 101.65);
            Screen.Tap("Pilih");
            Screen.WaitForPage<vItem>();
        }

        [Fact]
        public void AttachmentsArePreviewedAndRemoved()
        {
            LogInAsMember("--camera", Picture);
            // The first upload attempt is answered DENY; the answer is then switched to ACCEPT for
            // the retry.
            User.Answer("VSP needs to allow user to submit image", "DENY / MENAFIKAN");
            Screen.TapTab("Aduan");
            Screen.WaitForPage<vAduan>();
            Screen.Tap("btnUpload");
            Screen.WaitForDialog("-> DENY");
            User.Answer("VSP needs to allow user to submit image", "ACCEPT / TERIMA");
            Screen.Tap("btnUpload");
            Screen.WaitFor(() => Screen.FindAll<Label>("rumah.png").Any(), "the picked file listed");
            // Picking the same file a second time is refused with the name-exists dialog.
            Screen.Tap("btnUpload");
            Screen.WaitForDialog("Nama fail wujud!");
            Screen.Tap("btnCaptureVideo");
            Screen.WaitFor(() => Screen.FindAll<Label>("video_").Any(), "the video listed");

            // The preview is expected under the test's Data folder, in LocalStorage, named after
            // the picked file.
            var preview = Path.Combine(Data, "LocalStorage", "rumah.png");
            // Tapping twice checks that each download opens the same path again: Phone.Opened
            // counts it 1, then 2.
            for (int opened = 1; opened <= 2; opened++)
            {
                Screen.Tap("btnDownload");
                Screen.WaitFor(() => Phone.Opened.Count(o => o == preview) == opened, "the preview opened");
            }
            // The opened preview keeps Picture's bytes.
            Assert.Equal(File.ReadAllBytes(Picture), File.ReadAllBytes(preview));

            User.Answer("Anda pasti ingin hapus rekod?", "Ya");
            Screen.Tap("btnDelete");
            Screen.WaitForDialog("Rekod berjaya dihapuskan");
            // Deletion removes only the picked file; the video stays listed.
            Screen.WaitFor(() => !Screen.FindAll<Label>("rumah.png").Any() && Screen.FindAll<Label>("video_").Any(), "the picked file removed");
        }

        [Fact]
        public void AHouseWatchIsRequestedWithPhotos()
        {
            var member = LogInAsMember("--camera", Picture);
            Screen.TapTab("Balik Kampung");
            Screen.WaitForPage<vItem>();
            // The address comes prefilled from the member's profile.
            Assert.Equal("Jalan 1, Kuala Lumpur", Screen.Find<Editor>("txtAddress").Text);
            Screen.Date("dpStart", DateTime.Today.AddDays(1));
            Screen.Date("dpEnd", DateTime.Today.AddDays(5));
            Screen.Tap("btnCapture");
            Screen.WaitFor(() => Screen.FindAll<Label>("photo_").Any(), "the photo listed");
            User.Answer("Anda bersetuju bahawa", "Ya");
            Screen.Tap("Hantar");

            Screen.WaitForDialog("No. Permohonan berjaya diserahkan.");
            Screen.WaitForPage<vMain>();
            var request = Service.Store.Transactions.Single();
            // Category, owner, IpdID and IpkID are checked together.
            Assert.Equal((1, member.USER_ID, 37, 5), (request.CategoryID, request.Owner, request.IpdID, request.IpkID));
            // The message is the start and end dates as dd/MM/yyyy, joined by " - ", then a space
            // and the profile address. Here that is tomorrow and five days from today.
            Assert.Equal($"{DateTime.Today.AddDays(1):dd/MM/yyyy} - {DateTime.Today.AddDays(5):dd/MM/yyyy} Jalan 1, Kuala Lumpur", request.Sent["message"]);
            // One captured photo gives one upload, whose name ends in home1.png.
            Assert.Matches("^ALI_[0-9]{14}_home1.png$", Service.Store.Uploads.Single(u => u.RefNo == request.RefNo).Name);
        }

        [Fact]
        public void AHouseWatchChecksItsDatesAndTakesThreePhotosAtMost()
        {
            LogInAsMember("--camera", Picture);
            Screen.TapTab("Balik Kampung");
            Screen.WaitForPage<vItem>();
            // A start date of yesterday is refused before the end date is looked at.
            Screen.Date("dpStart", DateTime.Today.AddDays(-1));
            Screen.Tap("Hantar");
            Screen.WaitForDialog("Tarikh pergi mesti lebih daripada hari ini");
            Screen.Date("dpStart", DateTime.Today.AddDays(3));
            // A start on day 3 with an end on day 2 gives the return-date dialog.
            Screen.Date("dpEnd", DateTime.Today.AddDays(2));
            Screen.Tap("Hantar");
            Screen.WaitForDialog("Tarikh pulang mesti lebih daripada Tarikh pergi");

            // Each capture must add exactly one listed photo; the wait counts up to i.
            for (int i = 1; i <= 3; i++)
            {
                Screen.Tap("btnCapture");
                Screen.WaitFor(() => Screen.FindAll<Label>("photo_").Count == i, "photo " + i);
            }
            // The fourth capture is refused and the count stays at three; Hantar is not tapped
            // again, so nothing is sent.
            Screen.Tap("btnCapture");
            Screen.WaitForDialog("Hanya 3 gambar sahaja yang dibenarkan untuk muat naik.");
            Assert.Equal(3, Screen.FindAll<Label>("photo_").Count);
            Assert.Empty(Service.Store.Transactions);
        }
    }
}
