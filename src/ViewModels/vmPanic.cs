/*
 * Holds one place's contact details, coordinates and map info, plus translated captions for the
 * panic detail screen. `TITLE` reads and writes the base `Title`. `ADDRESS` turns '|' separators
 * into line breaks when read. All data properties are plain settable values filled in by the
 * caller.
 */
using System;
using MivaRio.Models;

namespace MivaRio.ViewModels
{
    public class vmPanic : BaseViewModel
    {
        public string CONTACT_NO { get; set; }
        public string FAX_NO { get; set; }
        public string EMAIL { get; set; }
        public string LATITUDE { get; set; }
        public string LONGITUDE { get; set; }
        public string GPS { get; set; }

        public MAPINFO MAP { get; set; }

        /// <summary>
        /// A second name for the base `Title`, so setting either one changes both.
        /// </summary>
        public string TITLE { get => Title; set => Title = value; }
        string address ;
        /// <summary>
        /// Stores the raw text and converts it only when read. For example, "A|B" is read back as
        /// "A", a newline, then "B". A null address stays null because of the `?.` operator.
        /// </summary>
        public string ADDRESS { get { return address?.Replace("|", System.Environment.NewLine); } set { address=value; } }
        public string label1 { get; private set; } = App.Translate("Alamat");
        public string label2 { get; private set; } = App.Translate("No. Telefon");
        public string label3 { get; private set; } = App.Translate("No. Faks");
        public string label4 { get; private set; } = App.Translate("Alamat Emel");
        public string button1 { get; private set; } = App.Translate("Kembali");

        public vmPanic()
        {
        }
    }
}
