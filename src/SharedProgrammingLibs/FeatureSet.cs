using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DrariVan.Lic
{
	/// <summary>
	/// Represents a set of supported features for a particular platform.
	/// The PlatformFeatures class stores a dictionary of these keyed on the
	/// platform
	/// </summary>
	public class FeatureSet : HashSet<int> , IComparable
	{
		protected internal FeatureSet () { }
		protected internal FeatureSet ( short platform , string platformName )
		{
			Platform = platform;
			PlatformName = platformName;
		}
		public FeatureSet ( short platform , string platformName , int[] features )
		{
			Platform = platform;
			PlatformName = platformName;
			foreach( int f in features )
			{
				Add( f );
			}
		}
		/// <summary>
		/// Copy ctor
		/// </summary>
		/// <param name="that"></param>
		protected internal FeatureSet ( FeatureSet that )
		{
			Platform = that.Platform;
			PlatformName = that.PlatformName;
			foreach( int f in that )
			{
				Add( f );
			}
		}
		
		/// <summary>
		/// The platform for which this feature set is valid
		/// </summary>
		public short Platform { get; protected internal set; }

		/// <summary>
		/// The name of the platform for which this feature set is valid
		/// </summary>
		public string PlatformName { get; protected internal set; }

		/// <summary>
		/// A sorted array of the features contained in this set.
		/// </summary>
		public int[] FeatureArray
		{
			get
			{
				// ToArray copies in hash order, so the set itself stays unsorted and every call
				// pays for a sort.
				int[] features = this.ToArray();				
				Array.Sort( features );
				return features;
			}
		}

		public bool FeatureExists( int feature )
		{
			return Contains( feature );
		}

		/// <summary>
		/// Compares this set to another set.
		/// If neither set contains the feature "0", returns -1 if this set is a strict subset
		/// of set "that", 0 if set "that" has the same elements as this set, and
		/// +1 if set "that" is a strict subset of this set.
		/// If both sets contain the feature "0", the subset results are reversed.
		/// 
		/// Note that the set design demands that the subset comparison is only valid
		/// if one of the following conditions is met:
		/// 1) both sets contain the features "0" (i.e. the full feature set unlocked)
		/// 2) neither set contains the features "0" (i.e.  limited feature sets unlocked)
		/// 
		/// This comparison throws an exception if either set is empty (contains no features)
		/// or if the sets can not be compared.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo ( object obj )
		{
			// int.MinValue marks that no ordering was found; any path that leaves it unchanged
			// ends in the exception below.
			int retVal = int.MinValue;
			FeatureSet that;

			if( null == ( that = obj as FeatureSet ) )
			{
				throw new ArgumentException( "Object is not a Features" );
			}

			// Either set holding FeatureConstants.All flips the subset ordering. When only one of
			// the two holds it, no branch assigns retVal, so the sets count as incomparable.
			bool thisContainsFeaturesKey = Contains( FeatureConstants.All );
			bool thatContainsFeaturesKey = that.Contains( FeatureConstants.All );

			if( SetEquals( that ) )
			{
				retVal = 0;
			}
			else if( !thisContainsFeaturesKey && !thatContainsFeaturesKey ) 
			{
				// neither set contains 0 - validate the subset/superset inclusion
				if( IsSubsetOf( that ) )
				{
					// Without FeatureConstants.All the smaller set ranks lower: {3} against {3,7}
					// gives -1.
					retVal = -1;
				}
				else if( that.IsSubsetOf( this ) )
				{
					retVal = 1;
				}
			}
			else if( thisContainsFeaturesKey ) 
			{
				// both sets contain 0, validate the subset/superset inclusion
				if( thatContainsFeaturesKey )
				{
					// With FeatureConstants.All in both, the smaller set ranks higher: {All}
					// against {All,5} gives +1.
					if( IsSubsetOf( that ) )
					{
						retVal = 1;
					}
					else if( that.IsSubsetOf( this ) )
					{
						retVal = -1;
					}
				}
			}
			
			// This also rejects two empty sets, even though SetEquals found them equal, so an
			// empty set never compares.
			if( (int.MinValue == retVal) || (0 == Count) || (0 == that.Count) )
			{
				throw new ArgumentException( "Features can not be compared." );
			}

			return retVal;
		}

		/// <summary>
		/// Returns a string containing the supported platform 
		/// and the feature set
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.AppendFormat( "[{0} :" , Platform.ToString() );
			// Features are written in hash-set order, not sorted; use FeatureArray where order
			// matters.
			foreach( int x in this )
			{
				builder.AppendFormat( " {0}" , x );
			}
			builder.Append( " ]" );

			return builder.ToString();
		}

	}
}
