using Xamarin.Forms;

namespace MivaRio.ViewModels
{
    public class vmInboxAll : BaseViewModel
    {
        public BCInboxAduan bcInboxAduan { get; set; }
        public BCInboxBalikKampung bcInboxBalikKampung { get; set; }
        public BCInboxPanic bcInboxPanic { get; set; }

        /// <summary>
        /// Each of the three objects is created once, here. Their setters are public and raise no
        /// notification, so replacing one later is not seen by bindings.
        /// </summary>
        public vmInboxAll()
        {
            Title = App.Translate("Inbox");
            bcInboxAduan = new BCInboxAduan();
            bcInboxBalikKampung = new BCInboxBalikKampung();
            bcInboxPanic = new BCInboxPanic();
        }
      
    }
}
