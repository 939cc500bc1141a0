/*
 * Checks ProductDictionary, keyed by product, platform and version, and the HashSet subset and
 * equality relations.
 */
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class ProductDictionaryTests
    {
        [Fact]
        public void AddKeepsTheFirstItemForAKey()
        {
            ProductDictionary<string> items = new ProductDictionary<string>();
            // Keys built separately from equal parts match. A second Add for the same key neither
            // throws nor replaces the first item.
            items.Add(new ProductDictionaryKey(5, 1, "19.1"), "first");
            items.Add(new ProductDictionaryKey(5, 1, "19.1"), "second");

            Assert.Single(items);
            Assert.Equal("first", items[new ProductDictionaryKey(5, 1, "19.1")]);
            // Get returns null for an absent key.
            Assert.Null(items.Get(new ProductDictionaryKey(5, 2, "19.1")));

            // The indexer setter does overwrite an existing entry.
            items[new ProductDictionaryKey(5, 1, "19.1")] = "third";
            Assert.Equal("third", items.Get(new ProductDictionaryKey(5, 1, "19.1")));
        }

        [Fact]
        public void SetRelations()
        {
            HashSet<int> small = new HashSet<int>(new int[] { 1 });
            HashSet<int> large = new HashSet<int>(new int[] { 1, 2 });

            Assert.True(small.IsSubsetOf(large));
            Assert.True(small.IsProperSubsetOf(large));
            Assert.False(large.IsSubsetOf(small));
            Assert.False(large.IsProperSubsetOf(new HashSet<int>(large)));
            Assert.True(large.SetEquals(new HashSet<int>(large)));
            Assert.False(large.SetEquals(new HashSet<int>(new int[] { 1, 3 })));
            // SetEquals ignores order and duplicate elements.
            Assert.True(large.SetEquals(new HashSet<int>(new int[] { 2, 1, 2 })));
        }
    }
}
