using System;

namespace DrariVan.Lic
{
    /// <summary>
    /// Results of reading a license key from the registry
    /// </summary>
    public enum AccuRes : Int32
    {
        /// <summary>
        /// Each member takes its number from an AccuResult constant, so a cast between the two
        /// keeps the code.
        /// </summary>
        LicenseKeyRead          = AccuResult.REGISTRY_VALUE_FOUND,
        LicenseKeyNotRead       = AccuResult.REGISTRY_KEY_OPENED,
        LicenseKeyReadFailure   = AccuResult.ERR_REGISTRY_ACCESS_ERROR
    }
}
