using System;

namespace DrariVan.Lic
{
    /// <summary>
    /// Used to indicate the result of an AddHardware attempt
    /// </summary>
    public enum AddHardwareResult : Int32
    {
        /// <summary>
        /// Zero means success, so an unset result reads as HardwareAdded.
        /// </summary>
        HardwareAdded = 0,
        HardwareExists = 1,
        ExceedsMaxRegistrations = 2
    }
}
