using System.Linq;
using MivaRio.Views;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace MivaRio.Tests
{
    /// <summary>Checking membership, registering with a TAC and a map pick, completing the profile.</summary>
    public class MembershipTest : AppTest
    {
        [Fact]
        public void TheMembershipCheckEmailsTheNameAndNumber()
        {
            var member = AddMember();
            StartOnline();
            Screen.WaitForPage<vLogin>();
            Screen.Tap("SEMAK NO. AHLI");
            Screen.WaitForPage<vSemak>();
            Screen.Tap("SEMAK");
            // With both fields empty, the form asks for the phone number and email.
            Screen.WaitForDialog("Sila isikan nombor telefon dan alamat emel anda.");

            Screen.Type("txtContactNo", "0123456789");
            Screen.Type("txtEmail", "ALI@example.com");
            Screen.Tap("SEMAK");
            Screen.WaitForDialog("E-mel berjaya dihantar. Sila semak emel anda.");
            // The email address is lower-cased, and the mail gives the login name and member
            // number, as printed by the service.
            Assert.Contains($"E-mail to ali@example.com: Nama ahli: ALI, Nombor ahli: {member.USER_ID}", ServicePrinted);
        }

        /// <summary>Fills vDaftar: the map pick in vMAPHome, the state and district, the TAC sent by SMS.</summary>
        void FillRegistration(string tac = null)
        {
            Screen.WaitForPage<vLogin>();
            Screen.Tap("DAFTAR");
            Screen.WaitForPage<vDaftar>();
            Screen.Type("txtName", "Siti binti Ahmad");
            Screen.Type("txtIdentity", "900202-10-6666");
            Screen.Type("txtLoginName", "siti");
            Screen.Type("txtEmail", "siti@example.com");
            Screen.Type("txtContactNo", "0198765432");

            Screen.Tap("Dapatkan Koordinat Lokasi Sekarang");
            Screen.WaitForPage<vMAPHome>();
            // Pilih before any map tap is refused; PickOnMap then picks 3.07, 101.52 and returns
            // to vDaftar.
            Screen.Tap("Pilih");
            Screen.WaitForDialog("Sila plot lokasi pada peta");
            PickOnMap<vDaftar>(3.07, 101.52);

            Screen.Type("txtAddress", "No 2, Jalan Kebun, Shah Alam");
            Screen.Pick("ddlState", "Selangor");
            Screen.Pick("ddlDistrict", "Shah Alam");
            Screen.Tap("Dapatkan Kod Keselamatan VSP GARNENIX");
            // A given tac replaces the one the service sent; AWrongTacIsRefusedAndCreatesNoMember
            // passes 000000.
            Screen.Type("txtCode", tac ?? TacSentTo("0198765432"));
            Screen.Tap("chkAgree");
            // Set before btnSubmit, which raises this confirmation.
            User.Answer("Adakah anda pasti untuk hantar maklumat ini?", "Ya");
            Screen.Tap("btnSubmit");
        }

        [Fact]
        public void RegisteringWithTheTacCreatesTheMember()
        {
            StartOnline();
            FillRegistration();
            Screen.WaitForDialog("No. Permohonan berjaya diserahkan.");
            Screen.WaitForPage<vLogin>();
            var member = Service.Store.Members.Single();
            // Login name and name are stored upper-cased, and the latitude is the map pick 3.07.
            Assert.Equal(("SITI", "SITI BINTI AHMAD", "1014", "3.07"), (member.USER_NAME, member.NAME, member.STATE_CODE, member.LAT));
            // The district code must equal the id the app's own table gives for Shah Alam under
            // 14.
            Assert.Equal(OnMain(() => AppGlobals.GL_STATE_DISTRICT_GET(14, "Shah Alam").DISTRICT_ID.ToString()), member.DISTRICT_CODE);
            // The new member number is made of digits only.
            Assert.Matches("^[0-9]+$", member.USER_ID);
        }

        [Fact]
        public void AWrongTacIsRefusedAndCreatesNoMember()
        {
            StartOnline();
            FillRegistration("000000");
            Screen.WaitForDialog("Kod TAC tidak sah.");
            // No member is created and the form stays on screen.
            Assert.Empty(Service.Store.Members);
            Assert.IsType<vDaftar>(Screen.Page);
        }

        [Fact]
        public void AnIncompleteProfileIsCompletedAfterTheFirstLogin()
        {
            var member = AddMember(complete: false);
            StartOnline();
            LogIn("ALI", member.USER_ID);
            Screen.WaitForDialog("Sila kemas kini maklumat profil peribadi.");
            Screen.WaitForPage<vProfileFirst>();
            Screen.Type("txtName", "Ali bin Abu");
            Screen.Type("txtAddress", "Jalan 1, Kuala Lumpur");
            Screen.Pick("ddlState", "Kuala Lumpur");
            Screen.Pick("ddlDistrict", "Cheras");
            Screen.Tap("Dapatkan Kod Keselamatan VSP GARNENIX");
            Screen.Type("txtCode", TacSentTo("0123456789"));
            User.Answer("Anda bersetuju bahawa semua maklumat telah diisi dengan betul.", "Ya");
            Screen.Tap("Simpan");

            Screen.WaitForDialog("Maklumat ahli berjaya dikemas kini.");
            Screen.WaitForPage<vLogin>();
            // member is read after the save and shows the service's updated record, with the name
            // upper-cased.
            Assert.Equal(("ALI BIN ABU", "Jalan 1, Kuala Lumpur", "1013"), (member.NAME, member.ADDRESS, member.STATE_CODE));
            // The app's local copy of the profile holds the new address too.
            Assert.Equal("Jalan 1, Kuala Lumpur", OnMain(() => AppGlobals.USER_INFO_GET("ALI").ADDRESS));
            // Logging in again now reaches vMain instead of the profile page.
            LogIn("ALI", member.USER_ID);
            Screen.WaitForPage<vMain>();
        }
    }
}
