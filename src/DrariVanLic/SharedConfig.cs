/*
 * Loads deployment settings from XML files under a fixed web root and exposes service constants.
 * ReadXMLData builds the file path from the root, a subfolder chosen by XMLType and the file name.
 * It deserializes the file when it exists and otherwise returns a default settings or text object.
 * DeplData calls it afresh on every access and turns any failure into null, while
 * RedirectToSSLServer reads the same file directly and sends plain-HTTP requests to the configured
 * secure server when SSL is enabled.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace DrariVan.Lic
{
	/// <summary>
	/// XmlSerializer fills these public fields; the initial values remain for any element missing
	/// from the file and for the object built when no file exists.
	/// </summary>
	public class SharedConfigDeplData
	{
		public bool UseSSL = false;
		public string WSURLMask = "http://licensing.vendor.example/v1/WS/*";
		public string EvalSrvURL = "http://licensing.vendor.example/v1/WS/1_0_12/Eval%20Service/EvalService.asmx";
		public string ProdSrvURL = "http://licensing.vendor.example/v1/WS/1_0_12/Product%20Service/ProductService.asmx";
		public string DepSrvURL = "http://licensing.vendor.example/v1/WS/1_0_12/License%20Service/LicenseService.asmx";
		/// <summary>
		/// Timeouts are kept as text and are not parsed here.
		/// </summary>
		public string LicSrv_Timeout_CreateNewLics = "300";
		public string LicSrv_Timeout_GetAccKeys = "300";
		public string LicSrv_Timeout_GenerateLicKey = "300";
		public string SSLServer = "https://licensing.vendor.example";
	}

	public class SharedConfig
	{
		public const string LicensingServiceBaseURL			= "https://licensing.vendor.example/v1/WS/1_0_12/";
		/// <summary>
		/// Rereads and deserializes the file on each access, so changes on disk take effect at
		/// once; any exception, for example from malformed XML, yields null, so callers need to
		/// check for null.
		/// </summary>
		public static SharedConfigDeplData DeplData
		{
			get 
			{
				try
				{
					return (SharedConfigDeplData)ReadXMLData( "SharedConfig.xml", XMLType.CONFIG, typeof(SharedConfigDeplData) );
				}
				catch
				{
					return null;
				}
			}
		}

		#region XMLType enum

		public enum XMLType : Int16
		{
			CONFIG	= 1,
			TEXT	= 2
		}

		public const string XMLConfig			= @"XMLConfig\";
		public const string XMLText				= @"XMLText\";
		public const string XMLRootDir			= @"C:\Inetpub\wwwroot\Licensing\";
		#endregion

		public const string EvalWebClientURL		= "https://licensing.vendor.example/v1/webevalclient/manualkey.aspx";
		public const string EvalRequestEmail		= "evalrequest@vendor.example";
		public const string EvalExtensionEmail		= "evalextension@vendor.example";
		public const string ProdWebClientURL		= "https://licensing.vendor.example/v1/webproductclient/login.aspx";

		/// <summary>
		/// Each call returns a new array of four zeros, so a caller may modify it without affecting
		/// other callers.
		/// </summary>
		public static UInt32[] DefaultSolutionKey
		{get{
				return new UInt32[ 4 ];
			}
		}

		/// <summary>
		/// Joins the platform number in decimal and the version with a hyphen: platf 3 and version
		/// "5.0" give "3-5.0".
		/// </summary>
		public static string GetIGProfEvalAttr( Int16 platf, string version )
		{
			return platf.ToString( "d" ) + "-" + version;
		}

		#region Konstanten für die Registrierung der IG-Evaluierungen
		public const string IGEvalRegURL			= "http://support.vendor.example/support/s_register.aspx";
		public const string IGEvalForgotPasswURL	= "http://support.vendor.example/support/s_forgotpassword.aspx";
		#endregion

        public static void RedirectToSSLServer( System.Web.UI.Page page )
        {
			// an unreadable settings file raises its error here; DeplData would drop it and give null
			SharedConfigDeplData deplData = (SharedConfigDeplData)ReadXMLData( "SharedConfig.xml", XMLType.CONFIG, typeof(SharedConfigDeplData) );
			// A missing file yields default data with UseSSL false, so no redirect takes place.
			if( deplData.UseSSL )
			{
				if ( !page.Request.IsSecureConnection )
				{
					//redirect to secure server
					string secureUrl = deplData.SSLServer +
										page.Request.Url.PathAndQuery;
					// The secure URL is SSLServer plus the path and query, so a request for
					// /app/a.aspx?id=7 goes to that server with /app/a.aspx?id=7 appended; passing
					// false leaves the current request running rather than ending it.
					page.Response.Redirect( secureUrl, false );
				}
			}
        }

		public static object ReadXMLData( string xmlName, SharedConfig.XMLType xmlType,
			Type type )
		{
			// Delegates with product 0.
			return ReadXMLData( xmlName, xmlType, type, 0 );
		}

		public static object ReadXMLData( string xmlName,
				SharedConfig.XMLType xmlType, Type type, Int16 product )	// 20100504 product hinzu
		{
			Object obj = null;
			string strAccessPath = XMLRootDir;
			// An xmlType outside the two members adds no subfolder, so the file is looked up
			// directly under the root.
			switch( xmlType )
			{
				case XMLType.CONFIG:
					strAccessPath += XMLConfig;
					break;
				case XMLType.TEXT:
					strAccessPath += XMLText;
					break;
			}
			strAccessPath += xmlName;
			// The serializer is built before the existence check, so a type XmlSerializer cannot
			// handle fails even when no file exists.
			XmlSerializer xmlSerializer = new XmlSerializer( type );
			if( File.Exists( strAccessPath ) )
			{
				TextReader tr = new StreamReader( strAccessPath );
				try
				{
					obj = xmlSerializer.Deserialize( tr );
				}
				finally
				{
					// Closing in finally releases the file handle even when the content does not
					// match the requested type.
					tr.Close();
				}
			}
			else
			{
				// The default object depends only on xmlType, not on the requested type; an
				// unknown xmlType leaves obj null.
				switch( xmlType )
				{
					case XMLType.CONFIG:
						obj = new SharedConfigDeplData();
						break;
					case XMLType.TEXT:
						obj = new SharedTextDeplData();
						break;
				}
			}			
			return obj;
		}

	}
}
