using System;
using Xamarin.Forms;
using MivaRio.Models;

namespace MivaRio.ViewModels
{
    public class vmDaftar : BaseViewModel
    {
        /// <summary>
        /// Each text is translated once, at construction, and never refreshed afterwards. Several
        /// pairs share the same source text, so changing one entry does not change its twin.
        /// </summary>
        public String label1 { get; private set; } = App.Translate("Daftar Keahlian Baru");
        public String label2 { get; private set; } = App.Translate("Nama");
        public String label3 { get; private set; } = App.Translate("Nama Anda");
        public String label4 { get; private set; } = App.Translate("No. Kad Identiti / No. Pasport");
        public String label5 { get; private set; } = App.Translate("No. Kad Identiti / No. Pasport Anda");
        public String label6 { get; private set; } = App.Translate("Alamat Kediaman");
        public String label7 { get; private set; } = App.Translate("Alamat Kediaman Anda");
        public String label8 { get; private set; } = App.Translate("ID Log Masuk");
        public String label9 { get; private set; } = App.Translate("ID Log Masuk Anda");
        public String label10 { get; private set; } = App.Translate("Alamat Emel");
        public String label11 { get; private set; } = App.Translate("Alamat Emel Anda");
        public String label12 { get; private set; } = App.Translate("Nombor Telefon");
        public String label13 { get; private set; } = App.Translate("Nombor Telefon Anda");
        /// <summary>
        /// There is no label14, and the numbering jumps from label24 to label31. Bindings must use
        /// these exact names, since no renumbering maps onto them.
        /// </summary>
        public String label15 { get; private set; } = App.Translate("Negeri");
        public String label16 { get; private set; } = App.Translate("Negeri");
        public String label17 { get; private set; } = App.Translate("Dapatkan Kod Keselamatan VSP GARNENIX");
        public String label18 { get; private set; } = App.Translate("Kod Keselamatan VSP GARNENIX");
        public String label19 { get; private set; } = App.Translate("Kod Keselamatan VSP GARNENIX");
        public String label20 { get; private set; } = App.Translate("Daftar");
        public String label21 { get; private set; } = App.Translate("Kembali");
        public String label22 { get; private set; } = App.Translate("Daerah");
        public String label23 { get; private set; } = App.Translate("Daerah");
        public String label24 { get; private set; } = App.Translate("Saya mengaku bahawa semua maklumat yang diberikan di atas adalah benar");
        public String label31 { get; private set; } = App.Translate("Dapatkan Koordinat Lokasi Sekarang");
        public String label32 { get; private set; } = App.Translate("Latitud");
        public String label33 { get; private set; } = App.Translate("Latitud");
        public String label34 { get; private set; } = App.Translate("Longitud");
        public String label35 { get; private set; } = App.Translate("Longitud");


        public vmDaftar()
        {
            // Uses the same source text as label1.
            Title = App.Translate("Daftar Keahlian Baru");
        }
    }
}
