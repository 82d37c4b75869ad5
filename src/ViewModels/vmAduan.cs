using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using MivaRio.Models;

namespace MivaRio.ViewModels
{
    public class vmAduan : BaseViewModel
    {
        /// <summary>
        /// Every label is translated once, when the view model is built. The setters are private
        /// and raise no change notification, so a later change of App.Language does not reach an
        /// open page.
        /// </summary>
        public String label1 { get; private set; } = App.Translate("Negeri Tempat Kejadian");
        public String label2 { get; private set; } = App.Translate("Negeri Tempat Kejadian");
        public String label3 { get; private set; } = App.Translate("Aduan");
        public String label4 { get; private set; } = App.Translate("Aduan Anda");
        public String label5 { get; private set; } = App.Translate("Dapatkan Koordinat Lokasi Sekarang");
        public String label6 { get; private set; } = App.Translate("Latitud");
        public String label7 { get; private set; } = App.Translate("Latitud");
        public String label8 { get; private set; } = App.Translate("Longitud");
        public String label9 { get; private set; } = App.Translate("Longitud");
        public String label10 { get; private set; } = App.Translate("Alamat Penuh");
        public String label11 { get; private set; } = App.Translate("Alamat Penuh");
        public String label12 { get; private set; } = App.Translate("Daerah");
        public String label13 { get; private set; } = App.Translate("Daerah");
        public String label14 { get; private set; } = App.Translate("Hantar");
        public String label15 { get; private set; } = App.Translate("Lampiran Gambar Kejadian");
        public String label16 { get; private set; } = App.Translate("Dapatkan Koordinat Lokasi Kejadian");
        public String label17 { get; private set; } = App.Translate("No. Lot/Blok");
        public String label18 { get; private set; } = App.Translate("Tingkat");
        public String label19 { get; private set; } = App.Translate("No. Lot/Blok");
        public String label20 { get; private set; } = App.Translate("Tingkat");



        ObservableCollection<Media> _Attachments;
        
        public vmAduan()
        {
            Title = App.Translate("Aduan");
        }

        public ObservableCollection<Media> Attachments
        {
            // Never returns null. The first read creates an empty collection without raising a
            // change notification.
            get { return _Attachments ?? (_Attachments = new ObservableCollection<Media>()); }
            // Raises a notification only when a different collection is assigned. Assigning null
            // makes the next read create a fresh empty collection, and that collection is not
            // announced.
            set { if (_Attachments != value) { _Attachments = value; OnPropertyChanged("Attachments"); } }
        }

    }
}
