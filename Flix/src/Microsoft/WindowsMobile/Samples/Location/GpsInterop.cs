/*
 * Declares the enums and sequential-layout structs that hold GPS fix data in a form that can be
 * passed to and from native code, so enum values and field order are kept as declared.
 */
#region Using Directives

using System.Runtime.InteropServices;

#endregion

namespace Microsoft.WindowsMobile.Samples.Location
{
    #region FixType

    internal enum FixType
    {
        Unknown = 0,
        XyD = 1,
        XyzD = 2
    }

    #endregion

    #region FixQuality

    internal enum FixQuality
    {
        Unknown = 0,
        Gps = 1,
        DGps = 2
    }

    #endregion

    #region FixSelection

    internal enum FixSelection
    {
        Unknown = 0,
        Auto = 1,
        Manual = 2
    }

    #endregion

    #region FileTime

    /// <summary>
    /// Sequential layout keeps the low 32 bits before the high 32 bits, which together form one
    /// 64-bit time value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct FileTime
    {
        int dwLowDateTime;
        int dwHighDateTime;
    }

    #endregion    

    #region SystemTime

    [StructLayout(LayoutKind.Sequential)]
    struct SystemTime
    {
        internal short year, month, dayOfWeek, day;
        internal short hour, minute, second, millisecond;
    }

    #endregion
}
