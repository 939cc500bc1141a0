/*
 * Stores licenses keyed by their AccessKey and enumerates the License values in dictionary order.
 * Add requires a new key, while the indexer setter inserts or replaces under whatever key it is
 * given, without checking that key against the license's own AccessKey.
 */
using System.Collections.Generic;
using System.Text;

namespace DrariVan.Lic
{
    public class LicenseDictionary : System.Collections.Generic.IEnumerable<License>
    {
        protected Dictionary<string, License> dictionary = new Dictionary<string, License>();
        public LicenseDictionary() { }

        /// <summary>
        /// Returns null for an unknown key, where the indexer's getter throws KeyNotFoundException.
        /// </summary>
        public License GetLicense(string accessKey)
        {
            if (dictionary.ContainsKey(accessKey)) return dictionary[accessKey];
            else return null;
        }
        public License this[string accessKey]
        {
            set { dictionary[accessKey] = value; }
            get { return dictionary[accessKey]; }
        }
        public string[] AccessKeys
        {
            // Returns a snapshot array, so later adds or clears don't change an array already
            // handed out.
            get { List<string> keys = new List<string>(dictionary.Keys); return keys.ToArray(); }
        }
        #region Members of IEnumerator<T> and friends
        public IEnumerator<License> GetEnumerator()
        {
            return dictionary.Values.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        public void Add(License license)
        {
            // Throws ArgumentException if a license with the same AccessKey is already stored, and
            // ArgumentNullException if AccessKey is null.
            this.dictionary.Add(license.AccessKey, license);
        }
        public void Clear()
        {
            this.dictionary.Clear();
        }
        public int Count { get { return this.dictionary.Count; } }
        /// <summary>
        /// Each license's text is followed by an empty line; an empty dictionary gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (License lic in this)
            {
                sb.AppendLine(lic.ToString());
                sb.AppendLine();
            }
            return sb.ToString();
        }
    }
}
