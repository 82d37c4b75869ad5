/*
 * Returns fixed user-facing text, in Malay or English, for a numbered message code.
 * AppMessage.Message takes a MsgType and a boxed code, unboxes the code to the enum of msgModule,
 * msgGeneral or msgError, and passes it to that class's Message switch. Each switch reads
 * App.Language on every call and gives the Malay text only when it equals BM exactly; any other
 * value, null included, gets English. Codes without a case, and MsgType values other than Module,
 * General and Error, return an empty string.
 */
namespace MivaRio
{
    //Message info
    public class AppMessage
    {
        /// <summary>
        /// Holds no state; every lookup is static.
        /// </summary>
        public AppMessage()
        {
        }

        //Message module
        public static string Message(MsgType type, object code)
        {
            // The unboxing casts need code to be a boxed int or an int-based enum. For example, a
            // boxed msgGeneral.MsgCode.Loading (9) passed with MsgType.Module unboxes to msgModule
            // value 9, which has no case and returns an empty string. A null code throws
            // NullReferenceException, and a boxed string or long throws InvalidCastException.
            switch (type)
            {
                // Example: Message(MsgType.Module, msgModule.MsgCode.Logout) returns Log Keluar
                // when App.Language is BM, and Logout otherwise.
                case MsgType.Module:
                    return msgModule.Message((msgModule.MsgCode)code);
                case MsgType.General:
                    return msgGeneral.Message((msgGeneral.MsgCode)code);
                case MsgType.Error:
                    return msgError.Message((msgError.MsgCode)code);
                default:
                    return "";
            }  
        }
    }
    
    public class msgModule
    {
        /// <summary>
        /// Values are explicit from 0 to 4; callers that pass ints rely on these numbers, so
        /// existing values must stay as they are.
        /// </summary>
        public enum MsgCode
        {
            Login = 0,
            Logout = 1,
            Notification = 2,
            NotificationList = 3,
            Setting = 4
        }

        //Mesage List
        public static string Message(MsgCode code)
        {
            // The language is re-read on every call, so changing App.Language affects the next
            // text returned without any reset; values such as bm or EN fall to English.
            switch (code)
            {
                case MsgCode.Login:
                    return (App.Language == "BM") ? "Log Masuk" : "Login";
                case MsgCode.Logout:
                    return (App.Language == "BM") ? "Log Keluar" : "Logout";
                case MsgCode.Notification:
                    return (App.Language == "BM") ? "Notifikasi" : "Notification";
                case MsgCode.NotificationList:
                    return (App.Language == "BM") ? "Senarai Notifikasi" : "Notification Listing";
                case MsgCode.Setting:
                    return (App.Language == "BM") ? "Tetapan" : "Setting";
                default:
                    return "";
            }
        }
    }
    
    public class msgGeneral
    {
        /// <summary>
        /// Values run from 0 to 41 without gaps; the switch below lists them in a different order,
        /// which does not matter to a switch.
        /// </summary>
        public enum MsgCode
        {
            AppsFooter= 0,
            AppsTitle = 1,
            AutoLoginOn = 2,
            AutoLoginOff = 3,
            CameraNotExist = 4,
            ClosePage = 5,
            ConnectionLost = 6,
            IsRequired = 7,
            IsRequired2 = 8,
            Loading = 9,
            LocationDetecting = 10,
            LocationFail = 11,
            LocationOff = 12,
            LoginSuccess = 13,
            LoginFail = 14,
            Logout = 15,
            MessageNo = 16,
            MessageOk = 17,
            MessageYes = 18,
            ModeOffline = 19,
            ModeOnline = 20,
            RecordAddSuccess = 21,
            RecordAddFail = 22,
            RecordConfirmDelete = 23,
            RecordConfirmSubmit = 24,
            RecordConfirmUpdate = 25,
            RecordDeleteSuccess = 26,
            RecordConfirmDeleteAll = 27,
            RecordDeleteFail = 28,
            RecordFound = 29,
            RecordNotFound = 30,
            RecordUpdateFail = 31,
            RecordUpdateSuccess = 32,
            RecordUploadFail = 33,
            RecordUploadSuccess = 34,
            RecordDownloadFail = 35,
            RecordDownloadSuccess = 36,
            ServiceDown = 37,
            UnderDevelopment = 38,
            WelcomeMessage = 39,
            NewNotificationReceived = 40,
            LoginProblem = 41
        }

        public static string Message(MsgCode code)
        {

            switch (code)
            {
                case MsgCode.AppsFooter:
                    return (App.Language == "BM") ? "Hak Cipta © SPAIB GARNENIX" : "Copy Right © SPAIB GARNENIX";
                // AppsTitle and MessageOk give the same text in both languages.
                case MsgCode.AppsTitle:
                    return (App.Language == "BM") ? "SPAIB" : "SPAIB";
                case MsgCode.AutoLoginOn:
                    return (App.Language == "BM") ? "Log masuk automatik telah dipilih" : "Auto login is seleted";
                case MsgCode.AutoLoginOff:
                    return (App.Language == "BM") ? "Log masuk automatik telah dipadamkan" : "Auto login is removed";
                case MsgCode.CameraNotExist:
                    return (App.Language == "BM") ? "Tiada kamera dikesan" : "No Camera detected";
                case MsgCode.ClosePage:
                    return (App.Language == "BM") ? "Anda pasti ingin keluar dari skrin ini?" : "Are you sure to close this page?";
                case MsgCode.ConnectionLost:
                    return (App.Language == "BM") ? "Tidak ada sambungan Internet" : "Internet Connection Not Available";
                // IsRequired and IsRequired2 are fragments read beside a field label, and neither
                // includes a space: Email plus a space plus IsRequired gives Email is required,
                // and IsRequired2 plus a space plus Email gives Please key in Email.
                case MsgCode.IsRequired:
                    return (App.Language == "BM") ? "adalah wajib diisi" : "is required";
                case MsgCode.IsRequired2:
                    return (App.Language == "BM") ? "Sila isikan" : "Please key in";
                case MsgCode.Loading:
                    return (App.Language == "BM") ? "Sila tunggu..." : "Please wait...";
                case MsgCode.LocationDetecting:
                    return (App.Language == "BM") ? "Sedang mendapatkan lokasi anda" : "Getting your location";
                case MsgCode.LocationFail:
                    return (App.Language == "BM") ? "Gagal mendapatkan lokasi anda. Sila aktifkan lokasi anda" : "Fail to get your location. Please use your location";
                case MsgCode.LocationOff:
                    return (App.Language == "BM") ? "Lokasi tidak aktif" : "Location turn off";
                case MsgCode.LoginSuccess:
                    return (App.Language == "BM") ? "Log masuk berjaya" : "Login successful";
                case MsgCode.LoginFail:
                    return (App.Language == "BM") ? "Sila masukkan ID pengguna dan kata laluan yang sah" : "Please keyin the valid login ID and password";
                case MsgCode.Logout:
                    return (App.Language == "BM") ? "Anda pasti ingin log keluar?" : "Are you sure to log out?";
                case MsgCode.MessageNo:
                    return (App.Language == "BM") ? "Tidak" : "No";
                case MsgCode.MessageOk:
                    return (App.Language == "BM") ? "Ok" : "Ok";
                case MsgCode.MessageYes:
                    return (App.Language == "BM") ? "Ya" : "Yes";
                case MsgCode.ModeOffline:
                    return (App.Language == "BM") ? "Mod offline diaktifkan" : "Offline mode activated";
                case MsgCode.ModeOnline:
                    return (App.Language == "BM") ? "Mod online diaktifkan" : "Online mode activated";
                case MsgCode.RecordAddSuccess:
                    return (App.Language == "BM") ? "Rekod berjaya disimpan" : "Record save successfully";
                case MsgCode.RecordAddFail:
                    return (App.Language == "BM") ? "Rekod gagal disimpan" : "Record fail to save";
                case MsgCode.RecordConfirmDelete:
                    return (App.Language == "BM") ? "Anda pasti ingin hapus rekod?" : "Comfirm to delete record?";
                case MsgCode.RecordDeleteSuccess:
                    return (App.Language == "BM") ? "Rekod berjaya dihapuskan" : "Record delete successfully";
                case MsgCode.RecordConfirmDeleteAll:
                    return (App.Language == "BM") ? "Padam semua rekod pada muka surat ini?" : "Remove all record from this page?";
                case MsgCode.RecordDeleteFail:
                    return (App.Language == "BM") ? "Rekod gagal dihapuskan" : "Record fail to delete";
                // RecordConfirmSubmit and RecordConfirmUpdate return declaration text rather than
                // a question.
                case MsgCode.RecordConfirmSubmit:
                    return (App.Language == "BM") ? "Saya akui gambar & maklumat yang diberikan di atas adalah sah & betul dari saya, dan saya faham saya mungkin akan dipanggil sebagai saksi untuk dihadapkan ke makamah." : "I hereby declare that the above information is true and correct of me, and I also understand I maybe called to attend the court as a witness.";
                case MsgCode.RecordConfirmUpdate:
                    return (App.Language == "BM") ? "Saya mengaku butiran pemandu ini adalah benar." : "I hereby declare that the above information is true and correct of me.";
                case MsgCode.RecordFound:
                    return (App.Language == "BM") ? "Rekod dijumpai" : "Record found";
                case MsgCode.RecordNotFound:
                    return (App.Language == "BM") ? "Tiada rekod" : "No record found";
                case MsgCode.RecordUpdateFail:
                    return (App.Language == "BM") ? "Rekod gagal dikemaskini" : "Record fail to update";
                case MsgCode.RecordUpdateSuccess:
                    return (App.Language == "BM") ? "Rekod berjaya dikemaskini" : "Record update successfully";
                case MsgCode.RecordUploadFail:
                    return (App.Language == "BM") ? "Rekod gagal dimuat naik" : "Record fail to submit";
                case MsgCode.RecordUploadSuccess:
                    return (App.Language == "BM") ? "Rekod berjaya dimuat naik" : "Record submit successfully";
                case MsgCode.RecordDownloadFail:
                    return (App.Language == "BM") ? "Rekod gagal dimuat turun" : "Record download to submit";
                case MsgCode.RecordDownloadSuccess:
                    return (App.Language == "BM") ? "Rekod berjaya dimuat turun" : "Record download successfully";
                case MsgCode.ServiceDown:
                    return (App.Language == "BM") ? "Perkhidmatan tergendala pada masa ini, sila cuba semula sebentar lagi" : "Service is temporary not available, please try again later";
                case MsgCode.UnderDevelopment:
                    return (App.Language == "BM") ? "Sedang dibangunkan..." : "Under development...";
                // WelcomeMessage ends with a space so a name can follow directly: under BM,
                // appending a name X gives Selamat datang X.
                case MsgCode.WelcomeMessage:
                    return (App.Language == "BM") ? "Selamat datang " : "Welcome ";
                case MsgCode.NewNotificationReceived:
                    return (App.Language == "BM") ? "Anda ada notifikasi baru." : "You have new notification";
                case MsgCode.LoginProblem:
                    return (App.Language == "BM") ? "Log masuk gagal, sila hubungi juruteknik GARNENIX untuk membantu atau sila cuba log masuk kemudian." : "Login fail, please contact technician GARNENIX to assist or please try later.";
                
                // Any value outside 0 to 41, such as one cast from a larger int, lands here and
                // returns an empty string.
                default:
                    return "";
            }
        }
    }

    public class msgError
    {
        /// <summary>
        /// Only one code exists, with value 0.
        /// </summary>
        public enum MsgCode
        {
            ComplaintImageReq = 0
        }

        public static string Message(MsgCode code)
        {
            // ComplaintImageReq returns Sila ambil gambar under BM and Please snap a picture
            // otherwise; any other number returns an empty string.
            switch (code)
            {
                case MsgCode.ComplaintImageReq:
                    return (App.Language == "BM") ? "Sila ambil gambar" : "Please snap a picture";
                default:
                    return "";
            }
        }
    }
}
