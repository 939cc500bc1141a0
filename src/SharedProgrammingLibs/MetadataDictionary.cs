/*
 * Holds string metadata keyed by name, built empty, copied from another dictionary, or parsed from
 * text of "(key:value)" pairs, and ToString writes the pairs back in that same form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DrariVan.Lic
{

	public class MetadataDictionary : Dictionary<string, string>
	{
		public MetadataDictionary() { }
		public MetadataDictionary(MetadataDictionary that)
		{
			foreach (KeyValuePair<string, string> metadata in that)
			{
				Add(metadata.Key, metadata.Value);
			}
		}
        public MetadataDictionary(string metaAttributes)
        {
            if (!String.IsNullOrEmpty(metaAttributes))
            {
				// Group 1 takes everything before the first colon and group 2 everything up to the
				// next ')', so "(a:1),(b:2)" gives a=1 and b=2; text outside any match is skipped.
				Regex metaDataRegex = new Regex( @"\(([^:]+)\s*:\s*([^)]+)\),?" , RegexOptions.Compiled );

				MatchCollection mc = metaDataRegex.Matches(metaAttributes);
				string key;
				string value;
				foreach( Match m in mc )
				{
					if (3 != m.Groups.Count)
					{
						throw new ArgumentException(String.Format("Invalid metadata: '{0}'", metaAttributes), "metaAttributes");
					}
					key = m.Groups[1].Value;
					value = m.Groups[2].Value;
					// A repeated key rejects the whole input string.
					if (ContainsKey(key))
					{
						throw new ArgumentException(String.Format("Invalid metadata: '{0}'", metaAttributes), "metaAttributes");
					}
					Add( key, value );
				}
            }
        }

        /// <summary>
        /// Returns a string containing a comma-separated list of metadata key/value pairs.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in this)
            {
                builder.AppendFormat("({0}:{1}),", kvp.Key, kvp.Value);
            }
			// Only the trailing comma goes; an empty dictionary gives "".
			return builder.ToString().TrimEnd(',');
        }

	}
}
