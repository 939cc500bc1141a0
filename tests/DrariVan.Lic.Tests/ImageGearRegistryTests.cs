/*
 * Creates the version key under HKLM with RootDir and Type values, then checks that both lookups
 * return them for the version string 19.1. It then checks that both lookups return null once the
 * key is gone.
 */
using DrariVan.Lic;
using Microsoft.Win32;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class ImageGearRegistryTests
    {
        const string VersionKey = @"SOFTWARE\DrariVan\ImageGear\19.1";

        [Fact]
        public void FindsTheInstalledImageGear()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(VersionKey))
            {
                key.SetValue("RootDir", "/opt/imagegear");
                key.SetValue("Type", "NET");
            }
            try
            {
                Assert.Equal("/opt/imagegear", LicenseRegistryManager.GetImageGearRootDirectory("19.1"));
                Assert.Equal("NET", LicenseRegistryManager.GetImageGearType("19.1"));
            }
            finally
            {
                // The key is removed in finally, so a failed assertion leaves no key behind for
                // the null checks or later tests.
                Registry.LocalMachine.DeleteSubKeyTree(VersionKey);
            }
            Assert.Null(LicenseRegistryManager.GetImageGearRootDirectory("19.1"));
            Assert.Null(LicenseRegistryManager.GetImageGearType("19.1"));
        }
    }
}
