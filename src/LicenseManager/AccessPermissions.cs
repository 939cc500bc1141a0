/*
 * Probes whether the running code holds network-connect, all-windows UI and full registry
 * permissions, demanding only the ones a bit mask selects. It reports each denied permission by
 * name in a comma-separated string, which is empty when everything selected was granted.
 */
using System.Security.Permissions;
using System.Web;
using System.Net;
using System.Text.RegularExpressions;

namespace DrariVan.Lic
{
    #region class AccessPermissions

    /// <summary>
    /// This class incapsulates the code which checks if we have required
    /// CAS (internet/UI) and non-CAS (registry) permissions.
    /// </summary>
    public class AccessPermissions
    {
        /// <summary>
        /// Bit flags for permMode, combined with OR: 5 asks for the Internet and registry checks,
        /// and 7 asks for all three.
        /// </summary>
        public const int PERM_INET		= 1;
        public const int PERM_UI		= 2;
        public const int PERM_REGISTRY	= 4;
       
        public static string Check(int permMode, string prmINet, string prmReg)
        {
            string err = "";

            try
            {
                if ((permMode & PERM_INET) != 0)
                {
                    Regex myRegex = new Regex(prmINet);
                    WebPermission myPermission = new WebPermission(NetworkAccess.Connect, myRegex);
                    try{myPermission.Demand();}
                    catch(System.Security.SecurityException){err += ", Internet";}
                }

                if ((permMode & PERM_UI) != 0)
                {
                    UIPermission win = new UIPermission(UIPermissionWindow.AllWindows);
                    try{win.Demand();}
                    catch(System.Security.SecurityException){err += ", UI";}
                }

                if ((permMode & PERM_REGISTRY) != 0)
                {
                    RegistryPermission rp = 
                        new RegistryPermission(RegistryPermissionAccess.AllAccess, prmReg);
                    try{rp.Demand();}
                    catch(System.Security.SecurityException){err += ", registry";}
                }
            }
            catch
            {
                // Any failure other than a denied demand lands here, such as an invalid or null
                // prmINet pattern. It skips the remaining checks and is reported as "memory".
                err += ", memory";
            }

            // Each entry was prefixed with ", ", so dropping two characters turns ", Internet,
            // registry" into "Internet, registry".
            if (err != "") return err.Substring(2);
            else return "";
        }

    } // class AccessPermissions

    #endregion
}
