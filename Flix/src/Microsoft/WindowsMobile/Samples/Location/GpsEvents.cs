#region Using Directives

using System;

#endregion

namespace Microsoft.WindowsMobile.Samples.Location
{
    #region LocationChangedEventHandler

    /// <summary>
    /// Delegate for the LocationChanged event.
    /// </summary>
    /// <param name="sender">The sending object.</param>
    /// <param name="args">Event specific arguments.</param>
    public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs args);

    #endregion

    #region DeviceStateChangedEventHandler

    /// <summary>
    /// Delegate for the DeviceStateChanged event.
    /// </summary>
    /// <param name="sender">The sending object.</param>
    /// <param name="args">Event specific arguments.</param>
	public delegate void DeviceStateChangedEventHandler(object sender, DeviceStateChangedEventArgs args);

    #endregion
}
