namespace DrariVan.Lic
{
	/// <summary>
	/// Names the product, platform and version that a license key or access key is stored for.
	/// </summary>
	public class LicenseDescriptor
	{
		private short product;
		private short platform;
		private string version;

		public LicenseDescriptor ( short product , short platform , string version )
		{
			this.product = product;
			this.platform = platform;
			this.version = version;
		}

		/// <summary>
		/// The name of the registry value: product-platform-version
		/// </summary>
		public string GetDescription ()
		{
			// Product 3, platform 2 and version "1.0" give "3-2-1.0". Access keys and license keys
			// use this same value name.
			return string.Format( "{0}-{1}-{2}" , product , platform , version );
		}
	}
}
