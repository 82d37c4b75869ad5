/*
 * Code-behind for a page listing panic inbox items, with four user actions. Tapping an item
 * fetches its progress entries from the web service and pushes a progress page. The button pulls
 * new panic transactions from the server into the local database. Another tap marks a local record
 * as UpdatedRec after confirmation, and a third opens the item's attachment in an in-app browser.
 * After a sync or removal, the parent's BindingContext is replaced with a new vmInboxAll, so this
 * page must have a parent when those handlers run.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MivaRio.Models;
using MivaRio.ViewModels;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using System;
using static MivaRio.SQLiteDatabase;
using SQLite;
using System.Globalization;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vInboxPanic : ContentPage
    {
        public vInboxPanic()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameter's type is compared exactly, so only an mInbox parameter leads to
        /// navigation; any other parameter does nothing.
        /// </summary>
        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            var param_obj = ((Xamarin.Forms.TappedEventArgs)e).Parameter;

            if (param_obj.GetType() == typeof(mInbox))
            {
                mInbox objInbox = (mInbox)param_obj;
                var lstProgress = await BCProgressCall(objInbox.msgNo);

                var vmProgress = new vmProgress
                {
                    progress = lstProgress
                };
                var vProgress = new vProgress
                {
                    BindingContext = vmProgress
                };

                await this.Navigation.PushAsync(vProgress);
            }
        }

        /// <summary>
        /// Wraps the reference number in a JSON parameter object and calls GetProgress. The
        /// returned result is deserialized as a list, and each entry is turned into an mProgress.
        /// </summary>
        public async Task<List<mProgress>> BCProgressCall(string MyRefNo)
        {
            List<mProgress> lstItems = new List<mProgress>();
            GALVONEXResult oResult = new GALVONEXResult();
            var m = new GALVONEXParamsRefNo
            {
                RefNo = MyRefNo
            };

            string objParams = JsonConvert.SerializeObject(m);

            WebService service = new WebService();

            try
            {
                oResult = await service.Result<GALVONEXResult>(WebService.VSPApiService.GetProgress, objParams);

                if (oResult.status != null)
                {
                    if (oResult.status == "true")
                    {
                        // Status is compared with the string "true". Any other value, or any
                        // exception, yields an empty list and an empty progress page; an
                        // exception is reported first.
                        foreach (GALVONEXDataProgress c in JsonConvert.DeserializeObject<IList<GALVONEXDataProgress>>(oResult.result.ToString()))
                        {
                            mProgress x = new mProgress();
                            // A new mProgress is made for each row and filled by matching
                            // properties from the service object, so the list never shares
                            // instances.
                            AppGlobals.PropertyMatcher<GALVONEXDataProgress, mProgress>.GenerateMatchedObject(c, x);
                            lstItems.Add(x);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
            }

            return lstItems;
        }

        /// <summary>
        /// The dialog is disposed by the using block before the alert is shown. The percentages 30,
        /// 80 and 100 only mark the steps.
        /// </summary>
        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            bool synced;
            using (var dlg = UserDialogs.Instance.Progress(App.Translate("Dalam Proses...")))
            {
                dlg.PercentComplete = 30;
                synced = await SyncDataTransactionPanic();
                dlg.PercentComplete = 80;

                // The list is rebuilt even when the sync failed, so it always shows what is
                // currently in the local database.
                this.Parent.BindingContext = new vmInboxAll();

                dlg.PercentComplete = 100;
            }
            await DisplayAlert(App.App_Name, synced ? App.Translate("RefreshData.") : AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
        }

        /// <summary>
        /// Sends the member ID and the latest stored panic transaction date, formatted
        /// year/month/day with the invariant culture so the slash separator is kept. A null
        /// response, a null status or an exception returns false. Any other status returns true,
        /// but only the status "true" saves rows.
        /// </summary>
        async Task<bool> SyncDataTransactionPanic()
        {
            GALVONEXResult oResult = new GALVONEXResult();
            var m = new GALVONEXParamsTransaction
            {
                MemberID = App.USER_INFO.USER_ID,
                LastUpdate = AppGlobals.DB_TRANSACTION_GET_DATE_MAX((int)transactionParentID.Panic).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
            };

            string objParams = JsonConvert.SerializeObject(m);

            WebService service = new WebService();

            try
            {
                oResult = await service.Result<GALVONEXResult>(WebService.VSPApiService.GetPanic, objParams);
                if (oResult == null)
                {
                    return false;
                }
                else if (oResult.status == null)
                {
                    return false;
                }
                else if (oResult.status != null)
                {
                    if (oResult.status == "true")
                    {
                        foreach (GALVONEXDataTransaction c in JsonConvert.DeserializeObject<IList<GALVONEXDataTransaction>>(oResult.result.ToString()))
                        {
                            // Upsert keyed by RefNo: an existing local row is reused, otherwise a
                            // new one is created.
                            var objTrx = AppGlobals.DB_TRANSACTION_GET(c.RefNo);
                            if (objTrx == null)
                            {
                                objTrx = new DB_TRANSACTION();
                            }

                            // Rows already marked UpdatedRec, which is the mark the removal
                            // handler sets, are not overwritten by server data.
                            if (objTrx.IS_ACTIVE != (int)Util.StatusActive.UpdatedRec)
                            {
                                AppGlobals.PropertyMatcher<GALVONEXDataTransaction, DB_TRANSACTION>.GenerateMatchedObject(c, objTrx);
                                // The audit date is stamped with local device time on every save
                                // done by the sync.
                                objTrx.AUD_ACTION_DATE = DateTime.Now;

                                AppGlobals.DB_TRANSACTION_SAVE(objTrx);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up the local transaction by the item's msgNo. If no row is found, no dialog
        /// appears.
        /// </summary>
        void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
        {
            var param_obj = ((Xamarin.Forms.TappedEventArgs)e).Parameter;

            if (param_obj.GetType() == typeof(mInbox))
            {
                mInbox objInbox = (mInbox)param_obj;
                DB_TRANSACTION objTrx = AppGlobals.DB_TRANSACTION_GET(objInbox.msgNo);
                if (objTrx != null)
                {
                    // The OK button is labelled "Tidak" and the cancel button "Ya", so the
                    // callback receives false when "Ya" is chosen.
                    UserDialogs.Instance.Confirm(new ConfirmConfig { Message = App.Translate("Anda bersetuju padam rekod ini?"), OkText = App.Translate("Tidak"), CancelText = App.Translate("Ya"), Title = App.App_Name, OnAction =
                    (confirmed) =>
                    {
                        if (!confirmed)
                        {
                            // The record is kept in the database but flagged UpdatedRec. The
                            // parent list is then rebuilt from a new vmInboxAll.
                            objTrx.IS_ACTIVE = (int)Util.StatusActive.UpdatedRec;
                            AppGlobals.DB_TRANSACTION_SAVE(objTrx);
                            this.Parent.BindingContext = new vmInboxAll();
                        }
                    }
                    });
                }
            }
        }

        async void TapGestureRecognizer_Tapped_2(System.Object sender, System.EventArgs e)
        {
            // Connectivity is checked before the parameter is read, so an offline tap only shows
            // the message.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }


            var param_obj = ((Xamarin.Forms.TappedEventArgs)e).Parameter;

            if (param_obj.GetType() == typeof(mInbox))
            {
                mInbox objInbox = (mInbox)param_obj;

                // The URL1 setting's URL is joined directly to the relative path, so it must end
                // with its own separator.
                var cacheBustingUri = new Uri(AppGlobals.GL_URL_SETTINGS_GET("URL1").URL + "Aduan/ViewAttachment?refno=" + objInbox.msgNo.ToString());
                var Srvsvc = new InAppBrowser()
                {
                    uri = cacheBustingUri
                };

                // The browser page is pushed modally, on top of the navigation stack.
                await Navigation.PushModalAsync(Srvsvc);
            }
        }
    }
}
