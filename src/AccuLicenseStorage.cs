/*
 * Storage location codes for a license, held as 16-bit values.
 */
using System;

namespace DrariVan.Lic
{
    public enum AccuLicenseStorage : Int16
    {
        UNKNOWN = 0,
        REGISTRY = 1,
        FILE = 2,
        JAVA = 3
    }
}
