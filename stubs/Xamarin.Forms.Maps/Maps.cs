// Stand-in for Xamarin.Forms.Maps (no map renderer). A world geocoder cannot be had: a position becomes the
// text "lat, lng" and such text is parsed back; other text finds nothing. Like a phone's geocoder, it is a
// network service and fails while the phone is offline.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class MapSpan
    {
        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }
    }

    public class Geocoder
    {
        public Task<IEnumerable<string>> GetAddressesForPositionAsync(Position position)
        {
            NeedsNetwork();
            return Task.FromResult<IEnumerable<string>>(new[] { string.Format(CultureInfo.InvariantCulture, "{0}, {1}", position.Latitude, position.Longitude) });
        }

        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            NeedsNetwork();
            var parts = (address ?? "").Split(',');
            var found = parts.Length == 2
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude)
                ? new[] { new Position(latitude, longitude) } : new Position[0];
            return Task.FromResult<IEnumerable<Position>>(found);
        }

        static void NeedsNetwork()
        {
            if (!StandIn.Phone.Connected) throw new System.IO.IOException("The geocoder service is not available.");
        }
    }

    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public class PinClickedEventArgs : EventArgs
    {
        public bool HideInfoWindow { get; set; }
    }

    public class Pin : Element
    {
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(Position), typeof(Pin), default(Position));

        public string Label { get; set; }
        public string Address { get; set; }
        public PinType Type { get; set; }
        public Position Position { get => (Position)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
#pragma warning disable CS0067 // raised by a map renderer, which the stand-in has none of
        public event EventHandler<PinClickedEventArgs> MarkerClicked;
#pragma warning restore CS0067
    }

    public class MapClickedEventArgs : EventArgs
    {
        public MapClickedEventArgs(Position position) { Position = position; }
        public Position Position { get; }
    }

    public class Map : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Map));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Map));

        public Map() { }
        public Map(MapSpan region) { MoveToRegion(region); }

        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
        /// <summary>
        /// Only stored: no pins are made from ItemsSource and ItemTemplate, unlike
        /// Xamarin.Forms.Maps, which adds a pin to Pins for each item.
        /// </summary>
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public bool MoveToLastRegionOnLayoutChange { get; set; }
        public MapSpan VisibleRegion { get; private set; }
        public event EventHandler<MapClickedEventArgs> MapClicked;

        /// <summary>
        /// Sets VisibleRegion at once, whereas in Xamarin.Forms.Maps it follows the region that the
        /// map renderer actually shows.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;

        /// <summary>A tap on the map at the position.</summary>
        public void SendMapClicked(Position position) => MapClicked?.Invoke(this, new MapClickedEventArgs(position));
    }
}
