/*
 * Checks that UrlList keeps a repeated URL once and reports added URLs as new and dirty until
 * SetClean. After that, no URLs count as new, while ToString still shows the stored URL.
 */
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class UrlListTests
    {
        [Fact]
        public void TracksNewUrlsUntilSetClean()
        {
            UrlList urls = new UrlList();
            urls.AddUrl("http://example.com/a.cab");
            urls.AddUrl("http://example.com/a.cab");

            Assert.True(urls.IsDirty);
            Assert.Equal(new string[] { "http://example.com/a.cab" }, urls.GetNewUrls());
            urls.SetClean();
            Assert.False(urls.IsDirty);
            Assert.Empty(urls.GetNewUrls());
            Assert.Equal("http://example.com/a.cab", urls.ToString());
        }
    }
}
