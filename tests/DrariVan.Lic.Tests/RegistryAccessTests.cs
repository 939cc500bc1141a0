/*
 * Checks ReadRegistryValue on a per-user key that is deleted first. The first read finds no value,
 * returns the key opened for writing and hands it back. After a value is written, the second read
 * converts it to the requested type.
 */
using System;
using DrariVan.Lic;
using Microsoft.Win32;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class RegistryAccessTests
    {
        const string KeyPath = @"Software\Drarivan\RegistryAccessTests";

        static AccuResult Read(out object value, out RegistryKey regKey)
        {
            return RegistryAccess.ReadRegistryValue(RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default),
                KeyPath, "Count", typeof(Int64), out value, out regKey);
        }

        [Fact]
        public void OpensAMissingKeyForWritingThenReadsItsValue()
        {
            object value;
            RegistryKey regKey;
            Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
            try
            {
                Assert.Equal(AccuResult.REGISTRY_KEY_OPENED, Read(out value, out regKey).Code);
                // The caller owns the returned key and closes it after writing.
                regKey.SetValue("Count", "42");
                regKey.Close();

                Assert.Equal(AccuResult.REGISTRY_VALUE_FOUND, Read(out value, out regKey).Code);
                // The string 42 comes back as the Int64 42, and no key is handed back once the
                // value is found.
                Assert.Equal(42L, value);
                Assert.Null(regKey);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
            }
        }
    }
}
