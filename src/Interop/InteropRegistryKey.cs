using System;
using Microsoft.Win32;

namespace DrariVan.Lic.Interop
{
    /// <summary>
    /// A registry key opened in the registry view that the SAM access options select
    /// </summary>
    public class InteropRegistryKey : IDisposable
    {
        private RegistryKey key;
        private bool writable;

        private InteropRegistryKey( RegistryKey key, bool writable )
        {
            this.key = key;
            this.writable = writable;
        }

        /// <summary>
        /// Opens a root node; the WOW64 bits of the SAM select the 64-bit or 32-bit view,
        /// and SetValue access makes its subkeys writable
        /// </summary>
        public InteropRegistryKey( InteropRegistryNode node, InteropRegistrySAMs samDesired )
        {
            RegistryView view = RegistryView.Default;
            // The 64-bit flag is tested first. If both WOW64 bits are set the 64-bit view wins,
            // and with neither the process default view is used.
            if ( 0 != ( samDesired & InteropRegistrySAMs.WOW64_64Key ) )
                view = RegistryView.Registry64;
            else if ( 0 != ( samDesired & InteropRegistrySAMs.WOW64_32Key ) )
                view = RegistryView.Registry32;

            this.key = RegistryKey.OpenBaseKey( (RegistryHive)node, view );
            // Only SetValue access makes the key writable, and this flag is handed on to every
            // subkey opened through this wrapper.
            this.writable = 0 != ( samDesired & InteropRegistrySAMs.SetValue );
        }

        public InteropRegistryKey OpenSubKey( string name )
        {
            RegistryKey subKey = key.OpenSubKey( name, writable );
            // A missing subkey comes back as null rather than as a wrapper around null.
            return ( null == subKey ) ? null : new InteropRegistryKey( subKey, writable );
        }

        public InteropRegistryKey CreateSubKey( string name )
        {
            RegistryKey subKey = key.CreateSubKey( name );
            return ( null == subKey ) ? null : new InteropRegistryKey( subKey, writable );
        }

        public void SetValue( string name, string value )
        {
            key.SetValue( name, value );
        }

        public string GetValue( string name )
        {
            // A missing value and a value that is not a string both come back as null.
            return key.GetValue( name ) as string;
        }

        public void DeleteValue( string name )
        {
            // false makes a missing value a no-op instead of an exception.
            key.DeleteValue( name, false );
        }

        public void Dispose()
        {
            // Subkeys returned by OpenSubKey and CreateSubKey hold their own handles and need
            // their own Dispose.
            key.Close();
        }
    }
}
