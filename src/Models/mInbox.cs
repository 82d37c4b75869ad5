/*
 * Represents one inbox message for display binding. Raw fields are tagged with MatchParent keys,
 * and read-only properties build display text from them: formatted dates, message and reply text
 * with tags removed, a category name looked up from CATEGORYID, and attachment presence as a
 * string. The label properties are filled through App.Translate when the object is created.
 */
using System;
using System.ComponentModel;

using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

using Acr.UserDialogs;
using static MivaRio.AppGlobals;
using System.Text.RegularExpressions;

namespace MivaRio.Models
{
    public class mInbox : INotifyPropertyChanged
    {
        /// <summary>
        /// Each label is computed once, when the object is constructed, and the private setter is
        /// not called anywhere else in this class.
        /// </summary>
        public string label1 { get; private set; } = App.Translate("Tarikh Masa");
        public string label2 { get; private set; } = App.Translate("No. Rujukan");
        public string label3 { get; private set; } = App.Translate("Mesej");
        public string label4 { get; private set; } = App.Translate("Maklum Balas");
        public string label5 { get; private set; } = App.Translate("Status");
        public string label6 { get; private set; } = App.Translate("Papar");
        public string label7 { get; private set; } = App.Translate("Padam");
        public string label8 { get; private set; } = App.Translate("Lampiran");
        public string label9 { get; private set; } = App.Translate("Tarikh Masa Status");

        public mInbox()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [MatchParent("ID")]
        public int msgId { get; set; }

        [MatchParent("REFNO")]
        public string msgNo { get; set; }

        /// <summary>
        /// If CATEGORYID matches none of the cases in msgCategory, the result ends in "()" because
        /// msgCategory returns an empty string; for example, "A1" becomes "A1 ()".
        /// </summary>
        public string msgNoWithType { get { return this.msgNo + " (" + this.msgCategory + ")"; } }

        [MatchParent("REGISTERDATE")]
        public DateTime msgDateTime { get; set; }

        /// <summary>
        /// "hh" is a 12-hour clock and "tt" is the current culture's AM/PM designator, so 14:05
        /// shows as "02:05" followed by that designator.
        /// </summary>
        public string msgDateTimeC { get { return this.msgDateTime.ToString("dd/MM/yyyy hh:mm tt"); } }

        public string msgSender { get; set; }
        [MatchParent("SMSTEXT")]
        public string msgSubject { get; set; }

        public string msgMessage { 
            get { 
                if (string.IsNullOrEmpty(this.msgSubject)) return string.Empty; 
                // The non-greedy pattern removes each tag up to the nearest ">", so "<b>Hi</b>"
                // becomes "Hi". Because "." does not match a newline, a tag that spans two lines
                // is left in place.
                return Regex.Replace(this.msgSubject, "<.*?>", string.Empty); 
            } 
        }

        [MatchParent("REPLY")]
        public string msgContent { get; set; }

        public string msgReply { 
            get { 
                if (string.IsNullOrEmpty(this.msgContent)) return string.Empty; 
                return Regex.Replace(this.msgContent, "<.*?>", string.Empty); 
            } 
        }
        
        public string msgCategory
        {
            get
            {
                String strCategory = "";

                // Any CATEGORYID not covered by the three transactionParentID cases gives an empty
                // string.
                switch (this.CATEGORYID)
                {
                    case (int)transactionParentID.BalikKampung:
                        strCategory = "Balik Kampung";
                        break;

                    case (int)transactionParentID.Panic:
                        strCategory = "Butang Panik";
                        break;

                    case (int)transactionParentID.Aduan:
                        strCategory = "Aduan";
                        break;
                }

                return strCategory;
            }
        }

        [MatchParent("PROGRESS")]
        public string msgStatus { get; set; }

        /// <summary>
        /// Removes every case-sensitive "Aduan" but keeps the spaces around it, so "Aduan Selesai"
        /// becomes " Selesai". A null status gives an empty string.
        /// </summary>
        public string msgStatus2 { get { return this.msgStatus?.Replace("Aduan", "") ?? string.Empty; } }

        [MatchParent("CATEGORYID")]
        public int CATEGORYID { get; set; }

        [MatchParent("FILENAMELIST")]
        public string FILENAMELIST { get; set; }

        [MatchParent("FILENAMETYPE")]
        public string FILENAMETYPE { get; set; }

        [MatchParent("STATUSDATE")]
        public DateTime statusDateTime { get; set; }

        public string statusDateTimeC {
            get {
                // If STATUSDATE was never set, the value is DateTime.MinValue and renders as
                // "01/01/0001 12:00 AM" in a culture whose designator is "AM".
                return this.statusDateTime.ToString("dd/MM/yyyy hh:mm tt"); 
            } 
        }
        /// <summary>
        /// Returns the text "True" or "False" instead of a bool. A FILENAMELIST made only of
        /// whitespace still counts as non-empty and gives "True".
        /// </summary>
        public string IsVisibleForAttachmentList
        {
            get
            {
                if (!String.IsNullOrEmpty(FILENAMELIST)) return "True";
                return "False";
            }
        }

    }
}
