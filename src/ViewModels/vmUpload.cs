/*
 * Supplies the upload screen's title and six captions, each passed through App.Translate once when
 * the object is created.
 */
namespace MivaRio.ViewModels
{
    public class vmUpload : BaseViewModel
    {
        public string label1 { get; private set; } = App.Translate("Maksimum 5 gambar dan 1 video sahaja");
        public string label2 { get; private set; } = App.Translate("Pilih Media");
        public string label3 { get; private set; } = App.Translate("Nama Fail");
        public string label4 { get; private set; } = App.Translate("Hantar");
        /// <summary>
        /// Upper-cased after translation, so it may differ only in case from label4, which
        /// translates the same text.
        /// </summary>
        public string buttonText1 { get; private set; } = App.Translate("Hantar").ToUpper();
        public string buttonText2 { get; private set; } = App.Translate("Kembali").ToUpper();
        
        public vmUpload()
        {
            Title = App.Translate("Muat Naik Gambar & Video");
        }
    }
}
