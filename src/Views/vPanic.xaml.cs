/*
 * Shows one location as a pin on a map, with a button to close the page and a button that opens
 * driving directions to the location in an in-app browser. The caller passes a vmPanic to SetMap
 * to place the pin. The directions link reads its coordinates from the lblLat and lblLng label
 * texts, not from the parsed pin position.
 */
using System;
using Plugin.Connectivity;
using MivaRio.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace MivaRio.Views
{
    public partial class vPanic : ContentPage
    {
        public void SetMap(vmPanic info)
        {
            double latitude = 0;
            double longitude = 0;
            // A failed parse leaves the value at 0, so bad or missing coordinates put the pin at
            // 0,0 rather than throwing. The stored coordinates use a dot, whatever the device's
            // language.
            double.TryParse(info.LATITUDE, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out latitude);
            double.TryParse(info.LONGITUDE, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out longitude);
            Xamarin.Forms.Maps.Position position = new Xamarin.Forms.Maps.Position(latitude, longitude);
            // The span is 0.01 degrees each way, roughly a kilometre of latitude, so the map opens
            // close in on the pin.
            Xamarin.Forms.Maps.MapSpan span = new Xamarin.Forms.Maps.MapSpan(position, 0.01, 0.01);
            Xamarin.Forms.Maps.Pin pin = new Xamarin.Forms.Maps.Pin()
            {
                Label = info.Title,
                Address = info.ADDRESS,
                Type = Xamarin.Forms.Maps.PinType.Place,
                Position = position
            };
            // Stops the marker's info window from appearing when the pin is tapped.
            pin.MarkerClicked += (s, args) =>
            {
                args.HideInfoWindow = true;
            };
            map.Pins.Add(pin);
            map.MoveToRegion(span);

        }

        public vPanic()
        {
            InitializeComponent();
            btnBack.Text = App.Translate("Kembali");
            VisualStateManager.GoToState(btnBack, "Return");
        }

        private async void btnBack_Clicked(object sender, EventArgs e)
        {
            // Closes this page, which works when it was pushed as a modal.
            await Navigation.PopModalAsync();
        }

        private async void btnNavigate_Clicked(object sender, EventArgs e)
        {

            // Without a connection the user gets an alert and no page is opened.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            // "%2C" is an encoded comma, so labels "3.1" and "101.6" give "3.1%2C101.6". The label
            // text goes into the link unescaped.
            var postcode = lblLat.Text + "%2C" + lblLng.Text;
            Uri uri = new Uri("https://www.waze.com/live-map/directions?q=&navigate=yes&to=ll." + postcode);

            await Navigation.PushModalAsync(new InAppBrowser { uri = uri });
        }
    }
}
