/*
 * A tabbed page that loads its tabs from XAML and, each time it appears, gives three of those tabs
 * their icon images.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MivaRio.ViewModels;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vInboxAll : TabbedPage
    {
        public vInboxAll ()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();


            // Each string becomes an ImageSource through the implicit string-to-file conversion,
            // so it names an image file in the platform's resources.
            pvInboxAduan.IconImageSource = "form2";
            pvInboxBalikKampung.IconImageSource = "calendar28";
            pvInboxPanic.IconImageSource = "SOS28";
        }
    }
}
