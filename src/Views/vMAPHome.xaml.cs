using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vMAPHome : ContentPage
    {
        public double latitud { get; set; }
        public double longitud { get; set; }
        public string tempat { get; set; }
        public bool IsPlot { get; set; }
        Pin tapped;

        protected async override void OnAppearing()
        {
            // The prompt names the native map app on each platform.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila masukkan alamat pada medan Lokasi dan plotkan Lokasi pada peta Maps"), App.Translate("Ok"));
            }
            else
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila masukkan alamat pada medan Lokasi dan plotkan Lokasi pada peta Google Maps"), App.Translate("Ok"));
            }
            base.OnAppearing();
        }

        public vMAPHome()
        {
            InitializeComponent();

            // Property initializers have not run yet when the constructor executes. Unless a
            // subclass sets them first, latitud/longitud are 0 here, so this pin lands at 0,0
            // until SetCoordinates replaces it, and tempat is null.
            double latitude = 0, longitude = 0;

            latitude = latitud;
            longitude = longitud;

            // location on map
            Position position = new Position(latitude, longitude);
            // 0.01 degrees of latitude is about 1.1 km, a street-level view.
            MapSpan mapSpan = new MapSpan(position, 0.01, 0.01);

            Pin pin = new Pin
            {
                Label = App.Translate("Lokasi Anda"),
                Type = PinType.SearchResult,
                Position = position,
            };
            //create a click method
            pin.MarkerClicked += (s, args) =>
            {
                args.HideInfoWindow = true; //hide our information window
                var selectedPin = ((Pin)s).Label;
            };
            //add the pin AFTER the click method or it WILL NOT work
            MyMap.Pins.Add(pin);
            MyMap.MoveToRegion(mapSpan);

            MyMap.MapMoved += UpdateCoordinates;
            lbltitle.Text = App.Translate("Lokasi");
            btnBack.Text = App.Translate("Pilih");
            btnSearch.Text = App.Translate("Cari Lokasi");
            if (!string.IsNullOrEmpty(tempat))
            {
                txtLocation.Text = tempat;
            }
        }

        ~vMAPHome()
        {
            MyMap.MapMoved -= UpdateCoordinates;
        }

        /// <summary>
        /// Call this after setting latitud, longitud and tempat to show a preset location. The
        /// constructor runs too early to see those values.
        /// </summary>
        public void SetCoordinates()
        {
            MyMap.Pins.Clear();
            Position position = new Position(latitud, longitud);
            MapSpan mapSpan = new MapSpan(position, 0.01, 0.01);

            txtLocation.Text = tempat;
            Pin pin = new Pin
            {
                Label = App.Translate("Lokasi Anda"),
                Type = PinType.SearchResult,
                Position = position,
            };
            //create a click method
            pin.MarkerClicked += (s, args) =>
            {
                args.HideInfoWindow = true; //hide our information window
                var selectedPin = ((Pin)s).Label;
            };
            //add the pin AFTER the click method or it WILL NOT work
            MyMap.Pins.Add(pin);
            MyMap.MoveToRegion(mapSpan);
        }

        void UpdateCoordinates(object sender, MapEventArgs e)
        {
        }

        private async void btnBack_Clicked(object sender, EventArgs e)
        {
            // The page closes only after a tap has set the spot. Otherwise the user stays on the
            // page.
            if (!IsPlot)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila plot lokasi pada peta"), App.Translate("Ok"));
                return;
            }

            App.LatitudeMap = latitud;
            App.LongitudeMap = longitud;

            // The page is expected to be shown modally. The caller reads the result from
            // App.LatitudeMap and App.LongitudeMap.
            await Navigation.PopModalAsync();
        }

        private async void MyMap_MapClicked(object sender, MapClickedEventArgs e)
        {
            // Only the previous tap's pin is dropped, so the user's pin and search pins stay.
            if (tapped != null)
            {
                MyMap.Pins.Remove(tapped);
            }

            tapped = new Pin
            {
                Label = App.Translate("Lokasi"),
                Type = PinType.SearchResult,
                Position = e.Position
            };
            MyMap.Pins.Add(tapped);

            latitud = e.Position.Latitude;
            longitud = e.Position.Longitude;

            Geocoder geoCoder = new Geocoder();
            Position position = new Position(latitud, longitud);
            // FirstOrDefault gives null when no address is found, and a failed lookup finds none,
            // so the label is then cleared.
            string address = null;
            try
            {
                address = (await geoCoder.GetAddressesForPositionAsync(position)).FirstOrDefault();
            }
            catch (Exception ex)
            {
            }
            lbladdress.Text = address;
            // Set only after a tap has stored coordinates. btnBack_Clicked relies on this flag so
            // that App.LatitudeMap/LongitudeMap are never written from a search result alone.
            IsPlot = true;
        }

        private async void btnSearch_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtLocation.Text))
            {
                await DisplayAlert(App.App_Name, App.Translate("Lokasi adalah wajib isi"), App.Translate("Ok"));
                return;
            }

            Geocoder geoCoder = new Geocoder();

            IEnumerable<Position> approximateLocations = new Position[0];
            try
            {
                approximateLocations = await geoCoder.GetPositionsForAddressAsync(txtLocation.Text);
            }
            catch (Exception ex)
            {
            }
            // If the address is not found, or the lookup fails, this would be default(Position),
            // 0,0; the user is told instead and the map stays.
            if (!approximateLocations.Any())
            {
                await DisplayAlert(App.App_Name, App.Translate("Lokasi tidak dijumpai."), App.Translate("Ok"));
                return;
            }
            var position = approximateLocations.FirstOrDefault();

            var str = string.Format("{0}, {1}", position.Latitude, position.Longitude);

            MapSpan mapSpan = new MapSpan(position, 0.01, 0.01);

            Pin pin = new Pin
            {
                Label = txtLocation.Text,
                Type = PinType.SearchResult,
                Position = position,
            };
            //create a click method
            pin.MarkerClicked += (s, args) =>
            {
                args.HideInfoWindow = true; //hide our information window
                var selectedPin = ((Pin)s).Label;
            };
            //add the pin AFTER the click method or it WILL NOT work
            MyMap.Pins.Add(pin);
            MyMap.MoveToRegion(mapSpan);
            // A search only moves the view, and its result is not stored in latitud/longitud.
            // Clearing the flag forces a fresh tap before the user can confirm.
            IsPlot = false;

            await DisplayAlert(App.App_Name, App.Translate("Sila plot lokasi pada peta"), App.Translate("Ok"));
        }
    }
}
