/*
 * Supplies a two-license configuration and two helpers that other test classes reuse. Parse
 * decodes the full text. ParseLicense wraps the elements of one license in a minimal configuration
 * and returns that license by its access key. The text is base64-encoded before parsing, because
 * the parser takes it in that form, and it is parsed for version 19.1 to match the root Version
 * attribute. The tests check where each element lands on a License, and which inputs give an empty
 * result or ERR_FILE_CONTENTS_INVALID.
 */
using System;
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class LicenseConfigParserTests
    {
        /// <summary>
        /// The first license fills nearly every element, including eight restriction types. The
        /// second holds only a few elements and two platforms, so its defaults can be checked.
        /// </summary>
        public const string Configuration =
            "<LicenseConfiguration xmlns=\"http://www.drarivan.com/licensing\" Version=\"19.1\"><Licenses>" +
            "<License StorageType=\"1\"><AccessKey>EVAL-1</AccessKey><Category ID=\"1\">Evaluation</Category>" +
            "<Product ID=\"5\">ImageGear .NET</Product><Parent ID=\"KIT-1\">ImageGear Kit</Parent>" +
            "<Edition>Professional</Edition><VersionFirst>19.0</VersionFirst><VersionLast>19.1</VersionLast>" +
            "<LicenseKey>LK-EVAL</LicenseKey><SolutionKey>0000000A0000000B0000000C0000000D</SolutionKey>" +
            "<MetaAttributes>(seats:5),(region:EU)</MetaAttributes>" +
            "<Platforms><Platform ID=\"1\" Name=\"Win32\"><Features>1,14</Features>" +
            "<RegisteredHardware>HDD-8F-C5</RegisteredHardware></Platform></Platforms>" +
            "<Restrictions><Restriction Type=\"e\">2027-01-31</Restriction><Restriction Type=\"m\">30</Restriction>" +
            "<Restriction Type=\"t\">3</Restriction><Restriction Type=\"d\">example.com</Restriction>" +
            "<Restriction Type=\"n\">255.255.0.0</Restriction><Restriction Type=\"b\">http://example.com/app</Restriction>" +
            "<Restriction Type=\"h\">2</Restriction><Restriction Type=\"x\">http://example.com/a.cab,http://example.com/b.cab</Restriction>" +
            "</Restrictions></License>" +
            "<License><AccessKey>PROD-1</AccessKey><Category ID=\"2\">Purchased Toolkit</Category>" +
            "<Product ID=\"5\">ImageGear .NET</Product><VersionFirst>19.0</VersionFirst><VersionLast>19.1</VersionLast>" +
            "<Platforms><Platform ID=\"1\" Name=\"Win32\"><Features>0</Features></Platform>" +
            "<Platform ID=\"2\" Name=\"Win64\"><Features>0,1</Features></Platform></Platforms></License>" +
            "</Licenses></LicenseConfiguration>";

        public static LicenseDictionary Parse()
        {
            return LicenseConfigParser.ParseLicenseConfiguration(EncodingHelper.base64Encode(Configuration), "19.1");
        }

        public static License ParseLicense(string accessKey, string elements)
        {
            // The helper uses accessKey both in the XML and for the lookup, so a test supplies
            // only the remaining elements.
            string configuration = string.Format("<LicenseConfiguration xmlns=\"http://www.drarivan.com/licensing\" Version=\"19.1\">" +
                "<Licenses><License><AccessKey>{0}</AccessKey>{1}</License></Licenses></LicenseConfiguration>", accessKey, elements);
            return LicenseConfigParser.ParseLicenseConfiguration(EncodingHelper.base64Encode(configuration), "19.1")[accessKey];
        }

        [Fact]
        public void ParsesEachLicenseOfTheConfiguration()
        {
            LicenseDictionary licenses = Parse();

            Assert.Equal(2, licenses.Count);
            License eval = licenses["EVAL-1"];
            // StorageType 1 maps to REGISTRY, and Category 1 makes the license an evaluation.
            Assert.Equal(AccuLicenseStorage.REGISTRY, eval.StorageType);
            Assert.True(eval.IsEvaluationLicense);
            Assert.Equal(5, eval.Product);
            Assert.Equal("ImageGear .NET", eval.ProductName);
            Assert.Equal("ImageGear Kit", eval.ParentName);
            Assert.Equal("KIT-1", eval.ParentAccessKey);
            Assert.Equal("Professional", eval.Edition);
            Assert.Equal("19.0", eval.VersionFirst);
            Assert.Equal("19.1", eval.VersionLast);
            Assert.Equal("LK-EVAL", eval.LicenseKey);
            Assert.Equal("0000000A0000000B0000000C0000000D", eval.SolutionKey);
            // The MetaAttributes text is split into name:value pairs.
            Assert.Equal("EU", eval.MetaAttributes["region"]);
            // Features are keyed by platform ID, and the comma list becomes an int array.
            Assert.Equal(new int[] { 1, 14 }, eval.Features[1].FeatureArray);
            Assert.Equal("Win32", eval.Features[1].PlatformName);
            Assert.Equal("HDD-8F-C5", eval.Hardware[1].HardwareInformation);
            // RestMand joins the Type letters of the restrictions in document order. The second
            // license has no restrictions and gets an empty string.
            Assert.Equal("emtdnbhx", eval.RestMand);
            Assert.Equal(new DateTime(2027, 1, 31), eval.ExpirationDate);
            Assert.Equal(30, eval.Duration);
            Assert.Equal(3, eval.MaxTrials);
            Assert.Equal("example.com", eval.DomainName);
            Assert.Equal("255.255.0.0", eval.NetMask);
            Assert.Equal("http://example.com/app", eval.BaseURL);
            Assert.Equal(2, eval.MaximumRegistrations);
            // The comma-separated list of the x restriction becomes ActiveXUrls.
            Assert.Equal(new string[] { "http://example.com/a.cab", "http://example.com/b.cab" }, eval.ActiveXUrls.ToArray());

            License product = licenses.GetLicense("PROD-1");
            Assert.True(product.IsPaid);
            // ProductPlatforms collects the Platform IDs in document order.
            Assert.Equal(new short[] { 1, 2 }, product.ProductPlatforms);
            Assert.Equal("", product.RestMand);
            // A license without RegisteredHardware has an empty Hardware collection.
            Assert.Empty(product.Hardware);
        }

        [Fact]
        public void EmptyUndecodableOrOtherVersionConfigurations()
        {
            // An empty string gives an empty dictionary, but text that isn't base64 throws.
            // EncodingHelper.base64Decode, by contrast, returns an empty string for such text.
            Assert.Empty(LicenseConfigParser.ParseLicenseConfiguration("", "19.1"));

            AccuResException undecodable = Assert.Throws<AccuResException>(
                () => LicenseConfigParser.ParseLicenseConfiguration("<not base64>", "19.1"));
            Assert.Equal(AccuResult.ERR_FILE_CONTENTS_INVALID, undecodable.AccuRes.Code);

            // Asking for a version other than the root Version attribute is rejected with the same
            // error as undecodable input.
            AccuResException otherVersion = Assert.Throws<AccuResException>(
                () => LicenseConfigParser.ParseLicenseConfiguration(EncodingHelper.base64Encode(Configuration), "20.0"));
            Assert.Equal(AccuResult.ERR_FILE_CONTENTS_INVALID, otherVersion.AccuRes.Code);
        }
    }
}
