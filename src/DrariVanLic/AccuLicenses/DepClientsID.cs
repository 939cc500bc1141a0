/*
 * Each constant is an identifier string for one deployment client kind. Const strings are copied
 * into every caller at compile time, so changing a value only reaches callers after they are
 * rebuilt.
 */
namespace DrariVan.Lic
{
    /// <summary>
    /// DepClientsID contains string IDs of deployment clients.
    /// </summary>
	public class DepClientsID
	{
		/// <summary>
		/// Hex letters differ in case between constants, so a case-sensitive comparison must use
		/// the exact casing shown.
		/// </summary>
		public const string AUTO_UTILITY_ID = "CFBDCF97-F4DE-43e3-9B15-07E457214016";
		public const string WS_DIRECT_ID = "8250F9C5-4DAC-4241-A64B-9705F0EDF03D";  // web services direct request
		public const string DPW_ID = "282D7403-EADC-448a-AA76-0ECD342D559B";
		public const string WEB_CLIENT_ID = "E7EB02D0-8DB3-4003-B2D9-6F2A3BDE7893";
		public const string WEB_USER_ID = "D632214F-EEF8-4622-82DF-EF6033308DDA";  // webusers
		public const string ULF_WIN_LM_ID = "F0AAA838-498C-43A5-AC54-4CD772D533B8";
		public const string ULF_JAVA_LM_ID = "BD081951-3363-466F-9A32-342DA3329B6C";
		public const string ADMIN_ID = "DDF9F945-A7B0-43c0-983D-A45E2C35E698";
	}
}
