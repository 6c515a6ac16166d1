// Part of the GPS device's stand-in (see Gps.cs): the state DeviceStateChanged reports.
namespace Microsoft.WindowsMobile.Samples.Location
{
    public class GpsDeviceState
    {
        public GpsDeviceState(GpsServiceState serviceState)
        {
            ServiceState = serviceState;
        }

        public GpsServiceState ServiceState { get; private set; }
    }
}
