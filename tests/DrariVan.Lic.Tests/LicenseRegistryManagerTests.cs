/*
 * Checks the round trip of a license key through the HKLM licensing key, where the value is named
 * by the descriptor's product-platform-version string. It also checks that access keys are written
 * under an HKCR key that must already exist.
 */
using System;
using DrariVan.Lic;
using Microsoft.Win32;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class LicenseRegistryManagerTests
    {
        const string EvalAccessKeyRegKey = @"CLSID\{09DD16A1-D607-4069-A56E-1FBE8BAA5861}";

        [Fact]
        public void WritesReadsAndDeletesALicenseKey()
        {
            LicenseDescriptor descriptor = new LicenseDescriptor(5, 1, "19.1");

            LicenseRegistryManager.WriteLicenseKey(descriptor, "LK-19");
            // GetLicenseKey returns an array; the test accepts any non-zero number of entries as
            // long as each one is LK-19.
            string[] keys = LicenseRegistryManager.GetLicenseKey(descriptor);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Drarivan\Licensing\Drarivan"))
            {
                Assert.Equal("LK-19", key.GetValue("5-1-19.1"));
            }
            // The key is deleted before the checks on keys run, so a failure in those checks
            // leaves no value behind.
            LicenseRegistryManager.DeleteLicenseKey(descriptor);

            Assert.NotEmpty(keys);
            Assert.All(keys, k => Assert.Equal("LK-19", k));
            // After deletion the lookup gives an empty array, not null.
            Assert.Empty(LicenseRegistryManager.GetLicenseKey(descriptor));
        }

        [Fact]
        public void StoresTheAccessKeyUnderTheEvaluationKeyOnlyWhenItExists()
        {
            LicenseDescriptor descriptor = new LicenseDescriptor(5, 1, "19.1");
            // The key is removed first so the missing-key case runs regardless of what earlier
            // runs left.
            Registry.ClassesRoot.DeleteSubKeyTree(EvalAccessKeyRegKey, false);

            // With the key absent, WriteAccessKey throws ERR_REGISTRY_ACCESS_ERROR.
            AccuResException missing = Assert.Throws<AccuResException>(
                () => LicenseRegistryManager.WriteAccessKey(descriptor, "EVAL-1"));
            Assert.Equal(AccuResult.ERR_REGISTRY_ACCESS_ERROR, missing.AccuRes.Code);

            Registry.ClassesRoot.CreateSubKey(EvalAccessKeyRegKey).Close();
            try
            {
                LicenseRegistryManager.WriteAccessKey(descriptor, "EVAL-1");
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(EvalAccessKeyRegKey))
                {
                    Assert.Equal("EVAL-1", key.GetValue("5-1-19.1"));
                }
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(EvalAccessKeyRegKey, false);
            }
        }
    }
}
