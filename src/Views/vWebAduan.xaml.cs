using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using MivaRio.ViewModels;
using MivaRio.Models;
using System.Net.Http;
using Newtonsoft.Json;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vWebAduan : ContentPage
    {

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        public vWebAduan()
        {
            InitializeComponent();
            // The task is not awaited. The URL below loads while the permission prompts may still
            // be open, and the granted result is discarded.
            initPer();

            // Each query value is escaped so spaces or '&' cannot split the query. Nulls become
            // empty strings because Uri.EscapeDataString throws on null.
            string sURL = AppGlobals.GL_URL_SETTINGS_GET("URL1").URL + "/InAppBrowser/Aduan.aspx?MID=" + Uri.EscapeDataString(Encryption2020.psDecrypt(App.GLOBAL_INFO.PASSWORD) ?? string.Empty)+ "&MNO=" + Uri.EscapeDataString(App.USER_INFO.USER_NAME ?? string.Empty) + "&LGG="+ Uri.EscapeDataString(App.Language ?? string.Empty);
            wvBrowser.Source = new Uri(sURL);
            

        }

        private async Task<bool> initPer()
        {
            var statusCamera = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Camera>();
            var statusMic = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Microphone>();
            return statusCamera == Xamarin.Essentials.PermissionStatus.Granted && statusMic == Xamarin.Essentials.PermissionStatus.Granted;
        }
    }
}
