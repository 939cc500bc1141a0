/*
 * Describes a solution by name and key together with its pools, and offers a list that finds a
 * solution by name. Lookup failures throw AccuResException instead of returning null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace DrariVan.Lic
{
    public class SolutionInformation
    {
        /// <summary>
        /// Leaves Pools null, so ToString fails unless Pools is set later.
        /// </summary>
        internal protected SolutionInformation() : base()
        {}

        internal protected SolutionInformation( string solutionName,
                                       string solutionKey,
                                       PoolInformationList pools ) : 
                                       base()
        {
            this.SolutionName = solutionName;
            this.SolutionKey = solutionKey;
            this.Pools = pools;
        }

        public String SolutionName { get; internal protected set; }
        public String SolutionKey { get; internal protected set; }
        public PoolInformationList Pools { get; internal protected set; }

        public override string ToString()
        {
            // Gives text such as "Name (key) PoolCount: 3".
            return string.Format( "{0} ({1}) PoolCount: {2}",
                                  this.SolutionName,
                                  this.SolutionKey,
                                  this.Pools.Count );
        }
    }

    public class SolutionInformationList : List<SolutionInformation>
    {
        /// <summary>
        /// Returns the first entry whose name matches exactly, comparing case-sensitively; with no
        /// match, including on an empty list, it throws with ERR_SOLUTION_NAME_INVALID.
        /// </summary>
        public SolutionInformation GetSolution( String solutionName )
        {
            SolutionInformation result = null;

            foreach ( SolutionInformation info in this )
            {
                if ( info.SolutionName == solutionName )
                {
                    result = info;
                    break;
                }
            }

            if ( result == null )
            {
                throw new AccuResException( AccuResult.ERR_SOLUTION_NAME_INVALID );
            }

            return result;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach ( SolutionInformation info in this )
            {
                // Each solution goes on its own tab-indented line.
                sb.AppendFormat( "\t{0}", info.ToString() );
                sb.AppendLine();
            }

            return sb.ToString();
        }

    }
}
