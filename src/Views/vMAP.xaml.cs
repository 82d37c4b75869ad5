using System;
using System.Collections.Generic;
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
        Pin tapped;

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
            // replaces it with the pin at the real values.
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
            MyMap.Pins.Clear();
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
            // Only the previous tap's pin is replaced, so the user's pin and search pins stay.
            if (tapped != null) MyMap.Pins.Remove(tapped);
            tapped = new Pin {
                Label = App.Translate("Lokasi Kejadian"),
                Type = PinType.Place,
                Position = e.Position,
            };
            MyMap.Pins.Add(tapped);

            // Coordinates are stored before the geocoder is awaited, so the tapped spot counts
            // even when no address is found.
            latitud = e.Position.Latitude;
            longitud = e.Position.Longitude;
            var geoCoder = new Geocoder();
            var position1 = new Position(latitud, longitud);
            // FirstOrDefault gives null when there are no matches, and a failed lookup gives none
            // either; both leave the address label empty.
            string possibleAddress = null;
            try {
                possibleAddress = (await geoCoder.GetAddressesForPositionAsync(position1)).FirstOrDefault();
            } catch (Exception ex) {
            }
            lbladdress.Text = possibleAddress;

            // The tapped spot counts once the lookup has finished, whether or not it found an
            // address.
            IsPlot = true;
        }

        async void btnSearch_Clicked(object sender, EventArgs e) {

            if (string.IsNullOrEmpty(txtLocation.Text)) {
                await DisplayAlert(App.App_Name, App.Translate("Lokasi kejadian adalah wajib isi"), App.Translate("Ok"));
                return;
            }

            //gets geocode for address and displays it into page
            var Geocoder = new Geocoder();
            IEnumerable<Position> possiblePositions = new Position[0];
            try {
                possiblePositions = await Geocoder.GetPositionsForAddressAsync(txtLocation.Text);
            } catch (Exception ex) {
            }
            // Position is a struct, so with no matches, or a failed lookup, this would be (0, 0);
            // the user is told instead, and the pin and view stay.
            if (!possiblePositions.Any()) {
                await DisplayAlert(App.App_Name, App.Translate("Lokasi tidak dijumpai."), App.Translate("Ok"));
                return;
            }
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
