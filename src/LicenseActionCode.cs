using System;

namespace DrariVan.Lic
{
    /// <summary>
    /// This enumeration is used to record a license's history.  Each time an action takes place on a license, a 
    ///  corresponding entry is made into the LicenseHistory table in the Licensing Database.
    /// </summary>
    public enum LicenseActionCode : Int16
    {	// erstellt                            
        /// <summary>
        /// Codes start at 1, so zero names no action; keep existing numbers fixed so that recorded
        /// history does not change meaning.
        /// </summary>
        CREATED                 = 1,
        // Lic-Key nach Komponentenprofil generiert
        LIC_KEY_GENERATED       = 2,
        // Eval-Extension gewährt
        EVAL_EXTENSION_GRANTED  = 3,
        // Eval-Extension abgelehnt
        EVAL_EXTENSION_DENIED   = 4,
        // Del.-Auth. f. Umgebungsparameter entzogen
        ENV_PARAMS_DEL_AUTHORIZED = 5,
        // Markierung als veraltet durch Kunde
        MARKED_OBSOLETE         = 6,
        // Markierung als veraltet durch Kunde entfernt
        UNMARKED_OBSOLETE       = 7,
        // Grace-Key nach Komponentenprofil generiert
        GRACE_KEY_GENERATED     = 8,
        // Lizenz verschoben
        LICENSE_TRANSFERRED = 9,
        //max nodes for multi-node locking increased - since 1.0.29 (0.1)
        LICENSE_NODEMAX_INCREASED = 10
    }
}
