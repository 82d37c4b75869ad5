/*
 * Provides the translated button captions and field labels for the login screen. Button captions
 * are upper-cased after translation, using the current culture.
 */
using System;

namespace MivaRio.ViewModels
{
    public class vmLogin : BaseViewModel
    {
        /// <summary>
        /// `ToUpper` runs on the translated text, so the uppercase form follows the translation.
        /// These properties have public setters and no change notification.
        /// </summary>
        public string buttonText1 { get; set; } = App.Translate("Log Masuk").ToUpper();
        public string buttonText2 { get; set; } = App.Translate("Semak No. Ahli").ToUpper();
        public string buttonText3 { get; set; } = App.Translate("Daftar").ToUpper();

        public string label1 { get; set; } = App.Translate("Nama Ahli");
        public string label2 { get; set; } = App.Translate("Masukkan nama ahli anda");

        public string label3 { get; set; } = App.Translate("Nombor Ahli");
        public string label4 { get; set; } = App.Translate("Masukkan nombor ahli anda");

        public string buttonText4 { get; set; } = App.Translate("Log Masuk").ToUpper();
        public string buttonText5 { get; set; } = App.Translate("Batal").ToUpper();

        public vmLogin()
        {
            // Sets the base view model's title once, at construction.
            Title = App.Translate("Log Masuk");
        }
    }
}
