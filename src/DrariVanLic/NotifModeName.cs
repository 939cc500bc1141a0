/*
 * Gives the display text for each NotifMode value, in one direction only.
 */
namespace DrariVan.Lic
{
	/// <summary>
	/// Contains string names of notification modes.
	/// </summary>
	public class NotifModeName
	{
		public const string NONE = "No notification";
		public const string CUSTOMER = "Notify customer";
		public const string DRARIVAN = "Notify Drarivan";
		public const string CUSTOMER_DRARIVAN = "Notify both customer and Drarivan";

		public static string GetName(NotifMode pnm)
		{
			switch(pnm)
			{
				case NotifMode.NONE:
					return NONE;
				case NotifMode.CUSTOMER:
					return CUSTOMER;
				case NotifMode.DRARIVAN:
					return DRARIVAN;
				case NotifMode.CUSTOMER_DRARIVAN:
					return CUSTOMER_DRARIVAN;
				// Reached for values outside the four named members, for example (NotifMode)99,
				// which returns null rather than throwing.
				default:
					return null;
			}
		}
    }
}
