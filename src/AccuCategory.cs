using System;

namespace DrariVan.Lic
{
    /// <summary>
    /// Lizenztypen für die Zuordnung von Lizenzen in der
    ///  Ergebnisliste des Service.
    /// </summary>
    public enum AccuCategory : Int16
    {	// Kategorie der Lizenz
        /// <summary>
        /// Zero means no category, so an unset value reads as NONE.
        /// </summary>
        NONE = 0,			// keine Kategorie
        EVALUATION = 1,	// Evaluierung
        PRODUCT = 2,		// Produktlizenz
        DEPLOYMENT = 3,	// Deploymentlic
    }
}
