/*
 * Stores one value per combination of product id, platform id and version string, and its lookups
 * return the type's default instead of throwing for a missing combination. ProductDictionaryKey
 * supplies the value equality and hash that the inner Dictionary relies on, so two separately
 * built keys with the same three values find the same entry.
 */
using System.Collections.Generic;

namespace DrariVan.Lic
{
    public class ProductDictionaryKey
    {
        private short productId { get; set; }
        private short platformId { get; set; }
        private string version { get; set; }

        public ProductDictionaryKey(short product, short platform, string version)
        {
            this.productId = product;
            this.platformId = platform;
            this.version = version;
        }

        /// <summary>
        /// Combines the three fields as ((37*17 + product hash)*17 + platform hash)*17 + version
        /// hash, so keys that are Equal always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hashcode = 37;
            hashcode =  17 * hashcode + this.productId.GetHashCode();
            hashcode =  17 * hashcode + this.platformId.GetHashCode();
            hashcode =  17 * hashcode + this.version.GetHashCode();
            return hashcode;
        }

        public override bool Equals(object obj)
        {
            ProductDictionaryKey other = obj as ProductDictionaryKey;
            // Version is compared with string ==, which is ordinal and case-sensitive, so "1.0"
            // and "1.00" are different keys.
            return other != null &&
                   this.productId == other.productId &&
                   this.platformId == other.platformId &&
                   this.version == other.version;
        }
    }

    /// <summary>
    /// Add() ignores a key that already exists in the dictionary, so the caller does not need
    /// to check for it first
    /// </summary>
    public class ProductDictionary<T> : IEnumerable<T>
    {
        private Dictionary<ProductDictionaryKey, T> dictionary = new Dictionary<ProductDictionaryKey,T>();

        /// <summary>
        /// The first value stored for a key wins, whereas the indexer setter below overwrites.
        /// </summary>
        public void Add(ProductDictionaryKey key, T newItem)
        {
            if (!this.dictionary.ContainsKey(key))
            {
                this.dictionary.Add(key, newItem);
            }
        }

        public bool Contains(ProductDictionaryKey key)
        {
            return this.dictionary.ContainsKey(key);
        }

        public T this[ProductDictionaryKey key]
        {
            get
            {
                // Missing keys yield default(T), which is null for reference types and cannot be
                // told apart from a stored default; use Contains when the difference matters.
                if (this.dictionary.ContainsKey(key))
                {
                    return this.dictionary[key];
                }

                return default(T);
            }
            set
            {
                this.dictionary[key] = value;
            }
        }

        public T Get(ProductDictionaryKey key)
        {
            if (this.dictionary.ContainsKey(key))
            {
                return this.dictionary[key];
            }

            return default(T);
        }

        /// <summary>
        /// Copies the current values into a new array in the inner dictionary's enumeration order,
        /// which is not guaranteed to be insertion order.
        /// </summary>
        public T[] ToArray()
        {
            List<T> arrayList = new List<T>();

            foreach (var value in this.dictionary.Values)
            {
                arrayList.Add(value);
            }

            return arrayList.ToArray();
        }

        public int Count { get { return this.dictionary.Count; } }

        #region Enumerable Helpers

        /// <summary>
        /// Enumerates the live value collection, so adding entries during a foreach makes the
        /// enumerator throw.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return this.dictionary.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
