// Stand-in for the phone's GPS device (see README): no device is read. Open starts a thread that,
// as a device would, raises DeviceStateChanged and then LocationChanged off the UI thread. The fix
// comes from the setting FLIX_GPS ("latitude,longitude", e.g. 51.5014,-0.1419); with none, or one
// that does not parse, the position it reports is not valid.
using System;
using System.Globalization;
using System.Threading;

namespace Microsoft.WindowsMobile.Samples.Location
{
    public class Gps
    {
        private bool opened;

        public event DeviceStateChangedEventHandler DeviceStateChanged;
        public event LocationChangedEventHandler LocationChanged;

        public bool Opened
        {
            get { return opened; }
        }

        public void Open()
        {
            opened = true;
            new Thread(Report) { IsBackground = true }.Start();
        }

        public void Close()
        {
            opened = false;
        }

        private void Report()
        {
            if (DeviceStateChanged != null) DeviceStateChanged(this, new DeviceStateChangedEventArgs(new GpsDeviceState(GpsServiceState.On)));
            GpsPosition position = new GpsPosition();
            string[] fix = (Environment.GetEnvironmentVariable("FLIX_GPS") ?? "").Split(',');
            double latitude, longitude;
            if (fix.Length == 2
                && double.TryParse(fix[0], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
                && double.TryParse(fix[1], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
            {
                position.Latitude = latitude;
                position.Longitude = longitude;
                position.LatitudeValid = position.LongitudeValid = true;
            }
            if (opened && LocationChanged != null) LocationChanged(this, new LocationChangedEventArgs(position));
        }
    }
}
