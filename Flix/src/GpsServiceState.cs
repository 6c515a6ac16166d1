/// <summary>
/// Describes the operating state of the GPS device.
/// </summary>
public enum GpsServiceState
{
    /// <summary>
    /// The device is off.
    /// </summary>
    Off = 0,
    /// <summary>
    /// The device is on.
    /// </summary>
    On = 1,
    /// <summary>
    /// The device is warming up.
    /// </summary>
    StartingUp = 2,
    /// <summary>
    /// The device is shutting down.
    /// </summary>
    ShuttingDown = 3,
    /// <summary>
    /// The device is unloading.
    /// </summary>
    Unloading = 4,
    /// <summary>
    /// The device is not initialised.
    /// </summary>
    Uninitialized = 5,
    /// <summary>
    /// The state is unknown.
    /// </summary>
    Unknown = -1
};
