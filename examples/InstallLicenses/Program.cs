/*
 * Reads the license configuration file named by the first argument, base64-encodes it and parses
 * it for the version in the second argument. Each license registers the hardware id in the third
 * argument. A license with a key also has that key written to the registry for each platform.
 * Returns 0, or 1 after printing an AccuResException's result code.
 */
using System;
using System.IO;
using DrariVan.Lic;

namespace InstallLicenses
{
    /// <summary>
    /// Installs the licenses of a license configuration on this machine:
    /// InstallLicenses configuration.xml version hardwareId
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            try
            {
                string configuration;
                try
                {
                    // stands in for the licensing server, which delivers the configuration base64-encoded
                    configuration = EncodingHelper.base64Encode(File.ReadAllText(args[0]));
                }
                catch (IOException e)
                {
                    // Wrapping the read error lets the outer catch report it as a result code
                    // instead of crashing.
                    throw new AccuResException(AccuResult.ERR_FILE_CANT_READ, e);
                }

                foreach (License license in LicenseConfigParser.ParseLicenseConfiguration(configuration, args[1]))
                {
                    Console.WriteLine();
                    Console.WriteLine(license.ToString());
                    AddHardwareResult result = license.Hardware.AddHardware(args[2], license.MaximumRegistrations);
                    Console.WriteLine(string.Format("Hardware {0}: {1}", args[2], result));

                    // Licenses without a key only get hardware registration.
                    if (string.IsNullOrEmpty(license.LicenseKey)) continue;
                    foreach (short platform in license.Features.Platforms)
                    {
                        // Each platform gets its own descriptor, all using the license's last
                        // version.
                        LicenseDescriptor descriptor = new LicenseDescriptor(license.Product, platform, license.VersionLast);
                        LicenseRegistryManager.WriteLicenseKey(descriptor, license.LicenseKey);
                        // Reading the key back shows what the registry now holds.
                        Console.WriteLine(string.Format("License key {0}: {1}", descriptor.GetDescription(),
                            string.Join(", ", LicenseRegistryManager.GetLicenseKey(descriptor))));
                    }
                }
                return 0;
            }
            catch (AccuResException e)
            {
                Console.WriteLine(e.AccuRes.ToString());
                return 1;
            }
        }
    }
}
