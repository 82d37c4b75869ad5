using System;
using Xamarin.Forms.Maps;

namespace MivaRio
{
    /// <summary>A map that starts on a region and reports when the user moves it.</summary>
    public class CustomMap : Map
    {
        public CustomMap(MapSpan region) : base(region)
        {
        }

        public event EventHandler<MapEventArgs> MapMoved;

        public void SendMapMoved(MapSpan region)
        {
            MoveToRegion(region);
            MapMoved?.Invoke(this, new MapEventArgs(region));
        }
    }

    public class MapEventArgs : EventArgs
    {
        public MapEventArgs(MapSpan region)
        {
            Region = region;
        }

        public MapSpan Region { get; }
    }
}
