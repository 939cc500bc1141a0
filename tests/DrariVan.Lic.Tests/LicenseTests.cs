/*
 * Checks value equality, hashing, diffing, copying and target names of licenses parsed through the
 * LicenseConfigParserTests helpers. Licenses parsed twice from the same text must be equal and
 * hash alike. A copy made through the base copy constructor must match its original without
 * sharing its meta attributes.
 */
using System.Globalization;
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class LicenseTests
    {
        /// <summary>
        /// The subclass exists only to reach License's copy constructor from the test.
        /// </summary>
        class CopiedLicense : License
        {
            public CopiedLicense(License that) : base(that) { }
        }

        [Fact]
        public void ComparesLicensesParsedFromOneConfiguration()
        {
            LicenseDictionary licenses = LicenseConfigParserTests.Parse();
            License eval = licenses["EVAL-1"];
            License product = licenses["PROD-1"];

            Assert.True(eval.Equals(LicenseConfigParserTests.Parse()["EVAL-1"]));
            Assert.True(product.Equals(LicenseConfigParserTests.Parse()["PROD-1"]));
            Assert.False(eval.Equals(product));

            // Diff lists each differing member as Name: 'a' != 'b'. Product is 5 on both licenses
            // and so stays out of it.
            string diff = eval.Diff(product);
            Assert.Contains("AccessKey: 'EVAL-1' != 'PROD-1'", diff);
            Assert.Contains("Category: '1' != '2'", diff);
            Assert.Contains("Hardware: ", diff);
            Assert.DoesNotContain("Product: ", diff);
            Assert.Contains("AccessKey: EVAL-1", eval.ToString());
        }

        [Fact]
        public void EqualLicensesAndCopiesHashAlike()
        {
            License eval = LicenseConfigParserTests.Parse()["EVAL-1"];
            License product = LicenseConfigParserTests.Parse()["PROD-1"];
            // A category 3 license that has only one platform, used to check that a sparsely
            // filled license hashes the same as its copy.
            License runtime = LicenseConfigParserTests.ParseLicense("RT-1", "<Category ID=\"3\" /><Platforms>" +
                "<Platform ID=\"1\"><Features>1</Features></Platform></Platforms>");
            License copy = new CopiedLicense(eval);

            Assert.Equal(eval.GetHashCode(), LicenseConfigParserTests.Parse()["EVAL-1"].GetHashCode());
            Assert.Equal(product.GetHashCode(), LicenseConfigParserTests.Parse()["PROD-1"].GetHashCode());
            Assert.Equal(runtime.GetHashCode(), new CopiedLicense(runtime).GetHashCode());
            Assert.True(copy.Equals(eval));
            Assert.Equal(eval.GetHashCode(), copy.GetHashCode());
            // Changing the copy's MetaAttributes leaves the original at 5, so the copy gets its
            // own dictionary.
            copy.MetaAttributes["seats"] = "6";
            Assert.Equal("5", eval.MetaAttributes["seats"]);
        }

        [Fact]
        public void TargetsComeFromTheHardwareElseFromTheFeatures()
        {
            License hardware = LicenseConfigParserTests.ParseLicense("HW-1", "<Product ID=\"5\" /><VersionLast>19.1</VersionLast><Platforms>" +
                "<Platform ID=\"1\"><Features>1</Features></Platform>" +
                "<Platform ID=\"3\"><RegisteredHardware>HOST-0123456789</RegisteredHardware></Platform></Platforms>");
            License none = LicenseConfigParserTests.ParseLicense("NONE-1", "<VersionLast>19.1</VersionLast>");

            // A target reads product-platform-major version. Platform 3 holds hardware, so only
            // 5-3-19 comes out and the features of platform 1 are ignored.
            Assert.Equal(new string[] { "5-3-19" }, hardware.Targets);
            // Without hardware, each platform with features gives a target, here 5-1-19 and
            // 5-2-19.
            Assert.Equal(new string[] { "5-1-19", "5-2-19" }, LicenseConfigParserTests.Parse()["PROD-1"].Targets);
            // A license with neither product nor platforms throws ERR_LIC_ATTRIBUTES_MISSING for
            // Targets, yet it still compares equal to an identical parse.
            AccuResException e = Assert.Throws<AccuResException>(() => none.Targets);
            Assert.Equal(AccuResult.ERR_LIC_ATTRIBUTES_MISSING, e.AccuRes.Code);
            Assert.True(none.Equals(LicenseConfigParserTests.ParseLicense("NONE-1", "<VersionLast>19.1</VersionLast>")));

            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under a culture that uses a decimal comma, reading 19.1 must still give the major
            // version 19.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new string[] { "5-3-19" }, hardware.Targets);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
