/*
 * Renders a solution key, given as a hex string, as four comma-separated numbers in decimal or in
 * 0x-prefixed hex. Each number takes eight hex characters of the key.
 */
using System;
using System.Text;

namespace DrariVan.Lic
{
    public class SolutionKeyFormatter
    {
        /// <summary>
        /// Needs at least 32 characters, or Substring throws; each 8-character group is read as
        /// base 16 into a signed Int32, so "0000000A" gives 10 and "FFFFFFFF" gives -1.
        /// </summary>
        public static string AsDecimal( string solutionKey )
        {
            StringBuilder sb = new StringBuilder();
            for ( int i=0; i<4; i++ )
            {
                sb.AppendFormat( "{0}", Convert.ToInt32( solutionKey.Substring( i * 8, 8 ), 16 ) );
                if ( i < 3 )
                    sb.Append( ", " );
            }
            return sb.ToString();
        }

        public static string AsHex( string solutionKey )
        {
            string result = "";

            // Only a key of exactly 32 characters is split into four groups; any other length
            // returns just its first eight characters without a prefix, and fewer than eight
            // characters throw.
            if ( solutionKey.Length == 32 )
            {
                result = "0x" + solutionKey.Substring( 0, 8 ) + ",0x" +
                    solutionKey.Substring( 8, 8 ) + ",0x" +
                    solutionKey.Substring( 16, 8 ) + ",0x" +
                    solutionKey.Substring( 24, 8 );
            }
            else
            {
                result = solutionKey.Substring( 0, 8 );
            }

            return result;
        }
    }
}
