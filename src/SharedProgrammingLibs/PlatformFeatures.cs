using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DrariVan.Lic
{
	/// <summary>
	/// This class contains a dictionary of platforms 
	/// and valid feature sets for each platform.
	/// </summary>
	public class PlatformFeatures : Dictionary<short , FeatureSet>
	{
		public PlatformFeatures () { }

		/// <summary>
		/// Copy ctor
		/// </summary>
		/// <param name="that"></param>
		public PlatformFeatures ( PlatformFeatures that )
		{
			// Each value is wrapped in a new FeatureSet built from the source set, so the two
			// dictionaries never hold the same FeatureSet instance.
			foreach( KeyValuePair<short , FeatureSet> kvp in that )
			{
				Add( kvp.Key , new FeatureSet( kvp.Value ) );
			}
		}

		/// <summary>
		/// Add the platform and feature set into the dictionary
		/// </summary>
		/// <param name="features"></param>
		public void Add ( FeatureSet features )
		{
			// Keyed by the set's own Platform, so adding a second set for the same platform throws
			// ArgumentException from Dictionary.Add.
			Add( features.Platform , features );
		}
        
		public bool PlatformExists(short platform)
		{
			return ContainsKey( platform );
		}

		/// <summary>
		/// An array of the platforms contained in this dictionary
		/// </summary>
		public short[] Platforms
		{
			get
			{
				short[] platforms = new short[Count];
				Keys.CopyTo( platforms , 0 );
				return platforms;
			}
		}

		/// <summary>
		/// Pick a platform from the set of platforms contained in this dictionary
		/// </summary>
		public short FirstPlatform
		{
			get
			{
				if( 0 < this.Count )
				{
					// Returns whichever key the enumeration yields first; Dictionary order is not
					// a sort order. An empty dictionary throws ERR_GEN_ERROR.
					foreach( short p in Keys )
					{
						return p;
					}
				}
				throw new AccuResException( accResExcCode: AccuResult.ERR_GEN_ERROR );
			}
		}

		/// <summary>
		/// Return the only platform in this dictionary, throws if the count isn't 1
		/// </summary>
		public short SinglePlatform
		{
			get
			{
				// Both an empty dictionary and one with several platforms throw ERR_GEN_ERROR.
				if( 1 != Count )
				{
					throw new AccuResException( accResExcCode: AccuResult.ERR_GEN_ERROR );
				}
				foreach( short p in Keys )
				{
					return p;
				}
				// C# requires every path to return or throw; with Count equal to 1 the loop above
				// always returns first.
				throw new AccuResException( accResExcCode: AccuResult.ERR_GEN_ERROR );
			}
		}

		/// <summary>
		/// An array of the feature sets contained in this dictionary
		/// </summary>
		public FeatureSet[] FeatureSets
		{
			get
			{
				FeatureSet[] featureSets = new FeatureSet[Count];
				Values.CopyTo( featureSets , 0 );
				return featureSets;
			}
		}

		/// <summary>
		/// Assumes this current dictionary contains one 
		/// platform and returns that platforms feature set
		/// </summary>
		public int[] Features
		{
			get
			{
				// Throws through SinglePlatform unless exactly one platform is held.
				return base[SinglePlatform].ToArray();
			}
		}

		/// <summary>
		/// Returns a string containing the supported platform 
		/// and the feature set
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			foreach( KeyValuePair<short , FeatureSet> pair in this )
			{
				builder.Append( pair.Value.ToString() );
				// With two or more entries every set, the last one included, ends in a newline; a
				// single set gets none.
				if( 1 < Count )
				{
					builder.AppendLine();
				}
			}

			return builder.ToString();
		}

	}
}
