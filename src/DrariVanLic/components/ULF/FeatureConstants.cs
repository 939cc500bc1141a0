/*
 * Feature bit values: All is zero, and LZW covers bits 1 to 3.
 */
namespace DrariVan.Lic
{
	public class FeatureConstants
	{
		public const int None = ~0x7ffffffF; //-2147483648
		public const int All = 0x00000000;
		public const int Core = 0x00000001;
		public const int LZW = 0x0000000e;
	}
}
