/*
 * Supplies translated labels and an attachment collection for the form screen whose title is set
 * to "Balik Kampung". Some labels share the same source text, so they always show identical
 * wording. The labels are fixed when the object is created; changing the app language afterwards
 * does not update an existing instance.
 */
using System.Collections.ObjectModel;

namespace MivaRio.ViewModels
{
    public class vmItem : BaseViewModel
    {
        /// <summary>
        /// Each label is translated once during construction and has a private setter, so it cannot
        /// be changed from outside.
        /// </summary>
        public string label1 { get; private set; } = App.Translate("Negeri Rumah Tinggal Berada");

        public string label2 { get; private set; } = App.Translate("Negeri Rumah Tinggal Berada");

        public string label3 { get; private set; } = App.Translate("Tarikh Pergi");

        public string label4 { get; private set; } = App.Translate("Tarikh Pulang");

        public string label5 { get; private set; } = App.Translate("Alamat Rumah Tinggal Berada");

        public string label6 { get; private set; } = App.Translate("Alamat Rumah Tinggal Berada");

        public string label7 { get; private set; } = App.Translate("Daerah");

        public string label8 { get; private set; } = App.Translate("Daerah");

        public string label9 { get; private set; } = App.Translate("Hantar");

        public string label15 { get; private set; } = App.Translate("Lampiran Gambar Rumah Tinggal Berada");
        
        public string label31 { get; private set; } = App.Translate("Dapatkan Koordinat Lokasi Sekarang");
        public string label32 { get; private set; } = App.Translate("Latitud");
        public string label33 { get; private set; } = App.Translate("Latitud");
        public string label34 { get; private set; } = App.Translate("Longitud");
        public string label35 { get; private set; } = App.Translate("Longitud");

        public vmItem()
        {
            // `Title` comes from `BaseViewModel` and is set after the property initialisers have
            // run.
            Title = App.Translate("Balik Kampung");
        }

        /// <summary>
        /// An `ObservableCollection` so that adding or removing media raises collection-change
        /// events for any bound list view.
        /// </summary>
        public ObservableCollection<Media> Attachments { get; set; } = new ObservableCollection<Media>();
    }
}
