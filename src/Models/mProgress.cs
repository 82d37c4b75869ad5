/*
 * Represents one progress entry for a reference number, with translated labels. It formats the
 * action time and removes tags from the action text for display. When App.Language is "BM", the
 * AM/PM designators are rewritten.
 */
using System;

using static MivaRio.AppGlobals;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace MivaRio.Models
{
    public class mProgress : INotifyPropertyChanged
    {
        public string label1 { get; private set; } = App.Translate("Tarikh Tindakan");
        public string label2 { get; private set; } = App.Translate("No. Rujukan");
        public string label3 { get; private set; } = App.Translate("Tindakan");
        public string label4 { get; private set; } = App.Translate("Status");
        public string labelClose { get; private set; } = App.Translate("Tutup");

        public mProgress()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [MatchParent("RefNo")]
        public string RefNo { get; set; }

        [MatchParent("FirstAction")]
        public DateTime FirstAction { get; set; }

        public string FirstActionC
        {
            get
            {
                if (App.Language == "BM")
                {
                    // The replacements only take effect if the culture writes its designators as
                    // "AM" and "PM"; in that case "02:05 PM" becomes "02:05 PTG".
                    return this.FirstAction.ToString("dd/MM/yyyy hh:mm tt").Replace("AM", "PG").Replace("PM", "PTG");
                }
                else
                {
                    return this.FirstAction.ToString("dd/MM/yyyy hh:mm tt");
                }
            }
        }

        [MatchParent("Tindakan")]
        public string Tindakan { get; set; }

        /// <summary>
        /// Null is replaced with an empty string before the call because Regex.Replace throws on
        /// null input. Each tag is removed up to the nearest "&gt;".
        /// </summary>
        public string TindakanC { get { return Regex.Replace(this.Tindakan ?? string.Empty, "<.*?>", string.Empty); } }

        [MatchParent("Progress")]
        public string Progress { get; set; }
    }
}
