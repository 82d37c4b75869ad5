/*
 * Supplies the translated title, upper-cased button captions and field labels for the membership
 * check screen. Buttons are upper-cased after translation.
 */
using System;

namespace MivaRio.ViewModels
{
    public class vmSemak : BaseViewModel
    {
        public string buttonText1 { get; private set; } = App.Translate("Semak").ToUpper();
        public string buttonText2 { get; private set; } = App.Translate("Kembali").ToUpper();

        public string label1 { get; private set; } = App.Translate("Nombor Telefon");
        public string label2 { get; private set; } = App.Translate("Alamat Emel");
        public string label3 { get; private set; } = App.Translate("Masukkan nombor telefon anda");
        public string label4 { get; private set; } = App.Translate("Masukkan alamat emel anda");

        public vmSemak()
        {
            Title = App.Translate("Semakan Keahlian");
        }
    }
}
