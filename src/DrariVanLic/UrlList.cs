/*
 * Keeps a list of distinct URLs together with a record of those added since the last SetClean, so
 * a caller can check IsDirty and fetch only the new entries. Only AddUrl writes to that record;
 * items added through the inherited List methods are not tracked.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DrariVan.Lic
{
	public class UrlList : List<String>
	{
        /// <summary>
        /// URLs added through AddUrl since the last SetClean.
        /// </summary>
        private List<string> newUrls = new List<string>();

		public UrlList() : base()
		{}

        /// <summary>
        /// The copy gets the same URLs but an empty change record, so it starts clean.
        /// </summary>
        public UrlList( UrlList that ) : base( that )
        { }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			foreach ( String url in this )
			{
				sb.AppendFormat( "{0},", url );
			}

            // return and strip off any trailing comma
			return sb.ToString().Trim( new char[] { ',' } );
		}

        public void AddUrl( string url )
        {
            // Duplicates are ignored by default string equality, so re-adding a known URL neither
            // changes the list nor marks it dirty.
            if( !this.Contains( url ) )
            { 
                Add( url );
                newUrls.Add( url );
            }
        }

        public bool IsDirty
        {
            get
            {
                return 0 < this.newUrls.Count;
            }
        }

        public string[] GetNewUrls()
        {
            return this.newUrls.ToArray();
        }

        /// <summary>
        /// Clears only the change record; the URLs themselves stay.
        /// </summary>
        public void SetClean()
        {
            this.newUrls.Clear();
        }
    }
}
