using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace MivaRio.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vMAP : ContentPage {
        public double latitud { get; set; }
        public double longitud { get; set; }
        public string tempat { get; set; }

        public bool IsPlot { get; set; }

        protected async override void OnAppearing() {
            if (DeviceInfo.Platform == DevicePlatform.iOS) {
                await DisplayAlert(App.App_Name, App.Translate("Sila masukkan alamat pada medan Lokasi Kejadian dan plotkan Lokasi Kejadian pada peta Maps"), App.Translate("Ok"));
            } else {
                await DisplayAlert(App.App_Name, App.Translate("Sila masukkan alamat pada medan Lokasi Kejadian dan plotkan Lokasi Kejadian pada peta Google Maps"), App.Translate("Ok"));
            }

            // The alert is awaited first, so base.OnAppearing runs only after it is dismissed.
            base.OnAppearing();
        }
        public vMAP() {
            InitializeComponent();

            double lat = 0, lon = 0;

            lat = latitud;
            lon = longitud;

            // Object initializer values are assigned only after the constructor returns, so
            // latitud and longitud still hold 0 here and this pin sits at (0, 0). SetCoordinates
            // places the pin at the real values.
            var position = new Position(lat, lon);
            // Spans are in degrees. 0.01 of latitude is about 1.1 km.
            var mapSpan = new MapSpan(position, 0.01, 0.01);
            var pin = new Pin {
                Label = App.Translate("Lokasi Anda"),
                Type = PinType.Place,
                Position = position
            };
            pin.MarkerClicked += (s, args) => {
                args.HideInfoWindow = true; // prevent the info window from displaying
                var label = ((Pin)s).Label;
            };

            MyMap.Pins.Add(pin);
            MyMap.MoveToRegion(mapSpan);
            MyMap.MapMoved += UpdateCoordinates;

            lbltitle.Text = App.Translate("Lokasi Kejadian");
            btnBack.Text = App.Translate("Pilih");
            btnSearch.Text = App.Translate("Cari Lokasi Kejadian");

            if (!string.IsNullOrEmpty(tempat)) {
                txtLocation.Text = tempat;
            }
        }

        ~vMAP() {
            MyMap.MapMoved -= UpdateCoordinates;
        }

        public void SetCoordinates() {
            var position = new Position(latitud, longitud);
            var mapSpan = new MapSpan(position, 0.01, 0.01);
            txtLocation.Text = tempat;
            var pin = new Pin {
                Label = App.Translate("Lokasi Anda"),
                Type = PinType.Place,
                Position = position
            };
            pin.MarkerClicked += (s, args) => {
                args.HideInfoWindow = true; // prevent the info window from displaying
                var label = ((Pin)s).Label;
            };

            MyMap.Pins.Add(pin);
            MyMap.MoveToRegion(mapSpan);
        }
        void UpdateCoordinates(object sender, MapEventArgs e) {
        }
        async void btnBack_Clicked(object sender, EventArgs e) {
            // Coordinates reach App only after a map tap, so the report form never receives a
            // search result.
            if (!IsPlot) {
                await DisplayAlert(App.App_Name, App.Translate("Sila plot lokasi kejadian pada peta"), App.Translate("Ok"));
                return;
            }
            App.LatitudeMap = latitud;
            App.LongitudeMap = longitud;
            await Navigation.PopAsync();
        }
        async private void MyMap_MapClicked(object sender, MapClickedEventArgs e) {
            // Removes only the pin at index 1, the first one added after the constructor's pin, so
            // pins from searches or earlier taps can still build up.
            if (MyMap.Pins.Count > 1) MyMap.Pins.Remove(MyMap.Pins[1]);
            var pin = new Pin {
                Label = App.Translate("Lokasi Kejadian"),
                Type = PinType.Place,
                Position = e.Position,
            };
            MyMap.Pins.Add(pin);

            // Coordinates are stored before the geocoder is awaited, so the tapped spot counts
            // even when no address is found.
            latitud = e.Position.Latitude;
            longitud = e.Position.Longitude;
            var geoCoder = new Geocoder();
            var position1 = new Position(latitud, longitud);
            // FirstOrDefault gives null when there are no matches, which leaves the address label
            // empty.
            var possibleAddress = (await geoCoder.GetAddressesForPositionAsync(position1)).FirstOrDefault();
            lbladdress.Text = possibleAddress;

            // This is set only after the lookup finishes, so a lookup that throws leaves IsPlot
            // unchanged.
            IsPlot = true;
        }

        async void btnSearch_Clicked(object sender, EventArgs e) {

            if (string.IsNullOrEmpty(txtLocation.Text)) {
                await DisplayAlert(App.App_Name, App.Translate("Lokasi kejadian adalah wajib isi"), App.Translate("Ok"));
                return;
            }

            //gets geocode for address and displays it into page
            var Geocoder = new Geocoder();
            var possiblePositions = await Geocoder.GetPositionsForAddressAsync(txtLocation.Text);
            // Position is a struct, so with no matches this is (0, 0) and the pin and view move
            // there.
            var position = possiblePositions.FirstOrDefault();

            System.Diagnostics.Debug.WriteLine("Position {0}, {1}", position.Latitude, position.Longitude);
            var mapSpan = new MapSpan(position, 0.01, 0.01);
            var pin = new Pin {
                Label = txtLocation.Text,
                Type = PinType.Place,
                Position = position
            };
            pin.MarkerClicked += (s, args) => {
                args.HideInfoWindow = true; // prevent the info window from displaying
                var label = ((Pin)s).Label;
            };


            MyMap.Pins.Add(pin);
            MyMap.MoveToRegion(mapSpan);

            // A search result does not count as a plotted spot. The user must still tap the map
            // before confirming.
            IsPlot = false;
            await DisplayAlert(App.App_Name, App.Translate("Sila plot lokasi kejadian pada peta"), App.Translate("Ok"));
        }
    }
}
