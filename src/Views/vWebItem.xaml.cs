using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MivaRio.ViewModels;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vWebItem : ContentPage
    {

        protected override void OnAppearing()
        {
            base.OnAppearing();

        }

        public vWebItem()
        {
            InitializeComponent();

            // Builds the same query as the Aduan page against BalikKampung.aspx. No camera or
            // microphone permission is requested before loading.
            string sURL = AppGlobals.GL_URL_SETTINGS_GET("URL1").URL + "/InAppBrowser/BalikKampung.aspx?MID=" + Uri.EscapeDataString(Encryption2020.psDecrypt(App.GLOBAL_INFO.PASSWORD) ?? string.Empty)+"&MNO="+Uri.EscapeDataString(App.USER_INFO.USER_NAME ?? string.Empty)+"&LGG="+Uri.EscapeDataString(App.Language ?? string.Empty);
            wvBrowser.Source = new Uri(sURL);

        }
    }
}
