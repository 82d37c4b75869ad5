/*
 * Supplies the translated title, field captions and button captions for the member profile screen.
 * Several pairs of labels use the same source text and so always show identical wording, for
 * example `label15`/`label16`, `label22`/`label23`, `label32`/`label33` and `label34`/`label35`.
 * All labels are translated once, when the object is created, and have private setters.
 */
using MivaRio.ViewModels;

namespace MivaRio.ViewModels
{
    public class vmProfile : BaseViewModel
    {

        /// <summary>
        /// `label1` and `Title` come from the same text, so the heading and the page title match.
        /// </summary>
        public string label1 { get; private set; } = App.Translate("Profil Ahli");
        public string label2 { get; private set; } = App.Translate("Nama");

        public string label3 { get; private set; } = App.Translate("Nama Anda");

        public string label4 { get; private set; } = App.Translate("No. Kad Identiti / No. Pasport");

        public string label5 { get; private set; } = App.Translate("No. Kad Identiti / No. Pasport Anda");

        public string label6 { get; private set; } = App.Translate("Alamat Kediaman Utama");

        public string label7 { get; private set; } = App.Translate("Alamat Kediaman Anda");

        public string label8 { get; private set; } = App.Translate("ID Log Masuk");

        public string label9 { get; private set; } = App.Translate("Nombor Ahli");

        public string label10 { get; private set; } = App.Translate("Alamat Emel");

        public string label11 { get; private set; } = App.Translate("Alamat Emel Anda");

        public string label12 { get; private set; } = App.Translate("Nombor Telefon");

        public string label13 { get; private set; } = App.Translate("Nombor Telefon Anda");

        public string label15 { get; private set; } = App.Translate("Negeri");
        public string label16 { get; private set; } = App.Translate("Negeri");
        /// <summary>
        /// The security-code labels use the odd name "VSP GARNENIX" exactly as written.
        /// </summary>
        public string label17 { get; private set; } = App.Translate("Dapatkan Kod Keselamatan VSP GARNENIX");

        public string label18 { get; private set; } = App.Translate("Kod Keselamatan VSP GARNENIX");

        public string label19 { get; private set; } = App.Translate("Kod Keselamatan VSP GARNENIX");

        public string label20 { get; private set; } = App.Translate("Simpan");
        public string label21 { get; private set; } = App.Translate("Kembali");

        public string label22 { get; private set; } = App.Translate("Daerah");
        public string label23 { get; private set; } = App.Translate("Daerah");
        public string label24 { get; private set; } = App.Translate("Koordinat");

        public string label31 { get; private set; } = App.Translate("Dapatkan Koordinat Lokasi Sekarang");
        public string label32 { get; private set; } = App.Translate("Latitud");
        public string label33 { get; private set; } = App.Translate("Latitud");
        public string label34 { get; private set; } = App.Translate("Longitud");
        public string label35 { get; private set; } = App.Translate("Longitud");

        /// <summary>
        /// Sets the page title; the labels are already filled in by their initialisers before this
        /// runs.
        /// </summary>
        public vmProfile()
        {
            Title = App.Translate("Profil Ahli");

        }
    }
}
