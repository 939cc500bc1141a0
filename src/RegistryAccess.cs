/*
 * Walks a backslash-separated key path below a given root key, creating missing parts, and either
 * returns a typed value or hands back an open writable key. When every part exists and the last
 * holds a usable value, the value is returned with REGISTRY_VALUE_FOUND and no key is handed out.
 * When a part is missing, or the value is absent, empty or unconvertible, the path is created or
 * reopened writable and regKey receives the open key with REGISTRY_KEY_OPENED. Any failure closes
 * the open keys and returns an error result instead of throwing.
 */
using System;
using Microsoft.Win32;

namespace DrariVan.Lic
{
    public class RegistryAccess
    {
        /// <summary>
        /// Passed into error results to mark this class as their source.
        /// </summary>
        static Type clsType = typeof( RegistryAccess );

        /// <summary>
        /// On REGISTRY_KEY_OPENED the caller owns regKey and must close it; on REGISTRY_VALUE_FOUND
        /// regKey stays null.
        /// </summary>
        public static AccuResult
        ReadRegistryValue( RegistryKey rootKey,
                           string keyPath,
                           string keyName,
                           Type valueType,
                           out object keyValue,
                           out RegistryKey regKey )
        {
            // Three handles walk down the path: oldKeyObj is the grandparent, parentKeyObj the key
            // reached so far, keyObj the child being opened.
            RegistryKey oldKeyObj = null;
            RegistryKey parentKeyObj = null;
            RegistryKey keyObj = null;
            Int32 i;

            keyValue = null;
            regKey = null;
            try
            {
                String[] pathInfo = keyPath.Split( new char[] { '\\' } );
                // Once a part is missing, every later part is created instead of opened.
                bool createMode = false;

                // Keys are first opened read-only; they are reopened writable only when something
                // must be created or overwritten.
                parentKeyObj = rootKey;		// ggf. existiert der Schlüssel bereits (in Win98)
                for ( i = 0; i < pathInfo.Length; i++ )
                {
                    if ( createMode )
                    {
                        // Each created key becomes the new parent and the previous one is closed,
                        // so only one handle stays open in create mode.
                        keyObj = parentKeyObj.CreateSubKey( pathInfo[ i ] );
                        if ( null == keyObj )
                            throw new AccuResException( new AccuResult( clsType, AccuResult.ERR_REGISTRY_ACCESS_ERROR, 10 ) );
                        parentKeyObj.Close();
                        parentKeyObj = keyObj;
                        keyObj = null;
                        continue;
                    }

                    keyObj = parentKeyObj.OpenSubKey( pathInfo[ i ] );
                    if ( null == keyObj )			// Schlüssel existiert noch nicht
                    {
                        // A missing first part is created directly under the root key.
                        if ( 0 == i )
                        {
                            keyObj = parentKeyObj.CreateSubKey( pathInfo[ 0 ] );
                            if ( null == keyObj )
                                throw new AccuResException( new AccuResult( clsType, AccuResult.ERR_REGISTRY_ACCESS_ERROR, 20 ) );
                            parentKeyObj.Close();
                            parentKeyObj = keyObj;
                            keyObj = null;
                        }
                        else
                        {
                            // For a deeper missing part the read-only parent is closed and
                            // reopened writable from the grandparent, then the missing child is
                            // created under it; for "A\B\C" with B missing, A is reopened writable
                            // and B is created.
                            parentKeyObj.Close();
                            parentKeyObj = null;
                            keyObj = oldKeyObj.OpenSubKey( pathInfo[ i - 1 ], true );
                            if ( null == keyObj )
                                throw new AccuResException( new AccuResult( clsType, AccuResult.ERR_REGISTRY_ACCESS_ERROR, 30 ) );
                            oldKeyObj.Close();
                            oldKeyObj = null;
                            parentKeyObj = keyObj.CreateSubKey( pathInfo[ i ] );
                            if ( null == parentKeyObj )
                                throw new AccuResException( new AccuResult( clsType, AccuResult.ERR_REGISTRY_ACCESS_ERROR, 40 ) );
                            keyObj.Close();
                            keyObj = null;
                        }
                        // Any later parts are now created, and the loop ends with the newly
                        // created key as regKey.
                        createMode = true;
                        continue;
                    }

                    // den Wert holen
                    if ( i == pathInfo.Length - 1 )
                    {
                        // At i 0 oldKeyObj is still null, so only deeper paths have a grandparent
                        // to close.
                        if ( 0 != i )
                        {
                            oldKeyObj.Close();
                            oldKeyObj = null;
                        }
                        keyValue = keyObj.GetValue( keyName );
                        // With no valueType, an absent value counts as found and is reported as an
                        // empty string, while a present value is cleared so the key is reopened
                        // writable below.
                        if ( null == valueType )
                        {
                            if ( null == keyValue )
                            {
                                keyValue = "";
                                parentKeyObj.Close();
                                keyObj.Close();
                                return new AccuResult( AccuResult.REGISTRY_VALUE_FOUND );
                            }
                            else
                            {
                                keyValue = null;
                            }
                        }
                        if ( null != keyValue )
                        {	// alles okay
                            try
                            {
                                // Int64 values are expected as text, so "42" becomes 42L; a value
                                // of any other stored type fails the cast and is caught.
                                if ( valueType.Equals( typeof( Int64 ) ) )
                                {
                                    keyValue = Int64.Parse( (string)keyValue );
                                }
                                // An empty string is treated like a missing value.
                                if ( valueType.Equals( typeof( string ) ) &&
                                     (string)keyValue == "" )
                                {
                                    keyValue = null;
                                }
                            }
                            catch
                            {
                                // Any conversion failure is handled like a missing value, so the
                                // key is reopened for writing rather than reporting an error.
                                keyValue = null;
                            }
                        }
                        if ( null != keyValue )
                        {	// alles okay
                            parentKeyObj.Close();
                            keyObj.Close();
                            return new AccuResult( AccuResult.REGISTRY_VALUE_FOUND );
                        }
                        else
                        {
                            // den letzten Schlüssel überschreiben
                            keyObj.Close();
                            keyObj = null;
                            keyObj = parentKeyObj.OpenSubKey( pathInfo[ i ], true );
                            if ( null == keyObj )
                                throw new AccuResException( new AccuResult( clsType, AccuResult.ERR_REGISTRY_ACCESS_ERROR, 50 ) );
                            parentKeyObj.Close();
                            parentKeyObj = keyObj;
                            continue;
                        }
                    }

                    // When moving one level down, the grandparent handle is no longer needed and
                    // is closed.
                    if ( null != oldKeyObj )
                    {
                        oldKeyObj.Close();
                    }
                    oldKeyObj = parentKeyObj;
                    parentKeyObj = keyObj;
                    keyObj = null;
                }
                // Reached only when the path was created or the value needs writing; the open key
                // is handed to the caller.
                regKey = parentKeyObj;
                return new AccuResult( AccuResult.REGISTRY_KEY_OPENED );
            }
            catch ( Exception e )
            {
                if ( null != oldKeyObj )
                {
                    oldKeyObj.Close();
                }
                if ( null != parentKeyObj )
                {
                    parentKeyObj.Close();
                }
                if ( null != keyObj )
                {
                    keyObj.Close();
                }
                AccuResult res;
                // Errors raised above keep their own result; any other exception, such as a
                // missing permission, becomes a generic registry access error.
                if ( e is AccuResException )
                    res = ( (AccuResException)e ).AccuRes;
                else
                    res = new AccuResult( clsType, AccuResult.ERR_REGISTRY_ACCESS_ERROR, 60 );
                return res;
            }
        }
    }
}
