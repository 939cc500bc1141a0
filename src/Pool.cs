/*
 * Holds the full data of a license pool: solution key and name, deployment settings, license
 * counts, notification settings and its components. It is created only inside the assembly or by
 * subclasses, which also set its properties. ToString adds its own lines to the text of
 * PoolInformation and ends with the component listing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DrariVan.Lic
{
    public class Pool : PoolInformation
    {
        protected internal Pool() : base()
        {
            // Set here so that ToString can call PoolComponents.ToString on a freshly built pool.
            this.PoolComponents = new PoolComponentList();
        }
        public String SolutionKey { get; protected internal set; }
        public String SolutionName { get; protected internal set; }
        public Int16 DeploymentLevel { get; protected internal set; }
        public Int32 DeploymentModel { get; protected internal set; }
        public String EnvParams { get; protected internal set; }
        public Int32 MaxLicenses { get; protected internal set; }
        public Int32 UsedLicenses { get; protected internal set; }
        public Int32 EnvExchTimeOut { get; protected internal set; }
        public Int32 EnvMaxExch { get; protected internal set; }
        public String PackWizKey { get; protected internal set; }
        public Int16 NotifThreshold { get; protected internal set; }
        public Int16 NotifMode { get; protected internal set; }
        public PoolComponentList PoolComponents { get; protected internal set; }

        /// <summary>
        /// Lists only some of the properties; SolutionName, DeploymentModel and EnvMaxExch are not
        /// included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append( base.ToString() );
            sb.AppendLine();
            sb.AppendFormat( "SolutionKey: {0}", SolutionKey );
            sb.AppendLine();
            sb.AppendFormat( "DeploymentLevel: {0}", DeploymentLevel );
            sb.AppendLine();
            sb.AppendFormat( "EnvParams: {0}", EnvParams );
            sb.AppendLine();
            sb.AppendFormat( "MaxLicenses: {0}", MaxLicenses );
            sb.AppendLine();
            sb.AppendFormat( "UsedLicenses: {0}", UsedLicenses );
            sb.AppendLine();
            sb.AppendFormat( "EnvExchTimeOut: {0}", EnvExchTimeOut );
            sb.AppendLine();
            sb.AppendFormat( "PackWizKey: {0}", PackWizKey );
            sb.AppendLine();
            sb.AppendFormat( "NotifThreshold: {0}", NotifThreshold );
            sb.AppendLine();
            sb.AppendFormat( "NotifMode: {0}", NotifMode );
            sb.AppendLine();

            // A blank line separates the pool fields from the component listing.
            sb.AppendLine();
            sb.Append( PoolComponents.ToString() );
            sb.AppendLine();

            sb.AppendLine();

            return sb.ToString();
        }
    }

    /// <summary>
    /// Plain list of pools with no extra behaviour.
    /// </summary>
    public class Pools : List<DrariVan.Lic.Pool>
    {
        public Pools() : base()
        { }
    }
}
