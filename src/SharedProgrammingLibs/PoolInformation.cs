using System.Collections.Generic;
using System.Text;

namespace DrariVan.Lic
{
	/// <summary>
	/// Constructors and setters are protected internal, so only this assembly or subclasses build
	/// and fill instances.
	/// </summary>
	public class PoolInformation
	{
		protected internal PoolInformation () { }
		protected internal PoolInformation ( string poolName , string poolKey )
		{
			PoolName = poolName;
			PoolKey = poolKey;
		}

		/// <summary>
		/// The name of the Pool fetched
		/// </summary>
		public string PoolName { get; protected internal set; }

		/// <summary>
		/// The key for the pool fetched
		/// </summary>
		public string PoolKey { get; protected internal set; }

		/// <summary>
		/// The name of the product that the fetch license key is valid for
		/// </summary>
		public string ProductName { get; protected internal set; }

		/// <summary>
		/// The kind of pool fetched
		/// </summary>
		public PoolType PoolType { get; protected internal set; }

		public override string ToString()
		{
			// PoolType comes first, as "PoolType:PoolName ProductName PoolKey".
			return string.Format( "{3}:{0} {1} {2}" , PoolName , ProductName , PoolKey , PoolType.ToString() );
		}
	}

	public class PoolInformationList : List<PoolInformation>
	{
		/// <summary>
		/// Returns the first pool whose name matches exactly and case-sensitively; no match throws
		/// ERR_POOL_NAME_INVALID rather than returning null.
		/// </summary>
		public PoolInformation GetPool(string poolName)
		{
			PoolInformation pool = null;
			foreach (PoolInformation pi in this)
			{
				if (pi.PoolName == poolName)
				{
					pool = pi;
					break;
				}
			}
			if (pool == null)
			{
				throw new AccuResException(AccuResult.ERR_POOL_NAME_INVALID);
			}
			return pool;
		}
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			foreach( PoolInformation pi in this )
			{
				// One tab-indented line per pool, the last one ending in a newline too.
				builder.AppendFormat( "\t{0}" , pi.ToString() );
				builder.AppendLine();
			}
			return builder.ToString();
		}
	}

}
