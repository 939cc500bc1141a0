/*
 * Builds single-platform licenses for product 5 from a category and a feature list. The tests then
 * check when RequiresManualResolution asks the user and how FeatureSet.CompareTo orders feature
 * sets.
 */
using System;
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class LicenseConflictTests
    {
        /// <summary>
        /// Category 1 gives an evaluation license and 2 a paid one, as the parser tests show; the
        /// features fill platform 1 only.
        /// </summary>
        static License Lic(string accessKey, int category, string features)
        {
            return LicenseConfigParserTests.ParseLicense(accessKey, string.Format(
                "<Category ID=\"{0}\" /><Product ID=\"5\" /><VersionFirst>19.0</VersionFirst><VersionLast>19.1</VersionLast>" +
                "<Platforms><Platform ID=\"1\"><Features>{1}</Features></Platform></Platforms>", category, features));
        }

        [Fact]
        public void TheResolutionTableDecidesWhetherTheUserIsAsked()
        {
            // a lower evaluation replacing a higher paid license
            Assert.True(LicenseConflict.RequiresManualResolution(Lic("P", 2, "1,2,3"), Lic("E", 1, "1")));
            // a higher evaluation replacing a lower paid license
            Assert.True(LicenseConflict.RequiresManualResolution(Lic("P", 2, "1"), Lic("E", 1, "1,2")));
            // a higher paid replacing a lower evaluation license
            Assert.False(LicenseConflict.RequiresManualResolution(Lic("E", 1, "1"), Lic("P", 2, "1,2")));
            // the same access key
            Assert.False(LicenseConflict.RequiresManualResolution(Lic("P", 2, "1,2,3"), Lic("P", 1, "1")));
        }

        [Fact]
        public void FeatureSetsCompareAsSubsetsReversedWithFeatureZero()
        {
            FeatureSet small = new FeatureSet(1, "Win32", new int[] { 1 });
            FeatureSet large = new FeatureSet(1, "Win32", new int[] { 1, 2 });

            // Feature sets are ordered by containment: a proper subset gives -1, a superset gives
            // 1 and equal sets give 0.
            Assert.Equal(-1, small.CompareTo(large));
            Assert.Equal(1, large.CompareTo(small));
            Assert.Equal(0, small.CompareTo(new FeatureSet(1, "Win32", new int[] { 1 })));
            // When both sets contain feature 0 the order flips, so {0} compared with {0,1} gives
            // 1.
            Assert.Equal(1, new FeatureSet(1, "Win32", new int[] { 0 }).CompareTo(new FeatureSet(1, "Win32", new int[] { 0, 1 })));
            // Sets where neither contains the other throw ArgumentException. So does a pair where
            // only one side has feature 0, and so does a comparison with a non-FeatureSet object.
            Assert.Throws<ArgumentException>(() => small.CompareTo(new FeatureSet(1, "Win32", new int[] { 2 })));
            Assert.Throws<ArgumentException>(() => small.CompareTo(new FeatureSet(1, "Win32", new int[] { 0, 1 })));
            Assert.Throws<ArgumentException>(() => small.CompareTo("1"));
        }
    }
}
