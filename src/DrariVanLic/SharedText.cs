/*
 * Reads user-facing error strings from SharedText.xml through SharedConfig.ReadXMLData. The
 * DeplData getter rereads the file on each access, returns empty default data when the file is
 * absent and null when reading fails.
 */
using System.Xml.Serialization;

namespace DrariVan.Lic
{
	public class SharedTextDeplData
	{
		public string strErrInvalidUserName;
		public string strErrInvalidUserPassword;
	}

	public class SharedText
	{
		public static SharedTextDeplData DeplData
		{
			get
			{
				try
				{
					return (SharedTextDeplData)SharedConfig.ReadXMLData( "SharedText.xml",
                                                                         SharedConfig.XMLType.TEXT,
																		 typeof(SharedTextDeplData) );
				}
				catch
				{
					return null;
				}
			}
		}
	}
}
