using System;

namespace Microsoft.WindowsMobile.Samples.Location
{
    /// <summary>
    /// Event arguments for the GpsHelper.DeviceStateChanged event.
    /// </summary>
    public class DeviceStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, so the state cannot change after the event is raised.
        /// </summary>
        private GpsDeviceState deviceState;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="deviceState">State of the device.</param>
        public DeviceStateChangedEventArgs(GpsDeviceState deviceState)
        {
            this.deviceState = deviceState;
        }

        /// <summary>
        /// State of the device.
        /// </summary>
        public GpsDeviceState DeviceState
        {
            get { return deviceState; }
        }
    }
}
