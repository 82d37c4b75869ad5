namespace MivaRio.Models
{
    /// <summary>A file uploaded for a case, as listed on the attachment page.</summary>
    public class mAttachment
    {
        public string label1 { get; private set; } = App.Translate("Lihat");
        public string label2 { get; private set; } = App.Translate("Nama Fail");

        public string FileName { get; set; }
    }
}
