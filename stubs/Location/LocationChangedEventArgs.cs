// Part of the GPS device's stand-in (see Gps.cs): what LocationChanged carries.
using System;

namespace Microsoft.WindowsMobile.Samples.Location
{
    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(GpsPosition position)
        {
            Position = position;
        }

        public GpsPosition Position { get; private set; }
    }
}
