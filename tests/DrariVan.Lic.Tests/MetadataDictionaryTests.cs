/*
 * MetadataDictionary reads (name:value) pairs, prints them back as the same text, and rejects a
 * repeated name with ArgumentException.
 */
using System;
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class MetadataDictionaryTests
    {
        [Fact]
        public void ParsesAndPrintsMetaAttributes()
        {
            MetadataDictionary meta = new MetadataDictionary("(seats:5),(region:EU)");

            Assert.Equal("5", meta["seats"]);
            Assert.Equal("(seats:5),(region:EU)", meta.ToString());
            Assert.Throws<ArgumentException>(() => new MetadataDictionary("(seats:5),(seats:6)"));
        }
    }
}
