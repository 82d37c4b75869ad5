/*
 * A Xamarin.Forms inbox page whose tap handlers and button each read the tapped mInbox's msgNo or
 * sync data through the web service and the local SQLite store. Tapping an item fetches its
 * progress records and pushes a progress page bound to them. The button pulls BalikKampung
 * transactions changed since the newest local date, upserts them locally, then gives the parent a
 * fresh vmInboxAll. Another tap marks a stored transaction as UpdatedRec after confirmation, and
 * these marked rows are then skipped by later syncs. A last tap opens the item's attachment in a
 * modal in-app browser.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Collections.Generic;
using MivaRio.Models;
using Newtonsoft.Json;
using Acr.UserDialogs;
using static MivaRio.SQLiteDatabase;
using Rg.Plugins.Popup.Services;
using Plugin.Connectivity;
using MivaRio.ViewModels;
using System.Globalization;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vInboxBalikKampung : ContentPage
    {
        public vInboxBalikKampung()
        {
          
            InitializeComponent();

           
        }
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var msgNo = ((TappedEventArgs)e).Parameter;

            // Only an mInbox parameter is handled; any other tapped parameter type makes the
            // handler do nothing.
            if (msgNo.GetType() == typeof(mInbox))
            {

                mInbox objInbox = (mInbox)msgNo;

                //**SYNC DETAIL PROGRESS
                List<mProgress> objProgress = await BCProgressCall(objInbox.msgNo);


                // The progress page gets its data only through this view model, so the list must
                // be set before the page is bound and pushed.
                vmProgress vmProgress = new vmProgress();
                vmProgress.progress = objProgress;

                vProgress pageProgress = new vProgress();
                pageProgress.BindingContext = vmProgress;
                await Navigation.PushAsync(pageProgress);
            }
        }

        /// <summary>
        /// Returns an empty list when the service status is missing or not "true". On any exception
        /// it shows the service-down alert and returns whatever was added before the failure, which
        /// may be a partial list.
        /// </summary>
        public async System.Threading.Tasks.Task<List<mProgress>> BCProgressCall(string MyRefNo)
        {
            List<mProgress> objProgressList = new List<mProgress>();
            GALVONEXResult objResult = new GALVONEXResult();
            var postData = new GALVONEXParamsRefNo
            {
                RefNo = MyRefNo
            };
            string JsonString = JsonConvert.SerializeObject(postData);

            WebService objWebService = new WebService();
            try
            {
                objResult = await objWebService.Result<GALVONEXResult>(WebService.VSPApiService.GetProgress, JsonString);
                if (objResult.status != null && objResult.status == "true")
                {
                    // The result payload is turned back into text and parsed again as a list of
                    // GALVONEXDataProgress.
                    var jsonList = JsonConvert.DeserializeObject<IList<GALVONEXDataProgress>>(objResult.result.ToString());
                    foreach (GALVONEXDataProgress objData in jsonList)
                    {
                        mProgress objProgress = new mProgress();
                        // Each server record is mapped onto a new mProgress; the list keeps the
                        // server's order.
                        AppGlobals.PropertyMatcher<GALVONEXDataProgress, mProgress>.GenerateMatchedObject(objData, objProgress);
                        objProgressList.Add(objProgress);
                    }
                }
            }
            catch (Exception WSException)
            {
                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
            }

            return objProgressList;
        }
      
        private async void Button_Clicked(object sender, EventArgs e)
        {
            bool check3;
            using (IProgressDialog dlg = UserDialogs.Instance.Progress(App.Translate("Dalam Proses...")))
            {
                dlg.PercentComplete = 30;
                // The progress percentages are fixed steps, not measured progress; the sync itself
                // runs between 30 and 80.
                check3 = await SyncDataTransactionBalikKampung();
                dlg.PercentComplete = 80;
                // The parent's binding context is replaced with a newly built vmInboxAll, so its
                // bindings read from a fresh view model after the sync.
                Parent.BindingContext = new MivaRio.ViewModels.vmInboxAll();
                dlg.PercentComplete = 100;
            }
            // This runs after the using block, so the progress dialog is closed before the alert
            // appears; it tells whether the sync succeeded.
            await DisplayAlert(App.App_Name, check3 ? App.Translate("RefreshData.") : AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
        }
        /// <summary>
        /// Returns false only when the status is null or an exception is thrown. A non-null status
        /// other than "true" still returns true with nothing saved, so the caller then shows the
        /// refresh message.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> SyncDataTransactionBalikKampung()
        {
            GALVONEXResult objResult = new GALVONEXResult();
            var postData = new GALVONEXParamsTransaction
            {
                MemberID = App.USER_INFO.USER_ID,
                LastUpdate = AppGlobals.DB_TRANSACTION_GET_DATE_MAX((int)transactionParentID.BalikKampung).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)
            };
            string JsonString = JsonConvert.SerializeObject(postData);

            WebService objWebService = new WebService();
            try
            {

                objResult = await objWebService.Result<GALVONEXResult>(WebService.VSPApiService.GetBalikKampung, JsonString);
                if (objResult.status == null)
                {
                    return false;
                }
                if (objResult.status == "true")
                {
                      var jsonList = JsonConvert.DeserializeObject<IList<GALVONEXDataTransaction>>(objResult.result.ToString());
                    foreach (GALVONEXDataTransaction objData in jsonList)
                    {
                        // Upsert keyed by RefNo: an existing local row is updated in place,
                        // otherwise a new DB_TRANSACTION is created.
                        DB_TRANSACTION objTrx = AppGlobals.DB_TRANSACTION_GET(objData.RefNo);
                        if (objTrx == null)
                        {
                            objTrx = new DB_TRANSACTION();
                        }
                        // Rows whose IS_ACTIVE is UpdatedRec, which is what the remove handler
                        // sets, are left untouched, so a sync does not overwrite a locally marked
                        // record.
                        if (objTrx.IS_ACTIVE != (int)Util.StatusActive.UpdatedRec)
                        {
                            AppGlobals.PropertyMatcher<GALVONEXDataTransaction, DB_TRANSACTION>.GenerateMatchedObject(objData, objTrx);
                            // Stamped with local device time, not a server time.
                            objTrx.AUD_ACTION_DATE = DateTime.Now;
                            AppGlobals.DB_TRANSACTION_SAVE(objTrx);
                        }
                    }

                }
            }
            catch(Exception WSException)
            {
                return false;
            }
            return true;
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            DB_TRANSACTION objTrx;
            var msgNo = ((TappedEventArgs)e).Parameter;

            if (msgNo.GetType() == typeof(mInbox))
            {

                mInbox objInbox = (mInbox)msgNo;

                // Nothing happens if the tapped item has no local transaction with that RefNo.
                objTrx = AppGlobals.DB_TRANSACTION_GET(objInbox.msgNo);
                if (objTrx != null)
                {

                    // DELETE / REMOVE
                    UserDialogs.Instance.Confirm(new ConfirmConfig()
                    {
                        Message = App.Translate("Anda bersetuju padam rekod ini?"),
                        OkText = App.Translate("Tidak"),
                        CancelText = App.Translate("Ya"),
                        Title = App.App_Name,
                        OnAction = confirmed =>
                        {
                            // OnAction gets false when the cancel button is pressed, and that
                            // button carries the CancelText label; only that branch marks the
                            // record.
                            if (confirmed == false)
                            {
                                // The row is not removed from the database; it is saved with the
                                // UpdatedRec status and the parent gets a new vmInboxAll.
                                objTrx.IS_ACTIVE = (int)Util.StatusActive.UpdatedRec;
                                AppGlobals.DB_TRANSACTION_SAVE(objTrx);
                                Parent.BindingContext = new MivaRio.ViewModels.vmInboxAll();
                            }
                        }
                    });
                }

            }
        }

        private async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            // Checked before reading the parameter, so without a connection no URL is built and
            // nothing is pushed.
            if (!(CrossConnectivity.Current.IsConnected))
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            var msgNo = ((TappedEventArgs)e).Parameter;

            if (msgNo.GetType() == typeof(mInbox))
            {

                mInbox objInbox = (mInbox)msgNo;

                Uri objUri;
                // The address is the URL1 setting followed by the attachment path, with msgNo
                // appended unencoded as the refno query value.
                objUri = new Uri(AppGlobals.GL_URL_SETTINGS_GET("URL1").URL + "Aduan/ViewAttachment?refno=" + objInbox.msgNo.ToString());

                InAppBrowser viewAttachment = new InAppBrowser
                {
                    uri = objUri
                };
                await Navigation.PushModalAsync(viewAttachment);

            }

        }
    }
}
