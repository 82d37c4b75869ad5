/*
 * Code-behind for a page of complaint inbox items, wired to tap and button handlers. Tapping an
 * item fetches its progress entries from the web service and pushes a progress page. The refresh
 * button pulls complaint transactions newer than the latest stored date into the local database,
 * then gives the parent page a new vmInboxAll. Another tap flags a stored transaction as
 * UpdatedRec, which later syncs skip so it is not overwritten. A last tap opens the item's
 * attachment in a modal in-app browser, but only when the device is online.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using static MivaRio.SQLiteDatabase;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaRio.Models;
using MivaRio.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vInboxAduan : ContentPage
    {
        public vInboxAduan()
        {
            InitializeComponent();
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var item = ((TappedEventArgs)e).Parameter;
            // Only mInbox parameters are handled; for any other type the tap does nothing.
            if(item.GetType() == typeof(mInbox))
            {
                var itemReceived = (mInbox)item;
                // The list is never null, so the progress page always gets a list, possibly empty.
                List<mProgress> progress = await BCProgressCall(itemReceived.msgNo);
                vmProgress vmProgress = new vmProgress
                {
                    progress = progress,
                };

                vProgress pragressPage = new vProgress
                {
                    BindingContext = vmProgress
                };

                await Navigation.PushAsync(pragressPage);
            }

        }


        /// <summary>
        /// Sends the reference number to GetProgress and copies each returned progress record into
        /// a new mProgress. A status of null or anything other than "true" returns an empty list
        /// with no alert.
        /// </summary>
        public async Task<List<mProgress>> BCProgressCall(string MyRefNo)
        {
            List<mProgress> tmpLstProgress = new List<mProgress>();
            var GALVONEXResult = new GALVONEXResult();

            string InputObject = JsonConvert.SerializeObject(new GALVONEXParamsRefNo()
            {
                RefNo = MyRefNo
            });

            WebService _webService = new WebService();

            // Any failure leaves the list empty, so the progress page still opens, with no
            // entries; a failed call is reported first.
            try
            {
                GALVONEXResult = await _webService.Result<GALVONEXResult>(WebService.VSPApiService.GetProgress, InputObject);
                if (GALVONEXResult.status != null && GALVONEXResult.status == "true")
                {
                    // The payload in result is read as a JSON array and deserialized a second time
                    // into the service's progress type.
                    IList<GALVONEXDataProgress> listGALVONEXDataProgress = JsonConvert.DeserializeObject<IList<GALVONEXDataProgress>>(GALVONEXResult.result.ToString());
                    
                    foreach (var item in listGALVONEXDataProgress)
                    {
                        mProgress tmpItem = new mProgress();
                        AppGlobals.PropertyMatcher<GALVONEXDataProgress, mProgress>.GenerateMatchedObject(item, tmpItem);
                        tmpLstProgress.Add(tmpItem);
                    }
                }
            }
            catch (Exception)
            {
                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
            }

            return tmpLstProgress;
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            bool synced;
            // The percentages are fixed milestones around the awaited calls, not measured
            // progress.
            using (IProgressDialog dlg = UserDialogs.Instance.Progress(App.Translate("Dalam Proses..."), null, null, true, null))
            {
                dlg.PercentComplete = 30;

                synced = await SyncDataTransactionAduan();

                dlg.PercentComplete = 80;

                // This runs whether or not the sync succeeded, so the list is rebuilt from
                // whatever the local database now holds.
                this.Parent.BindingContext = new vmInboxAll();

                dlg.PercentComplete = 100;
            }

            // This alert tells whether the sync succeeded, after the progress dialog is disposed.
            await DisplayAlert(App.App_Name, synced ? App.Translate("RefreshData.") : AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
        }

        /// <summary>
        /// Returns true only when the status is "true" and every item was saved without an
        /// exception. A null status, any other status or an exception returns false. Items saved
        /// before an exception stay saved.
        /// </summary>
        private async Task<bool> SyncDataTransactionAduan()
        {
            var GALVONEXResult = new GALVONEXResult();

            string InputObject = JsonConvert.SerializeObject(new GALVONEXParamsTransaction()
            {
                MemberID = App.USER_INFO.USER_ID,
                LastUpdate = AppGlobals.DB_TRANSACTION_GET_DATE_MAX((int)transactionParentID.Aduan).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)
            });

            WebService _webService = new WebService();

            try
            {
                GALVONEXResult = await _webService.Result<GALVONEXResult>(WebService.VSPApiService.GetAduan, InputObject);
                if (GALVONEXResult.status == null)
                {
                    return false;
                }
                else
                {
                    if (GALVONEXResult.status == "true")
                    {
                        IList<GALVONEXDataTransaction> listGALVONEXDataTransaction = JsonConvert.DeserializeObject<IList<GALVONEXDataTransaction>>(GALVONEXResult.result.ToString());

                        foreach (var item in listGALVONEXDataTransaction)
                        {

                            // Rows are matched by RefNo; an unknown one becomes a new
                            // DB_TRANSACTION.
                            DB_TRANSACTION ObjTrx = AppGlobals.DB_TRANSACTION_GET(item.RefNo);
                            
                            if(ObjTrx == null)
                            {
                                ObjTrx = new DB_TRANSACTION();
                            }

                            // Rows flagged UpdatedRec by the delete tap are left untouched, so the
                            // local flag survives every later sync.
                            if(ObjTrx.IS_ACTIVE != (int)Util.StatusActive.UpdatedRec)
                            {
                                AppGlobals.PropertyMatcher<GALVONEXDataTransaction, DB_TRANSACTION>.GenerateMatchedObject(item, ObjTrx);
                                // Stamps the device's local time of this save, not a time from the
                                // service.
                                ObjTrx.AUD_ACTION_DATE = DateTime.Now;

                                AppGlobals.DB_TRANSACTION_SAVE(ObjTrx);
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            // An empty list from the service still counts as success.
            return true;
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            var item = ((TappedEventArgs)e).Parameter;
            if (item.GetType() == typeof(mInbox))
            {
                var itemReceived = (mInbox)item;

                // Only items that already have a local transaction can be flagged; for others the
                // tap does nothing.
                DB_TRANSACTION objTrx = AppGlobals.DB_TRANSACTION_GET(itemReceived.msgNo);
                if(objTrx != null)
                {
                    UserDialogs.Instance.Confirm(new ConfirmConfig
                    {
                        Message = App.Translate("Anda bersetuju padam rekod ini?"),
                        OkText = App.Translate("Tidak"),
                        CancelText = App.Translate("Ya"),
                        Title = App.App_Name,
                        OnAction = (confirmed) =>
                        {
                            // The callback gets false for the CancelText button, and only that
                            // case flags the record.
                            if (!confirmed)
                            {
                                // The row is kept and marked rather than deleted; a new vmInboxAll
                                // is then assigned to the parent page.
                                objTrx.IS_ACTIVE = (int)Util.StatusActive.UpdatedRec;
                                AppGlobals.DB_TRANSACTION_SAVE(objTrx);
                                this.Parent.BindingContext = new vmInboxAll();
                            }

                        }
                    });

                }
            }
        }

        private async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            // Checked before any URL is built, so offline taps only show the alert.
            if(Plugin.Connectivity.CrossConnectivity.Current.IsConnected == false)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            var item = ((TappedEventArgs)e).Parameter;
            if (item.GetType() == typeof(mInbox))
            {
                var itemReceived = (mInbox)item;
                // The URL1 setting is joined straight to the path with no separator added, so its
                // value decides whether the result is a valid address; the Uri constructor throws
                // on a malformed one.
                Uri Link = new Uri(AppGlobals.GL_URL_SETTINGS_GET("URL1").URL + "Aduan/ViewAttachment?refno=" + itemReceived.msgNo.ToString());

                InAppBrowser inAppBrowser = new InAppBrowser
                {
                    uri = Link
                };

                await Navigation.PushModalAsync(inAppBrowser);
            }
        }
    }

}
