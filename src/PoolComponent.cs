/*
 * Pairs a grace-key license with an evaluation license per pool component and gives a list type
 * that renders them as text. Either license may be null; the list's ToString prints <NULL> in that
 * case, separated by lines of 80 dashes.
 */
using System.Collections.Generic;
using System.Text;

namespace DrariVan.Lic
{
    public class PoolComponent
    {
        /// <summary>
        /// Both arguments are stored as given, and null is accepted for either.
        /// </summary>
        internal protected PoolComponent( DrariVan.Lic.License graceLicense,
                                 DrariVan.Lic.License evalLicense ) : base()
        {            
            GraceKeyLicense = graceLicense;
            EvaluationLicense = evalLicense;
        }
        public DrariVan.Lic.License GraceKeyLicense { get; protected internal set; }
        public DrariVan.Lic.License EvaluationLicense { get; protected internal set; }
    }


    public class PoolComponentList : List<PoolComponent>
    {
        public PoolComponentList() : base()
        {}


        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Each component is preceded by a dash line and one more follows the last, so an empty
            // list yields a single line of 80 dashes.
            foreach ( PoolComponent component in this )
            {
                sb.Append( new string( '-', 80 ) );
                // The \n inside the format adds a bare line feed, unlike AppendLine, which uses
                // the platform line break.
                sb.AppendFormat( "GraceLicense:\n{0}\n",
                                 (null==component.GraceKeyLicense)
                                       ? "<NULL>"
                                       : component.GraceKeyLicense.ToString() );
                sb.AppendFormat( "EvalLicense:\n{0}\n",
                                 (null == component.EvaluationLicense)
                                       ? "<NULL>"
                                       : component.EvaluationLicense.ToString() );
            }
            sb.Append( new string( '-', 80 ) );

            return sb.ToString();
        }
    }
}
