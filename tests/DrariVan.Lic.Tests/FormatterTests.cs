/*
 * Pins the text forms of solution keys, the names of categories and notification modes, and the
 * base64 helper.
 */
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class FormatterTests
    {
        [Fact]
        public void FormatsSolutionKeys()
        {
            // The 32 hex digits split into four groups of 8 digits, so 0000000A is 10 and 0000000D
            // is 13.
            Assert.Equal("10, 11, 12, 13", SolutionKeyFormatter.AsDecimal("0000000A0000000B0000000C0000000D"));
            Assert.Equal("0x0000000A,0x0000000B,0x0000000C,0x0000000D", SolutionKeyFormatter.AsHex("0000000A0000000B0000000C0000000D"));
            // A trailing group shorter than 8 digits is dropped, so 12 digits give a single value.
            Assert.Equal("0000000A", SolutionKeyFormatter.AsHex("0000000A0000"));
        }

        [Fact]
        public void NamesCategoriesAndNotificationModes()
        {
            Assert.Equal("Purchased Toolkit", AccuCategoryName.GetName(AccuCategory.PRODUCT));
            Assert.Equal(AccuCategory.DEPLOYMENT, AccuCategoryName.GetPlatform("Installation"));
            Assert.Equal(AccuCategory.NONE, AccuCategoryName.GetPlatform("Other"));
            Assert.Equal("Notify both customer and Drarivan", NotifModeName.GetName(NotifMode.CUSTOMER_DRARIVAN));
        }

        [Fact]
        public void EncodesBase64()
        {
            Assert.Equal("Lizenz f\u00fcr <ImageGear>", EncodingHelper.base64Decode(EncodingHelper.base64Encode("Lizenz f\u00fcr <ImageGear>")));
            // Input that isn't base64 decodes to an empty string.
            Assert.Equal("", EncodingHelper.base64Decode("%%%"));
        }
    }
}
