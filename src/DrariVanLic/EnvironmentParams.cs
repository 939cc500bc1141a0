namespace DrariVan.Lic
{
	/// <summary>
	/// Decodes the license configuration that the licensing server delivers.
	/// </summary>
	public class EnvironmentParams
	{
		/// <summary>
		/// Returns the text of a base64-encoded license configuration, or an empty string
		/// when it can't be decoded.
		/// </summary>
		public static string Decrypt(string licenseConfiguration)
		{
			return EncodingHelper.base64Decode(licenseConfiguration);
		}
	}
}
