using System;

namespace DrariVan.Lic
{
    /// <summary>
    /// Legt fest an wen die Pool-Ablaufmeldung gesendet werden soll.
    /// </summary>
    public enum NotifMode : Int16
    {
        NONE                = 0,      // An keinen
        CUSTOMER            = 1,      // Nur an Kunden
        DRARIVAN            = 2,      // Nur an den Hersteller
        /// <summary>
        /// This equals CUSTOMER plus DRARIVAN, although the enum is not marked Flags.
        /// </summary>
        CUSTOMER_DRARIVAN   = 3        // An Kunden und den Hersteller
    }
}
