using System;
using System.Xml;

namespace DrariVan.Lic
{
    /// <summary>
    /// LicenseConfigParser parses the encrypted string of license configuration.
    /// </summary>
    public class LicenseConfigParser
    {
		/// <summary>
        /// Using the input encrypted string returns the license dictionary.
        /// </summary>
        /// <param name="licenseConfiguration">The encrypted string of license configuration.</param>
        /// <param name="version">The string version of product.</param>
        /// <returns>The dictionary of Licenses.</returns>
        public static LicenseDictionary ParseLicenseConfiguration(
            string licenseConfiguration, string version)
        {
            string lic_namespace = "http://www.drarivan.com/licensing";

            LicenseDictionary licenseDictionary = new LicenseDictionary();

            // A null or empty configuration is not an error and yields an empty dictionary.
            if(string.IsNullOrEmpty(licenseConfiguration))
            { 
                return licenseDictionary;
            }

            string licenseConfig = EnvironmentParams.Decrypt(licenseConfiguration);

            // A non-empty input that decrypts to nothing is rejected instead.
            if (string.IsNullOrEmpty(licenseConfig))
            {
                throw new AccuResException(AccuResult.ERR_FILE_CONTENTS_INVALID);
            }

            XmlDocument license_document = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            license_document.XmlResolver = null;
            license_document.LoadXml(licenseConfig);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(license_document.NameTable);
            // The license elements live in this namespace, so the XPath must use the lic prefix or
            // nothing matches.
            nsmgr.AddNamespace("lic", lic_namespace); 

            // This is an exact, case-sensitive match. It runs before any License is built, so a
            // version mismatch never returns a partial dictionary.
            if (license_document.DocumentElement.Attributes["Version"].Value != version)
            {
                throw new AccuResException(AccuResult.ERR_FILE_CONTENTS_INVALID);
            }

            XmlNodeList license_node_list = license_document.SelectNodes("/lic:LicenseConfiguration/lic:Licenses/lic:License", nsmgr);

            foreach (XmlNode license_node in license_node_list)
            {
                licenseDictionary.Add(new License(license_node));
            }

            return licenseDictionary;
        }
    }
}
