/*
 * Collects the license manager's user-facing texts and templates as string constants, along with
 * Format helpers that fill a template's placeholders and end the text with a period. Templates use
 * composite-format placeholders such as {0}, and the Format overload used must supply at least
 * that many values; a shortfall does not throw but yields an empty string. The numeric suffix on a
 * name often, but not always, equals the placeholder count, so check the text itself.
 */
using System;

namespace DrariVan.Lic
{
    #region class ClientMsg

    public class ClientMsg
    {
        /// <summary>
        /// No placeholder, so use Format(msg), which only adds the period.
        /// </summary>
        public const string ERR_INET_CONN_0 = "Internet connection failure: please check your network"
                                               + " connection and restart the License Manager";
        /// <summary>
        /// One placeholder, filled with the error text reported by the server; the \r\n\r\n inserts
        /// a blank line before the advice that follows.
        /// </summary>
        public const string ERR_INET_SVC_FAILURE_1 = "The Drarivan Licensing server reported the error:"
                                               + " [{0}]\r\n\r\nPlease restart the License Manager and try"
                                               + " to install your licenses once more. If you see this"
                                               + " error again, please contact "
                                               + @"support@licensing.example for assistance.";
        /// <summary>
        /// {0} names the permissions that were not granted, for example a list in the form
        /// AccessPermissions.Check returns, such as "Internet, registry".
        /// </summary>
        public const string ERR_PERM_1 = ".NET permissions not granted ({0}): please make sure"
                                               + " you have administrative privileges";
        public const string DIAG_CANCEL_0 = "Operation canceled";
        /// <summary>
        /// In this multi-line variant, \n puts the object and the two values on separate lines.
        /// ERR_GEN_SL_3 below has the same three placeholders on one line, and both need the
        /// three-value Format overload.
        /// </summary>
        public const string ERR_GEN_ML_3  = "An error has occurred:\n"
                                            +"object ({0}),\nvalue1 ({1}),\nvalue2 ({2})";
        public const string ERR_GEN_ML_0  = "An error has occurred";
        public const string ERR_GEN_SL_3  = "An error has occurred: object ({0}), value1 ({1}),"
                                            +" value2 ({2})";
        public const string ERR_GEN_VERBOSE_0  = "An unexpected error occurred.\r\n\r\n"
                                                 + "Please restart the License Manager and try"
                                                 + " the operation once more. If you see this"
                                                 + " error again, please contact "
                                                 + @"support@licensing.example for assistance.";
        public const string ERR_GET_HDW_0 = "Couldn't obtain hardware ID";
        public const string ERR_KEY_REGISTRY_OUTPUT_0 = "Couldn't write a license key to the registry";
        public const string ERR_KEY_FILE_OUTPUT_0 = "Couldn't write a license key to the file";
        public const string ERR_KEY_REGISTRY_ACCESS_0 = "Couldn't access a license key in the registry";

        /// <summary>
        /// This text takes one value for {0}, while LIC_EVAL_KEY_EXPIRED_2 below has no placeholder
        /// despite its suffix and needs no value.
        /// </summary>
        public const string LIC_EVAL_KEY_EXPIRED_1 = "Your ImageGear evaluation license for {0} has expired";
        public const string LIC_EVAL_KEY_EXPIRED_2 = "This evaluation license has expired. Please"
                                                  + " obtain another license";
        /// <summary>
        /// {0} receives the expiry date, and String.Format renders a date object in the current
        /// culture's default format unless the caller passes preformatted text.
        /// </summary>
        public const string LIC_EVAL_KEY_NOT_EXPIRED_1 = "Your ImageGear evaluation license has not expired"
                                             + " yet. It will expire on {0}";
        public const string EVAL_EXT_TEXT_0 = "Please click the button if you would like to submit a"
                                               + " request for a new key";
        public const string EVAL_EXT_ERROR_0 = "An error has occurred while submitting an"
                                               + " evaluation extension request";
        public const string EVAL_EXT_SUBM_OK_0 = "Your request for more evaluation time has been submitted";
        public const string EVAL_LIC_SUBM_OK_0 = "Your request for evaluation license has been submitted";

        /// <summary>
        /// {0} fills the name of the credential that is paired with the password in the sentence.
        /// </summary>
        public const string ERR_LOGIN_1 = "We're sorry, the {0} and password combination you submitted"
                                              +" is invalid. Please try again";

        public const string ERR_ACC_KEY_NULL_0  = "Concurrent access problems: please try again";

        /// <summary>
        /// Of the three evaluation-terms texts, _1 has no placeholder, _2 needs two values (day
        /// count, then expiry date) and _3 needs one value (expiry date), so here the suffix does
        /// not match the count.
        /// </summary>
        public const string EVAL_TERMS_WIN_1  = "This evaluation license entitles you to use all the features"
                                 +" of the product for a limited period of time.";
        public const string EVAL_TERMS_WIN_2  = "This evaluation license entitles you to use all the features"
                         +" of the product for a limited period of time - {0} days. It will expire on {1}";
        public const string EVAL_TERMS_WIN_3 = "This evaluation license entitles you to use all the features"
                         +" of the product for a limited period of time. It will expire on {0}";

        public const string PROD_LICKEY_OBTAINED_0  = "Your license key has been obtained successfully";
        public const string PROD_SINGLE_LICENSEKEY_INSTALL_SUCCESS = "Your license key has been registered and installed successfully";
        public const string PROD_SINGLE_LICENSEKEY_INSTALL_FAILURE = "The license you selected failed to activate successfully." +
                                          "This license has been designated with an error icon. " +
                                          "Click the View Error link on the license details pane for more information";
        public const string PROD_MULTI_LICENSEKEY_INSTALL_SUCCESS  = "Your license keys have been registered and installed successfully";
        /// <summary>
        /// Worded to cover a batch where some or all of the selected licenses failed, and has no
        /// placeholders.
        /// </summary>
        public const string PROD_MULTI_LICENSEKEY_INSTALL_MIXSUCCESS = "Some or all of the licenses you selected failed to " +
                            "install successfully. These licenses have been designated with an error icon. " +
                            "Right-click on the license for more information";

        /// <summary>
        /// {0} appears twice, so Format(template, count) fills both places with the same
        /// registration limit.
        /// </summary>
        public const string HDWID_LIMIT_EXCEEDED_1 = "Your access key has been registered with {0} different hardware IDs. This problem can occur if you installed ImageGear on more than {0} systems,"
                                                     + " or if you changed your hardware on any of these systems. Please contact our Customer Support Department by logging into the online support center using the following hyperlink to resolve this problem"; 
        public const string SELECT_UNUSED_HDWID_0 = "Please select your unused hardware IDs from the list below and click the 'Submit' button";

        public const string ERR_NO_DEV_LIC_FOUND_0 = "You are not entitled to receive a development license";

        /// <summary>
        /// This text contains no braces, so it passes through String.Format unchanged if used as a
        /// template; any literal brace added later must be doubled.
        /// </summary>
        public const string HELP_REMOVE_UNUSED_LICENSES_0 = "To find the MAC address (Physical Address) of your system, run \"ipconfig /all\" from the command prompt window, i.e. 0F-09-87-EE-FF-D3";
        public const string MANUAL_NEW_LIC_INVALID_KEY = "The manual key you specified is invalid. Please check it and try again";
        public const string MANUAL_NEW_LIC_INCOMPLETE_KEY = "The manual key you specified is incomplete. Please check it and try again";
        public const string MANUAL_NEW_LIC_CONTRADICTORY_KEY = "The manual key you specified is contradictory. Please check it and try again";
        /// <summary>
        /// Has a {0} for the system hardware ID even though its name has no numeric suffix, so it
        /// needs Format(template, id); the _0 variant after it has none.
        /// </summary>
        public const string ERR_HDW_INCOMPATIBLE = "The manual key you specified is not compatible with your system hardware. The following is your system hardware ID: {0}. Please use the right key";
        public const string ERR_HDW_INCOMPATIBLE_0 = "The licenses in the Offline License File are not compatible with your system hardware and cannot be installed";
        public const string ERR_MAPI_FAILED = "The License Manager was unable to send an e-mail request using MAPI.  Please click 'Help' for details on how to send the licensing request manually";

        public const string MANUAL_NEW_DEVEL_LEC_HELP = "If you can't connect the Drarivan web site to obtain a license, please contact our Customer Support Department";

        public const string HDWID_LIMIT_EXCEEDED_2 = "The installation limit has been exceeded on some of the selected licenses " +
                                                     "and they could not be installed.\r\n\r\nThese licenses have been designated " +
                                                     "with a warning icon. Right-click on the license for options to resolve this " +
                                                     "conflict";

        /// <summary>
        /// The tooltip texts use \r\n line breaks and have no placeholders, so they can be shown as
        /// they are; if passed through Format they gain a trailing period.
        /// </summary>
        public const string TOOLTIP_INSTALL_STATUS_TITLE = @"License Installation Status";
        public const string TOOLTIP_INSTALL_STATUS_INSTALLED = @"This license is currently installed";
        public const string TOOLTIP_INSTALL_STATUS_NOTINSTALLED = @"This license is not currently installed";
        public const string TOOLTIP_INSTALL_STATUS_HDWID_LIMIT_EXCEEDED = "This license cannot be installed on any more devices.\r\n"
                                                                        + "\r\n"
                                                                        + "Right-click for more options";
        public const string TOOLTIP_INSTALL_STATUS_HDWID_LIMIT_EXCEEDED_IN_GRACE =
            "This license cannot be installed on any more devices, but a 14-day grace period license\r\n"
            + "is in effect and development can continue.\r\n"
            + "\r\n"
            + "Right-click for more options";
        public const string TOOLTIP_INSTALL_STATUS_ERROR = "There was a problem installing this license.\r\n"
                                                         + "\r\n"
                                                         + "Right-click for more options";
        
        /// <summary>
        /// Needs three values in order: platform name, number of days and expiry date.
        /// </summary>
        public const string EVAL_TERMS_GEN_3 = "Your evaluation license key is provided below. "
                                            + "It entitles you to use all the features of ImageGear"
                                            + " for the {0} platform for a limited period of time -"
                                            + " {1} days. It will expire on {2} US Eastern Time";

        /// <summary>
        /// {0} takes the platform for which the hardware identification utility is run.
        /// </summary>
        public const string HDW_ID_TEXT_1 = "Please run Drarivan's hardware identification utility for {0}."
                                             +" This will display the hardware ID of your machine."
                                             +" Enter this ID into the form and click the button to obtain your license key";

        /// <summary>
        /// _1 takes the duration in days, and _2 takes a leading text and then the duration. For
        /// example, String.Format with ("Extension", 30) gives "Extension. Duration (30 days)".
        /// </summary>
        public const string LIC_HISTORY_COMMENT_1 = "Duration ({0} days)";
        public const string LIC_HISTORY_COMMENT_2 = "{0}. Duration ({1} days)";

        public const string ERR_VALUE_INVALID_1 = "Invalid value: {0}";

        public const string EVAL_WELCOME_0 = "Welcome to the ImageGear evaluation page!"
                                            + " Please select the product platform and enter"
                                            + " the e-mail and password you have obtained when"
                                            + " requesting evaluation version of the product."
                                            + " If you have not registered yet please";

        /// <summary>
        /// Shares its name with the numeric code AccuResult.ERR_ACCESS_KEY_NOT_UNIQUE; this one is
        /// the text shown to the user.
        /// </summary>
        public const string ERR_ACCESS_KEY_NOT_UNIQUE = "You have more than one evaluation license for this version"
                                   + " of the product in the system. It can occur if you have obtained ImageGear"
                                   + " evaluation license for more than one machine using Drarivan License Manager."
                                   + " If you have any problems please contact Drarivan.";

        #region utilities

        /// <summary>
        /// Concatenation cannot fail for a string, and a null msg yields just ".". Every overload
        /// appends exactly one period to its result.
        /// </summary>
        public static string Format(string msg)
        {
            try
            {
                return msg + ".";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Example: Format(ERR_VALUE_INVALID_1, 5) returns "Invalid value: 5.". A null template, or
        /// one that references more values than given, makes String.Format throw, and the catch
        /// turns that into an empty string.
        /// </summary>
        public static string Format(string msgTmpl, object val)
        {
            try
            {
                return String.Format(msgTmpl, val) + ".";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Three-value form for ERR_GEN_ML_3, ERR_GEN_SL_3 and EVAL_TERMS_GEN_3. Values are
        /// substituted in order, and String.Format ignores any values the template does not
        /// reference.
        /// </summary>
        public static string Format(string msgTmpl, object val1, object val2, object val3)
        {
            try
            {
                return string.Format(msgTmpl, val1, val2, val3) + ".";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Two-value form, as for EVAL_TERMS_WIN_2 or LIC_HISTORY_COMMENT_2; like the others, it
        /// returns an empty string instead of throwing.
        /// </summary>
        public static string Format(string msgTmpl, object val1, object val2)
        {
            try
            {
                return String.Format(msgTmpl, val1, val2) + ".";
            }
            catch
            {
                return "";
            }
        }

        #endregion /utilities

    }
    #endregion
}
