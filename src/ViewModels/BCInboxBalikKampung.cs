/*
 * Keeps the "Balik Kampung" category inbox list and can sync that category's transactions from the
 * web service. The constructor maps stored `DB_TRANSACTION` rows of this category into `mInbox`
 * items. `SyncDataTransactionBalikKampung` sends the member ID and the latest stored date to the
 * server. It then merges the returned records into the local table by `RefNo`, leaving rows
 * flagged `UpdatedRec` unchanged.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using static MivaRio.SQLiteDatabase;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaRio.Models;
using System.Globalization;

namespace MivaRio.ViewModels
{
    public class BCInboxBalikKampung
    {

            public string Title { get; private set; } = App.Translate("Balik Kampung");
        public List<mInbox> inbox { get; private set; }
        public BCInboxBalikKampung()
        {
            

            IList<DB_TRANSACTION> _objectmodel2;

            // Reads only locally stored rows for this category; the list is empty until a sync has
            // saved some.
            _objectmodel2 = AppGlobals.DB_TRANSACTION_GET_AL_BY_CATEGORY((int)transactionParentID.BalikKampung);

            List<mInbox> objectlist = new List<mInbox>();

            foreach (DB_TRANSACTION obj in _objectmodel2)
            {
                mInbox _mobject = new mInbox();
                // Fills each display item from the row by matching property names; unmatched
                // properties keep default values.
                AppGlobals.PropertyMatcher<DB_TRANSACTION, mInbox>.GenerateMatchedObject(obj, _mobject);
                objectlist.Add(_mobject);
            }

            inbox = objectlist;

            }

            private async Task<bool> SyncDataTransactionBalikKampung()
            {
                GALVONEXResult _GALVONEXResult = new GALVONEXResult();
                // Builds the JSON request from the user ID and the newest stored transaction date
                // for this category. The date is formatted with the invariant culture so the
                // separator is always '/'. Because this happens outside the try block, exceptions
                // here reach the caller.
                string model = JsonConvert.SerializeObject(new GALVONEXParamsTransaction
                {
                    MemberID = App.USER_INFO.USER_ID,
                    LastUpdate = AppGlobals.DB_TRANSACTION_GET_DATE_MAX((int)transactionParentID.BalikKampung).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
                });
                WebService WS = new WebService();
                try
                {
                   
                    _GALVONEXResult =  await WS.Result<GALVONEXResult>(WebService.VSPApiService.GetBalikKampung, model);
                // No status means no usable reply, so the method reports failure. A status that is
                // neither null nor "true" falls through and returns true without saving anything.
                if (_GALVONEXResult.status == null)
                {
                    return false;
                }

                if (_GALVONEXResult.status == "true")
                {



                    var jsonRrtrieveDATA = _GALVONEXResult.result.ToString();
                    IList<GALVONEXDataTransaction> _GALVONEXParams;
                    _GALVONEXParams = JsonConvert.DeserializeObject <IList<GALVONEXDataTransaction>>(jsonRrtrieveDATA);

                    //Save data to database
                    foreach (var obj in _GALVONEXParams)
                    {
                        DB_TRANSACTION _DB_TRANSACTION;

                        // An existing row with the same reference number is reused, so syncing the
                        // same record twice updates one row.
                        _DB_TRANSACTION = AppGlobals.DB_TRANSACTION_GET(obj.RefNo);

                        if (_DB_TRANSACTION == null)
                        {
                            _DB_TRANSACTION = new DB_TRANSACTION();
                        }
                        //1 active,0 - delete
                        if (_DB_TRANSACTION.IS_ACTIVE != (int)Util.StatusActive.UpdatedRec)
                        {
                            AppGlobals.PropertyMatcher<GALVONEXDataTransaction, DB_TRANSACTION>.GenerateMatchedObject(obj
                                            , _DB_TRANSACTION);
                            // Records the local time of this save on the row.
                            _DB_TRANSACTION.AUD_ACTION_DATE = DateTime.Now;
                            AppGlobals.DB_TRANSACTION_SAVE(_DB_TRANSACTION);
                        }
                    }

                }
                }
                catch (Exception)
                {
                   
                    // Any failure returns false. Rows already saved in earlier loop passes are not
                    // rolled back.
                    return false;
                }
                return true;
            }

        }
}
