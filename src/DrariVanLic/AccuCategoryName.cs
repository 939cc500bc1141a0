/*
 * Maps each AccuCategory value to its display text and back. GetName returns null for an unlisted
 * value, while GetPlatform falls back to NONE for any unrecognized name.
 */
namespace DrariVan.Lic
{
	/// <summary>
	/// Contains string names of categories.
	/// </summary>
	public class AccuCategoryName
	{
		public const string NONE = "None";
		public const string EVALUATION = "Evaluation";
		public const string PRODUCT = "Purchased Toolkit";
		/// <summary>
		/// PRODUCT and DEPLOYMENT display text differs from the enum member names, so converting
		/// back needs these constants rather than parsing the enum name.
		/// </summary>
		public const string DEPLOYMENT = "Installation";

		public static string GetName(AccuCategory cat)
		{
			switch(cat)
			{
			case AccuCategory.NONE:
				return NONE;
			case AccuCategory.EVALUATION:
				return EVALUATION;
			case AccuCategory.PRODUCT:
				return PRODUCT;
			case AccuCategory.DEPLOYMENT:
				return DEPLOYMENT;
			default:
				return null;
			}
		}
		/// <summary>
		/// Comparison is exact and case-sensitive, so "purchased toolkit" or null also gives NONE,
		/// the same result as "None".
		/// </summary>
		public static AccuCategory GetPlatform(string strName)
		{
			if(strName == NONE)
			{
				return AccuCategory.NONE;
			}
			else if(strName == EVALUATION)
			{
				return AccuCategory.EVALUATION;
			}
			else if(strName == PRODUCT)
			{
				return AccuCategory.PRODUCT;
			}
			else if(strName == DEPLOYMENT)
			{
				return AccuCategory.DEPLOYMENT;
			}
			return AccuCategory.NONE;
		}
	}
}
