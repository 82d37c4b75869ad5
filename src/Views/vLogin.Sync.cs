/*
 * Pulls reference and transaction data from the web service into local stores, seeds offline
 * defaults from an embedded JSON file, and switches the login page's language. Each SyncData
 * method follows one pattern: it serializes a request and awaits WebService.Result for a named
 * endpoint. When status is exactly "true", it deserializes the result list and upserts each item
 * by its key through PropertyMatcher and the matching AppGlobals save call. The announcement,
 * advertisement, translation and transaction syncs send the newest locally stored date so the
 * server can limit what it returns, and the transaction syncs also send the signed-in user's ID. A
 * sync returns false on a null status, and also after showing the service-down alert for a caught
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Globalization;

namespace MivaRio.Views
{
    public partial class vLogin : ContentPage
    {
        /// <summary>
        /// Downloads the state list and upserts it into GL_STATE, keyed by IpkId. It returns true
        /// whenever no exception occurs and status is not null, including a reply whose status is
        /// something other than "true", which writes nothing.
        /// </summary>
        private async Task<Boolean> SyncDataState()
        {
            GALVONEXResult JSON_RESULT = new GALVONEXResult();

            // The request carries a freshly constructed JSONDataClasses rather than a LastUpdate
            // value, unlike the incremental syncs further down.
            var JSON_PARAM = JsonConvert.SerializeObject(new JSONDataClasses());

            WebService CLIENT = new WebService();

            try
            {
                JSON_RESULT = await CLIENT.Result<GALVONEXResult>(WebService.VSPApiService.GetState, JSON_PARAM);

                // A missing status counts as failure, but no alert is shown; only the catch block
                // shows one.
                if (JSON_RESULT.status == null) return false;

                // This is ordinary case-sensitive string equality, so a reply of "True" or "1"
                // skips the write and the method still returns true.
                if (JSON_RESULT.status == "true")
                {
                    // result is turned back into JSON text and parsed as a list. A null result
                    // throws here and lands in the catch, and an empty array simply skips the
                    // loop.
                    var JSON_DATA = JsonConvert.DeserializeObject<IList<GALVONEXDataState>>(JSON_RESULT.result.ToString());

                    foreach (var item in JSON_DATA)
                    {
                        GlobalDatabase.GL_STATE GL = AppGlobals.GL_STATE_GET(item.IpkId);

                        // When no local row exists for this key, a blank one is filled and saved
                        // as new; otherwise the existing row is overwritten in place.
                        if (GL == null)
                        {
                            GL = new GlobalDatabase.GL_STATE();
                        }

                        // Copies the server item's values onto GL, which is the same instance
                        // handed to the save call below.
                        AppGlobals.PropertyMatcher<GALVONEXDataState, GlobalDatabase.GL_STATE>.GenerateMatchedObject(item, GL);

                        AppGlobals.GL_STATE_SAVE(GL);
                    }
                }
            }
            catch (Exception er)
            {
                // Items saved before the failing one stay saved, because nothing is rolled back.
                await DisplayAlert(AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same flow as SyncDataState for GL_STATE_DISTRICT, also without a LastUpdate
        /// value and without touching AUD_ACTION_DATE.
        /// </summary>
        private async Task<Boolean> SyncDataStateDistrict()
        {
            GALVONEXResult JSON_RESULT = new GALVONEXResult();

            var JSON_PARAM = JsonConvert.SerializeObject(new JSONDataClasses());

            WebService CLIENT = new WebService();

            try
            {
                JSON_RESULT = await CLIENT.Result<GALVONEXResult>(WebService.VSPApiService.GetStateDistrict, JSON_PARAM);

                if (JSON_RESULT.status == null) return false;

                if (JSON_RESULT.status == "true")
                {
                    var JSON_DATA = JsonConvert.DeserializeObject<IList<GALVONEXDataStateDistrict>>(JSON_RESULT.result.ToString());

                    foreach (var item in JSON_DATA)
                    {
                        // District rows use a two-part key, so the same IpdID under a different
                        // IpkID is a separate row.
                        GlobalDatabase.GL_STATE_DISTRICT GL = AppGlobals.GL_STATE_DISTRICT_GET(item.IpkID, item.IpdID);

                        if (GL == null)
                        {
                            GL = new GlobalDatabase.GL_STATE_DISTRICT();
                        }

                        AppGlobals.PropertyMatcher<GALVONEXDataStateDistrict, GlobalDatabase.GL_STATE_DISTRICT>.GenerateMatchedObject(item, GL);

                        AppGlobals.GL_STATE_DISTRICT_SAVE(GL);
                    }
                }
            }
            catch (Exception er)
            {
                await DisplayAlert(AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Runs an incremental sync of GL_ANNOUNCEMENT keyed by ID, and every row it writes gets
        /// the device's current time in AUD_ACTION_DATE.
        /// </summary>
        private async Task<Boolean> SyncDataAnnouncement()
        {
            GALVONEXResult JSON_RESULT = new GALVONEXResult();

            // Only the day of the newest stored date is sent, and the time of day is dropped.
            // InvariantCulture makes the '/' in the pattern a literal slash whatever the device
            // culture, giving four-digit year, two-digit month and two-digit day. This runs before
            // the try, so an exception from the date lookup reaches the caller without the alert.
            var JSON_PARAM = JsonConvert.SerializeObject(new GALVONEXParamsLastUpdate { LastUpdate = AppGlobals.GL_ANNOUNCEMENT_GET_DATE_MAX().ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) });

            WebService CLIENT = new WebService();

            try
            {
                JSON_RESULT = await CLIENT.Result<GALVONEXResult>(WebService.VSPApiService.GetAnnouncement, JSON_PARAM);

                if (JSON_RESULT.status == null) return false;

                if (JSON_RESULT.status == "true")
                {
                    var JSON_DATA = JsonConvert.DeserializeObject<IList<GALVONEXDataAnnouncement>>(JSON_RESULT.result.ToString());

                    foreach (var item in JSON_DATA)
                    {
                        GlobalDatabase.GL_ANNOUNCEMENT GL = AppGlobals.GL_ANNOUNCEMENT_GET(item.ID);

                        if (GL == null)
                        {
                            GL = new GlobalDatabase.GL_ANNOUNCEMENT();
                        }

                        AppGlobals.PropertyMatcher<GALVONEXDataAnnouncement, GlobalDatabase.GL_ANNOUNCEMENT>.GenerateMatchedObject(item, GL);

                        // This is set after the property copy, so the local time replaces whatever
                        // the copy left in this field.
                        GL.AUD_ACTION_DATE = DateTime.Now;

                        AppGlobals.GL_ANNOUNCEMENT_SAVE(GL);
                    }
                }
            }
            catch (Exception er)
            {
                await DisplayAlert(AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Applies the same incremental pattern as SyncDataAnnouncement to GL_ADVERTISEMENT, using
        /// its own date lookup and endpoint.
        /// </summary>
        private async Task<Boolean> SyncDataAdvertisement()
        {
            GALVONEXResult JSON_RESULT = new GALVONEXResult();

            var JSON_PARAM = JsonConvert.SerializeObject(new GALVONEXParamsLastUpdate { LastUpdate = AppGlobals.GL_ADVERTISEMENT_GET_DATE_MAX().ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) });

            WebService CLIENT = new WebService();

            try
            {
                JSON_RESULT = await CLIENT.Result<GALVONEXResult>(WebService.VSPApiService.GetAdvertisement, JSON_PARAM);

                if (JSON_RESULT.status == null) return false;

                if (JSON_RESULT.status == "true")
                {
                    var JSON_DATA = JsonConvert.DeserializeObject<IList<GALVONEXDataAdvertisement>>(JSON_RESULT.result.ToString());

                    foreach (var item in JSON_DATA)
                    {
                        GlobalDatabase.GL_ADVERTISEMENT GL = AppGlobals.GL_ADVERTISEMENT_GET(item.ID);

                        if (GL == null)
                        {
                            GL = new GlobalDatabase.GL_ADVERTISEMENT();
                        }

                        AppGlobals.PropertyMatcher<GALVONEXDataAdvertisement, GlobalDatabase.GL_ADVERTISEMENT>.GenerateMatchedObject(item, GL);

                        GL.AUD_ACTION_DATE = DateTime.Now;

                        AppGlobals.GL_ADVERTISEMENT_SAVE(GL);
                    }
                }
            }
            catch (Exception er)
            {
                await DisplayAlert(AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Applies the same incremental pattern to GL_LANGUAGE_TRANSLATE, keyed by the item's ID
        /// and stamped with the local time.
        /// </summary>
        private async Task<Boolean> SyncDataLanguageTranslate()
        {
            GALVONEXResult JSON_RESULT = new GALVONEXResult();

            var JSON_PARAM = JsonConvert.SerializeObject(new GALVONEXParamsLastUpdate { LastUpdate = AppGlobals.GL_LANGUAGE_TRANSLATE_GET_DATE_MAX().ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) });

            WebService CLIENT = new WebService();

            try
            {
                JSON_RESULT = await CLIENT.Result<GALVONEXResult>(WebService.VSPApiService.GetLanguageTranslate, JSON_PARAM);

                if (JSON_RESULT.status == null) return false;

                if (JSON_RESULT.status == "true")
                {
                    var JSON_DATA = JsonConvert.DeserializeObject<IList<GALVONEXDataLangaugeTranslate>>(JSON_RESULT.result.ToString());

                    foreach (var item in JSON_DATA)
                    {
                        GlobalDatabase.GL_LANGUAGE_TRANSLATE GL = AppGlobals.GL_LANGUAGE_TRANSLATE_GET(item.ID);

                        if (GL == null)
                        {
                            GL = new GlobalDatabase.GL_LANGUAGE_TRANSLATE();
                        }

                        AppGlobals.PropertyMatcher<GALVONEXDataLangaugeTranslate, GlobalDatabase.GL_LANGUAGE_TRANSLATE>.GenerateMatchedObject(item, GL);

                        GL.AUD_ACTION_DATE = DateTime.Now;

                        AppGlobals.GL_LANGUAGE_TRANSLATE_SAVE(GL);
                    }
                }
            }
            catch (Exception er)
            {
                await DisplayAlert(AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Runs an incremental sync of the signed-in user's Aduan transactions into DB_TRANSACTION,
        /// keyed by RefNo. The BalikKampung and Panic syncs below differ only in the parent ID used
        /// for the date lookup and in the endpoint, and all three write to the same table.
        /// </summary>
        private async Task<Boolean> SyncDataTransactionAduan()
        {
            GALVONEXResult JSON_RESULT = new GALVONEXResult();

            // The newest date is taken only among transactions under the Aduan parent ID, so each
            // transaction kind advances on its own. App.USER_INFO is read before the try, so it
            // must already be set or the exception reaches the caller without the alert.
            var JSON_PARAM = JsonConvert.SerializeObject(new GALVONEXParamsTransaction { MemberID = App.USER_INFO.USER_ID, LastUpdate = AppGlobals.DB_TRANSACTION_GET_DATE_MAX((int)transactionParentID.Aduan).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) });

            WebService CLIENT = new WebService();

            try
            {
                JSON_RESULT = await CLIENT.Result<GALVONEXResult>(WebService.VSPApiService.GetAduan, JSON_PARAM);

                if (JSON_RESULT.status == null) return false;

                if (JSON_RESULT.status == "true")
                {
                    var JSON_DATA = JsonConvert.DeserializeObject<IList<GALVONEXDataTransaction>>(JSON_RESULT.result.ToString());

                    foreach (var item in JSON_DATA)
                    {
                        SQLiteDatabase.DB_TRANSACTION DB = AppGlobals.DB_TRANSACTION_GET(item.RefNo);

                        if (DB == null)
                        {
                            DB = new SQLiteDatabase.DB_TRANSACTION();
                        }

                        // Rows whose IS_ACTIVE holds UpdatedRec are left untouched, so the server
                        // copy does not replace them. A brand-new row passes this check only if
                        // its initial IS_ACTIVE differs from UpdatedRec.
                        if (DB.IS_ACTIVE != (int)Util.StatusActive.UpdatedRec)
                        {
                            AppGlobals.PropertyMatcher<GALVONEXDataTransaction, SQLiteDatabase.DB_TRANSACTION>.GenerateMatchedObject(item, DB);

                            DB.AUD_ACTION_DATE = DateTime.Now;

                            AppGlobals.DB_TRANSACTION_SAVE(DB);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                await DisplayAlert(AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Works like SyncDataTransactionAduan, including the UpdatedRec skip, but with the
        /// BalikKampung parent ID and endpoint.
        /// </summary>
        private async Task<Boolean> SyncDataTransactionBalikKampung()
        {
            GALVONEXResult JSON_RESULT = new GALVONEXResult();

            var JSON_PARAM = JsonConvert.SerializeObject(new GALVONEXParamsTransaction { MemberID = App.USER_INFO.USER_ID, LastUpdate = AppGlobals.DB_TRANSACTION_GET_DATE_MAX((int)transactionParentID.BalikKampung).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) });

            WebService CLIENT = new WebService();

            try
            {
                JSON_RESULT = await CLIENT.Result<GALVONEXResult>(WebService.VSPApiService.GetBalikKampung, JSON_PARAM);

                if (JSON_RESULT.status == null) return false;

                if (JSON_RESULT.status == "true")
                {
                    var JSON_DATA = JsonConvert.DeserializeObject<IList<GALVONEXDataTransaction>>(JSON_RESULT.result.ToString());

                    foreach (var item in JSON_DATA)
                    {
                        SQLiteDatabase.DB_TRANSACTION DB = AppGlobals.DB_TRANSACTION_GET(item.RefNo);

                        if (DB == null)
                        {
                            DB = new SQLiteDatabase.DB_TRANSACTION();
                        }

                        if (DB.IS_ACTIVE != (int)Util.StatusActive.UpdatedRec)
                        {
                            AppGlobals.PropertyMatcher<GALVONEXDataTransaction, SQLiteDatabase.DB_TRANSACTION>.GenerateMatchedObject(item, DB);

                            DB.AUD_ACTION_DATE = DateTime.Now;

                            AppGlobals.DB_TRANSACTION_SAVE(DB);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                await DisplayAlert(AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Works like SyncDataTransactionAduan, including the UpdatedRec skip, but with the Panic
        /// parent ID and endpoint.
        /// </summary>
        private async Task<Boolean> SyncDataTransactionPanic()
        {
            GALVONEXResult JSON_RESULT = new GALVONEXResult();

            var JSON_PARAM = JsonConvert.SerializeObject(new GALVONEXParamsTransaction { MemberID = App.USER_INFO.USER_ID, LastUpdate = AppGlobals.DB_TRANSACTION_GET_DATE_MAX((int)transactionParentID.Panic).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) });

            WebService CLIENT = new WebService();

            try
            {
                JSON_RESULT = await CLIENT.Result<GALVONEXResult>(WebService.VSPApiService.GetPanic, JSON_PARAM);

                if (JSON_RESULT.status == null) return false;

                if (JSON_RESULT.status == "true")
                {
                    var JSON_DATA = JsonConvert.DeserializeObject<IList<GALVONEXDataTransaction>>(JSON_RESULT.result.ToString());

                    foreach (var item in JSON_DATA)
                    {
                        SQLiteDatabase.DB_TRANSACTION DB = AppGlobals.DB_TRANSACTION_GET(item.RefNo);

                        if (DB == null)
                        {
                            DB = new SQLiteDatabase.DB_TRANSACTION();
                        }

                        if (DB.IS_ACTIVE != (int)Util.StatusActive.UpdatedRec)
                        {
                            AppGlobals.PropertyMatcher<GALVONEXDataTransaction, SQLiteDatabase.DB_TRANSACTION>.GenerateMatchedObject(item, DB);

                            DB.AUD_ACTION_DATE = DateTime.Now;

                            AppGlobals.DB_TRANSACTION_SAVE(DB);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                await DisplayAlert(AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Seeds the police offices (contingents with their district headquarters and stations) and
        /// the about-us records from the data file shipped with the app; fields the file leaves out are
        /// stored empty. Returns false when a record could not be saved.
        /// </summary>
        private bool SetDefaultData()
        {
            DefaultData data;
            // The resource name must match the embedded file exactly. If no such resource exists,
            // the stream is null and the StreamReader constructor throws; with no catch here, the
            // exception reaches the caller.
            using (var reader = new System.IO.StreamReader(typeof(vLogin).Assembly.GetManifestResourceStream("MivaRio.Data.DefaultData.json")))
            {
                data = JsonConvert.DeserializeObject<DefaultData>(reader.ReadToEnd());
            }

            // &= on bool does not short-circuit, so later records are still saved after a failed
            // one. The result ends up false if any save returned anything other than 1.
            bool saved = true;
            // Contingents are saved first, then districts, stations and about-us records. Each of
            // the four lists must be present in the JSON, because a missing one stays null and its
            // foreach throws.
            foreach (var record in data.GL_CONTINGENT) saved &= AppGlobals.GL_CONTINGENT_SAVE(Filled(record)) == 1;
            foreach (var record in data.GL_DISTRICT) saved &= AppGlobals.GL_DISTRICT_SAVE(Filled(record)) == 1;
            foreach (var record in data.GL_STATION) saved &= AppGlobals.GL_STATION_SAVE(Filled(record)) == 1;
            foreach (var record in data.GL_ABOUTUS) saved &= AppGlobals.GL_ABOUTUS_SAVE(Filled(record)) == 1;
            return saved;
        }

        /// <summary>
        /// Describes the shape of the embedded JSON: each property name is the key of a top-level
        /// array whose objects map onto the matching GlobalDatabase type.
        /// </summary>
        private class DefaultData
        {
            public List<GlobalDatabase.GL_CONTINGENT> GL_CONTINGENT { get; set; }
            public List<GlobalDatabase.GL_DISTRICT> GL_DISTRICT { get; set; }
            public List<GlobalDatabase.GL_STATION> GL_STATION { get; set; }
            public List<GlobalDatabase.GL_ABOUTUS> GL_ABOUTUS { get; set; }
        }

        /// <summary>
        /// Replaces null string properties of record with empty strings in place and returns the
        /// same instance, so the call can be passed straight to a save method. For example, a
        /// station whose JSON omits two text fields gets "" in both before saving, while non-string
        /// properties are left as deserialized.
        /// </summary>
        private static T Filled<T>(T record)
        {
            foreach (var property in typeof(T).GetProperties())
            {
                // The property type must be exactly string, and GetProperties lists only the
                // public properties of T.
                if (property.PropertyType == typeof(string) && property.GetValue(record) == null) property.SetValue(record, "");
            }
            return record;
        }

        /// <summary>
        /// Each of the four tap handlers sets one language code and then builds a new vmLogin.
        /// Assigning it as BindingContext makes every binding on the page re-read from the new
        /// instance.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            App.Language = "BM";

            MivaRio.ViewModels.vmLogin vm = new MivaRio.ViewModels.vmLogin();

            BindingContext = vm;
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            App.Language = "EN";

            MivaRio.ViewModels.vmLogin vm = new MivaRio.ViewModels.vmLogin();

            BindingContext = vm;
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            App.Language = "CH";

            MivaRio.ViewModels.vmLogin vm = new MivaRio.ViewModels.vmLogin();

            BindingContext = vm;
        }

        private void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            App.Language = "TM";

            MivaRio.ViewModels.vmLogin vm = new MivaRio.ViewModels.vmLogin();

            BindingContext = vm;
        }
    }
}
