using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;
using DrariVan.Lic.Interop;

namespace DrariVan.Lic
{
	/// <summary>
	/// Every public method here picks registry views from the OS version and process bitness before
	/// touching HKEY_CLASSES_ROOT or HKEY_LOCAL_MACHINE.
	/// </summary>
	public class LicenseRegistryManager
	{
		/// <summary>
		/// Registry key for eval access key
		/// </summary>
		private static readonly string EvalAccessKeyRegKey = @"CLSID\{09DD16A1-D607-4069-A56E-1FBE8BAA5861}";

		/// <summary>
		/// Base registry key for license keys
		/// </summary>
		private static readonly string LicenseKeyBaseRegKey = @"SOFTWARE\Drarivan\Licensing";

		/// <summary>
		/// Default solution name for license key if none is explicitly set
		/// </summary>
		private static readonly string LicenseKeyDefaultSolutionName = @"Drarivan";

		#region Access Key Functions

		///<summary>
		///Write the eval access key for the specified product
		///</summary>
		public static void WriteAccessKey( LicenseDescriptor licenseDescriptor , string accessKey )
		{
			string regValueName = licenseDescriptor.GetDescription();

			OperatingSystem osInfo = Environment.OSVersion;
			// Windows NT 5.0 gets no view flag added to the access mask; every other version names
			// the 64-bit and/or 32-bit view explicitly.
			bool isWindows2000 = ( ( osInfo.Platform == PlatformID.Win32NT ) && ( osInfo.Version.Major == 5 ) && ( osInfo.Version.Minor == 0 ) );

			if( isWindows2000 )
			{
				WriteAccessKey( regValueName, accessKey, (InteropRegistrySAMs)0 );
			}
			else
			{
				// Pointer size 8 means a 64-bit process, which writes both views; a 32-bit process
				// writes only the 32-bit view. If the 64-bit write throws, the 32-bit write is not
				// attempted.
				if( IntPtr.Size == 8 )
				{
					//first try WOW64_64
					WriteAccessKey( regValueName, accessKey, InteropRegistrySAMs.WOW64_64Key );
				}
				//always try WOW64_32 on either OS, 32 bit or 64 bit
				WriteAccessKey( regValueName, accessKey, InteropRegistrySAMs.WOW64_32Key );
			}
		}

		private static void WriteAccessKey( string regValueName, string accessKey, InteropRegistrySAMs samDesired )
		{
			using( InteropRegistryKey rootKey = new InteropRegistryKey( InteropRegistryNode.ClassesRoot, InteropRegistrySAMs.Write | samDesired ) )
			{
				try
				{
					// The CLSID key is opened, not created, so it has to exist already.
					using( InteropRegistryKey regKey = rootKey.OpenSubKey( EvalAccessKeyRegKey ) )
					{
						regKey.SetValue( regValueName, accessKey );
					}
				}
				catch( Exception e )
				{
					// Any failure here surfaces as an AccuResException with
					// ERR_REGISTRY_ACCESS_ERROR and the cause attached.
					throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR, e: e );
				}
			}
		}

		#endregion

		#region License Key Functions

		///<summary>
		///Add the license key for the specified solution
		///</summary>
		public static void WriteLicenseKey( LicenseDescriptor licenseDescriptor , string licenseKey )
		{
			string solutionName = LicenseKeyDefaultSolutionName;
			string valueName = licenseDescriptor.GetDescription();

			WriteLicenseKey( solutionName, valueName, licenseKey );
		}

		private static void WriteLicenseKey( string subKeyName , string valueName , string licenseKey )
		{
			OperatingSystem osInfo = Environment.OSVersion;
			bool isWindows2000 = ( ( osInfo.Platform == PlatformID.Win32NT ) && ( osInfo.Version.Major == 5 ) && ( osInfo.Version.Minor == 0 ) );

			if( isWindows2000 )
			{
				WriteLicenseKey( subKeyName, valueName, licenseKey, (InteropRegistrySAMs)0 );
			}
			else
			{
				if( IntPtr.Size == 8 )
				{
					//first try WOW64_64
					WriteLicenseKey( subKeyName, valueName, licenseKey, InteropRegistrySAMs.WOW64_64Key );
				}
				//always try WOW64_32 on either OS, 32 bit or 64 bit
				WriteLicenseKey( subKeyName, valueName, licenseKey, InteropRegistrySAMs.WOW64_32Key );
			}
		}

		private static void WriteLicenseKey( string subKeyName , string valueName , string licenseKey , InteropRegistrySAMs samDesired )
		{
			// The path is relative to HKEY_LOCAL_MACHINE, e.g.
			// SOFTWARE\Drarivan\Licensing\Drarivan for the default solution.
			string regValueName = string.Format( "{0}\\{1}", LicenseKeyBaseRegKey , subKeyName );

			using( InteropRegistryKey rootKey = new InteropRegistryKey( InteropRegistryNode.LocalMachine , InteropRegistrySAMs.Write | samDesired ) )
			{
				try
				{
					using( InteropRegistryKey regKey = rootKey.CreateSubKey( regValueName ) )
					{
						if( null == regKey )
						{
							// This is thrown inside the try, so the catch below wraps it again as
							// the inner exception.
							throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR );
						}

						regKey.SetValue( valueName , licenseKey );
					}
				}
				catch( Exception e )
				{
					throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR , e: e );
				}
			}
		}

		///<summary>
		///Get the license key for the specified product
		///</summary>
		public static string[] GetLicenseKey( LicenseDescriptor licenseDescriptor )
		{
			string solutionName = LicenseKeyDefaultSolutionName;
			string valueName = licenseDescriptor.GetDescription();

			return GetLicenseKey( solutionName , valueName );
		}

		/// <summary>
		/// Gets the license key.
		/// </summary>
		/// <param name="subKeyName">Name of the sub key.</param>
		/// <param name="valueName">Name of the value.</param>
		private static string[] GetLicenseKey( string subKeyName , string valueName )
		{
			List<string> licenseKeys = new List<string>();

			OperatingSystem osInfo = Environment.OSVersion;
			bool isWindows2000 = ( ( osInfo.Platform == PlatformID.Win32NT ) && ( osInfo.Version.Major == 5 ) && ( osInfo.Version.Minor == 0 ) );

			if( isWindows2000 )
			{
				string licenseKey = GetLicenseKey( subKeyName, valueName, (InteropRegistrySAMs)0 );
				if( !string.IsNullOrEmpty( licenseKey ) )
				{
					licenseKeys.Add( licenseKey );
				}
			}
			else
			{
				// This stays empty in a 32-bit process, so only the 32-bit result can be added.
				string licenseKey64 = "";
				string licenseKey32 = "";

				if( IntPtr.Size == 8 )
				{
					//first try WOW64_64
					licenseKey64 = GetLicenseKey( subKeyName, valueName, InteropRegistrySAMs.WOW64_64Key );
				}

				//always try WOW64_32 on either OS, 32 bit or 64 bit
				licenseKey32 = GetLicenseKey( subKeyName, valueName, InteropRegistrySAMs.WOW64_32Key );

				//now make sure we return the license key, giving precedence to the 64-bit key
				if( !string.IsNullOrEmpty( licenseKey64 ) )
				{
					// The 64-bit view comes first, then the 32-bit one. Empty or missing values
					// are dropped, so the array may be empty or hold the same key twice.
					licenseKeys.Add( licenseKey64 );
				}
				if( !string.IsNullOrEmpty( licenseKey32 ) )
				{
					licenseKeys.Add( licenseKey32 );
				}
			}

			return licenseKeys.ToArray();
		}

		/// <summary>
		/// Gets the license key.
		/// </summary>
		/// <param name="subKeyName">Name of the sub key.</param>
		/// <param name="valueName">Name of the value.</param>
		/// <param name="samDesired">The sam desired.</param>
		private static string GetLicenseKey( string subKeyName , string valueName , InteropRegistrySAMs samDesired )
		{
			string value = "";

			using( InteropRegistryKey rootKey = new InteropRegistryKey( InteropRegistryNode.LocalMachine , InteropRegistrySAMs.Read | samDesired ) )
			{
				try
				{
					using( InteropRegistryKey regKey = rootKey.OpenSubKey( LicenseKeyBaseRegKey + @"\" + subKeyName ) )
					{
						if( null == regKey )
						{
							// A missing subkey yields null, which the caller treats the same as an
							// empty value.
							return null;
						}

						value = regKey.GetValue( valueName );

					}
				}
				catch( Win32Exception w )
				{
					throw new AccuResException( AccuResult.ERR_REGISTRY_ACCESS_ERROR , w );
				}
			}

			return value;
		}

		/// <summary>
		/// Delete the license key for the specified product
		/// </summary>
		public static void DeleteLicenseKey( LicenseDescriptor licenseDescriptor )
		{
			string solutionName = LicenseKeyDefaultSolutionName;
			string valueName = licenseDescriptor.GetDescription();
			
			DeleteLicenseKey( solutionName , valueName );
		}

		private static void DeleteLicenseKey( string subKeyName, string valueName )
		{
			OperatingSystem osInfo = Environment.OSVersion;
			bool isWindows2000 = ( ( osInfo.Platform == PlatformID.Win32NT ) && ( osInfo.Version.Major == 5 ) && ( osInfo.Version.Minor == 0 ) );

			if( isWindows2000 )
			{
				DeleteLicenseKey( subKeyName, valueName, (InteropRegistrySAMs)0 );
			}
			else
			{
				if( IntPtr.Size == 8 )
				{
					//first try WOW64_64
					DeleteLicenseKey( subKeyName, valueName, InteropRegistrySAMs.WOW64_64Key );
				}
				//always try WOW64_32 on either OS, 32 bit or 64 bit
				DeleteLicenseKey( subKeyName, valueName, InteropRegistrySAMs.WOW64_32Key );
			}
		}

		/// <summary>
		/// Deletes the license key.
		/// </summary>
		/// <param name="subKeyName">Name of the sub key.</param>
		/// <param name="valueName">Name of the value.</param>
		/// <param name="samDesired">The sam desired.</param>
		private static void DeleteLicenseKey( string subKeyName , string valueName , InteropRegistrySAMs samDesired )
		{
			using( InteropRegistryKey rootKey = new InteropRegistryKey( InteropRegistryNode.LocalMachine , InteropRegistrySAMs.Write | samDesired ) )
			{
				try
				{
					using( InteropRegistryKey regKey = rootKey.OpenSubKey( LicenseKeyBaseRegKey + @"\" + subKeyName ) )
					{
						if( null == regKey )
						{
							// A missing subkey is not an error, so deleting does nothing.
							return;
						}

						regKey.DeleteValue( valueName );
					}
				}
				catch( Win32Exception w )
				{
					throw new AccuResException( AccuResult.ERR_REGISTRY_ACCESS_ERROR, w );
				}
			}
		}

		#endregion

		#region ImageGear Registry Keys

		private static readonly string ImGearRootDirRegistryKey = "SOFTWARE\\DrariVan\\ImageGear";
		private static readonly string ImGearRootDirRegistryValue = "RootDir";

		public static string GetImageGearRootDirectory( string versionSubKey )
		{
			string rootDir = "";
			OperatingSystem osInfo = Environment.OSVersion;
			bool isWindows2000 = ( ( osInfo.Platform == PlatformID.Win32NT ) && ( osInfo.Version.Major == 5 ) && ( osInfo.Version.Minor == 0 ) );

			if( isWindows2000 )
			{
				rootDir = GetImageGearRootDirectory( versionSubKey, (InteropRegistrySAMs)0 );
			}
			else
			{
				if( IntPtr.Size == 8 )
				{
					//for a 64-bit OS, first try WOW64_64
					rootDir = GetImageGearRootDirectory( versionSubKey, InteropRegistrySAMs.WOW64_64Key );
				}
				// Unlike license keys, the 32-bit view is read only when the 64-bit view gave null
				// or empty, so a 64-bit value wins outright.
				if( string.IsNullOrEmpty( rootDir ) )
				{
					//check the WOW64_32 key for either a 32-bit OS or 64-bit OS
					rootDir = GetImageGearRootDirectory( versionSubKey, InteropRegistrySAMs.WOW64_32Key );
				}
			}

			return rootDir;
		}

		private static string GetImageGearRootDirectory( string versionSubKey, InteropRegistrySAMs samDesired )
		{
			string rootDir = "";

			using( InteropRegistryKey rootKey = new InteropRegistryKey( InteropRegistryNode.LocalMachine, InteropRegistrySAMs.Read | samDesired ) )
			{
				try
				{
					using( InteropRegistryKey regKey = rootKey.OpenSubKey( ImGearRootDirRegistryKey + @"\" + versionSubKey ) )
					{
						if( null == regKey )
						{
							return null;
						}

						rootDir = regKey.GetValue( ImGearRootDirRegistryValue );

					}
				}
				catch( Win32Exception w )
				{
					throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR , e: w );
				}
			}

			return rootDir;
		}

		private static readonly string ImGearTypeRegistryValue = "Type";

		public static string GetImageGearType( string versionSubKey )
		{
			string type = "";
			OperatingSystem osInfo = Environment.OSVersion;
			bool isWindows2000 = ( ( osInfo.Platform == PlatformID.Win32NT ) && ( osInfo.Version.Major == 5 ) && ( osInfo.Version.Minor == 0 ) );

			if( isWindows2000 )
			{
				type = GetImageGearType( versionSubKey, (InteropRegistrySAMs)0 );
			}
			else
			{
				if( IntPtr.Size == 8 )
				{
					//for a 64-bit OS, first try WOW64_64
					type = GetImageGearType( versionSubKey, InteropRegistrySAMs.WOW64_64Key );
				}
				if( string.IsNullOrEmpty( type ) )
				{
					//check the WOW64_32 key for either a 32-bit OS or 64-bit OS
					type = GetImageGearType( versionSubKey, InteropRegistrySAMs.WOW64_32Key );
				}
			}

			return type;
		}
		private static string GetImageGearType( string versionSubKey , InteropRegistrySAMs samDesired )
		{
			string type = "";

			using( InteropRegistryKey rootKey = new InteropRegistryKey( InteropRegistryNode.LocalMachine , InteropRegistrySAMs.Read | samDesired ) )
			{
				try
				{
					// Type is read from the same key as RootDir; only the value name differs.
					using( InteropRegistryKey regKey = rootKey.OpenSubKey( ImGearRootDirRegistryKey + @"\" + versionSubKey ) )
					{
						if( null == regKey )
						{
							return null;
						}

						type = regKey.GetValue( ImGearTypeRegistryValue );

					}
				}
				catch( Win32Exception w )
				{
					throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR , e: w );
				}
			}

			return type;
		}

		#endregion

		#region Registry Functions

		/// <summary>
		/// Reads the registry value.
		/// </summary>
		/// <param name="rootKey">The root key.</param>
		/// <param name="keyPath">The key path.</param>
		/// <param name="keyName">Name of the key.</param>
		/// <param name="valueType">Type of the value.</param>
		/// <param name="keyValue">The key value.</param>
		/// <param name="regKey">The reg key.</param>
		static AccuResult ReadRegistryValue( RegistryKey rootKey , string keyPath , string keyName , Type valueType , out object keyValue , out RegistryKey regKey )
		{
			// Walks keyPath from rootKey one backslash-separated part at a time. If every part
			// exists and keyName holds a usable value, it returns LicenseKeyRead with the value in
			// keyValue and regKey left null. Otherwise it creates any missing parts, opens the
			// last key writable, hands it out through regKey for the caller to close, and returns
			// LicenseKeyNotRead. Exceptions inside the walk come back as results.
			RegistryKey previousKey = null;
			RegistryKey currentKey = null;
			RegistryKey newRegKey = null;
			string[] keyPathParts;
			// Once one part is missing, every later part is missing too, so the loop switches to
			// creating.
			bool create = false;
			int i = 0;

			keyValue = null;
			regKey = null;

			try
			{
				keyPathParts = keyPath.Split( new char[] { '\\' } );
				currentKey = rootKey;

				for( i = 0; i < keyPathParts.Length; ++i )
				{
					if( create )
					{
						newRegKey = currentKey.CreateSubKey( keyPathParts[i] );
						if( null == newRegKey )
						{
							throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR );
						}
						currentKey.Close();
						currentKey = newRegKey;
						newRegKey = null;
					}
					else
					{
						newRegKey = currentKey.OpenSubKey( keyPathParts[i] );
						if( null == newRegKey )
						{
							// At the first part there is no parent to reopen, so the part is
							// created directly under rootKey.
							if( 0 == i )//can't ever go back up this far...
							{
								newRegKey = currentKey.CreateSubKey( keyPathParts[0] );
								if( null == newRegKey )
								{
									throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR );
								}
								currentKey.Close();
								currentKey = newRegKey;
								newRegKey = null;
							}
							else
							{
								currentKey.Close();
                                currentKey = null;

                                // currentKey was opened read-only, so its parent reopens it
                                // writable before the missing child can be created under it.
                                newRegKey = previousKey.OpenSubKey( keyPathParts[i - 1] , true );
								if( null == newRegKey )
								{
									throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR );
								}
								previousKey.Close();
								previousKey = null;

								currentKey = newRegKey.CreateSubKey( keyPathParts[i] );
								if( null == currentKey )
								{
									throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR );
								}
								newRegKey.Close();
								newRegKey = null;
							}
							create = true;
						}
						else if( i == ( keyPathParts.Length - 1 ) )//check whatever's in the key
						{
							// At index 0 previousKey is still null.
							if( 0 != i )
							{
								previousKey.Close();
								previousKey = null;
							}

							keyValue = newRegKey.GetValue( keyName );
							// With no valueType, an absent value counts as read and comes back as
							// "". A present value is discarded, and the key is reopened writable
							// as if the value were missing.
							if( null == valueType )
							{
								// return value
								if( null == keyValue )
								{
									// if keyvalue is nullptr, it was either a type that couldn't be converted
									// to (which should never happen if callers are using natural method signatures)
									// OR it was requested a string and the key was empty
									keyValue = "";

									currentKey.Close();
									newRegKey.Close();
									return new AccuResult( AccuRes.LicenseKeyRead );
								}
								else
								{
									keyValue = null;
								}
							}

							if( null != keyValue )
							{
								try
								{
									// these casts shouldn't fail since we're protecting with if statements
									// but let's be safe anyway
									if( valueType.Equals( typeof( Int64 ) ) )
									{
										// An unparsable string, or an empty string when a string
										// is asked for, leaves keyValue null and falls through to
										// the writable reopen.
										keyValue = Int64.Parse( (string)keyValue );
									}
									if( valueType.Equals( typeof( string ) ) && ( ( (string)keyValue ).Equals( "" ) ) )
									{
										keyValue = null;
									}
								}
								catch
								{
									keyValue = null;
								}
							}

							if( null != keyValue )
							{
								currentKey.Close();
								newRegKey.Close();
								return new AccuResult( AccuRes.LicenseKeyRead );
							}

							newRegKey.Close();
							newRegKey = null;

							// The last key is reopened writable from its parent so the caller can
							// store the value.
							newRegKey = currentKey.OpenSubKey( keyPathParts[i] , true );
							if( null == newRegKey )
							{
								throw new AccuResException( accResExcCode: AccuResult.ERR_REGISTRY_ACCESS_ERROR );
							}
							currentKey.Close();
							currentKey = newRegKey;
						}
						else//this is one of the middle keys in the hierarchy
						{
							if( null != previousKey )
							{
								previousKey.Close();
							}
							previousKey = currentKey;
							currentKey = newRegKey;
							newRegKey = null;
						}
					}
				}
				// Ownership of currentKey passes to the caller through regKey.
				regKey = currentKey;

				return new AccuResult( AccuRes.LicenseKeyNotRead );
			}
			catch( Exception e )
			{
				// Closes whichever of the three keys are still open, each exactly once.
				if( null == previousKey )
				{
					if( null == currentKey )
					{
						if( null != newRegKey )
						{
							newRegKey.Close();
						}
					}
					else
					{
						if( null == newRegKey )
						{
							currentKey.Close();
						}
						else
						{
							newRegKey.Close();
							currentKey.Close();
						}
					}
				}
				else
				{
					if( null == currentKey )
					{
						if( null == newRegKey )
						{
							previousKey.Close();
						}
						else
						{
							newRegKey.Close();
							previousKey.Close();
						}
					}
					else
					{
						if( null == newRegKey )
						{
							currentKey.Close();
							previousKey.Close();
						}
						else
						{
							newRegKey.Close();
							currentKey.Close();
							previousKey.Close();
						}
					}
				}

				// An AccuResException keeps its own result; anything else maps to
				// LicenseKeyReadFailure.
				return ( e is AccuResException )
						   ? ( (AccuResException)e ).AccuRes
						   : new AccuResult( accuResult: AccuRes.LicenseKeyReadFailure );
			}
		}

		#endregion
	}
}
