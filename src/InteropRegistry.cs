using System;

namespace DrariVan.Lic
{
    #region enums
    /// <summary>
    /// Specifies the registry root node to open (HKEY)
    /// </summary>
    public enum InteropRegistryNode : uint
    {
        /// <summary>
        /// These are the Win32 predefined HKEY handle values.
        /// </summary>
        ClassesRoot = 0x80000000, // HKCR
        CurrentUser = 0x80000001, // HKCU
        LocalMachine = 0x80000002, // HKLM
    }

    /// <summary>
    /// Registry key SAM access options
    /// </summary>
    [Flags]
    public enum InteropRegistrySAMs : int
    {
        QueryValue = 0x0001,
        SetValue = 0x0002,
        CreateSubKey = 0x0004,
        EnumerateSubKeys = 0x0008,
        Notify = 0x0010,
        CreateLink = 0x0020,
        /// <summary>
        /// The WOW64 flags pick the 32- or 64-bit registry view; WOW64_Res covers both bits and is
        /// not an access right.
        /// </summary>
        WOW64_32Key = 0x0200,
        WOW64_64Key = 0x0100,
        WOW64_Res = 0x0300,

        /// <summary>
        /// Read and Execute share one value, as KEY_READ and KEY_EXECUTE do in Win32.
        /// </summary>
        Read = 0x00020019, // KEY_READ
        Write = 0x00020006, // KEY_WRITE
        Execute = 0x00020019, // KEY_EXECUTE
        AllAccess = 0x000F003F, // KEY_ALL_ACCESS
    }



    /// <summary>
    /// Assorted options for creating, opening a registry key
    /// </summary>
    [Flags]
    public enum InteropRegistryOptions : int
    {
        /// <summary>
        /// NonVolatile is zero, so HasFlag(NonVolatile) is always true; test it by equality
        /// instead.
        /// </summary>
        NonVolatile = 0x0000, // REG_OPTION_NON_VOLATILE
        Volatile = 0x0001, // REG_OPTION_VOLATILE
        CreateLink = 0x0002, // REG_OPTION_CREATE_LINK
        BackupRestore = 0x0004, // REG_OPTION_BACKUP_RESTORE
        OpenLink = 0x0008, // REG_OPEN_LINK
    }


    /// <summary>
    /// Registry key creation results
    /// </summary>
    public enum InteropRegistryResult : int
    {
        CreatedNewKey = 0x00000001,     // REG_CREATED_NEW_KEY
        OpenedExistingKey = 0x00000002,     // REG_OPENED_EXISTING_KEY
    }
    #endregion
}
