// Part of the GPS device's stand-in (see Gps.cs): one fix.
namespace Microsoft.WindowsMobile.Samples.Location
{
    public class GpsPosition
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool LatitudeValid { get; set; }
        public bool LongitudeValid { get; set; }
    }
}
