/*
 * Defines the numeric result codes shared by the licensing code: zero and positive for outcomes,
 * negative for errors. It maps each code back to its constant name by reflection, so messages can
 * be produced from numbers. An AccuResult instance pairs a code with a class or location name and
 * an extra number. AdminHeader is a plain holder for a user name, password and application id.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace DrariVan.Lic
{
    [Serializable]
    public class AccuResult
    {
        #region results
        /// <summary>
        /// Every value in this class must be distinct, because the static constructor keys its name
        /// table by value. If a value repeats, only the name of the constant read later survives.
        /// </summary>
        public const int GENERAL_SUCCESS                  = 0;
        public const int LICENSE_CREATED                  = 1;
        public const int LICENSE_ALREADY_EXISTS           = 2;
        public const int LICENSE_KEY_NULL                 = 3;
        public const int LICENSE_KEY_EXPIRED              = 4;
        public const int LICENSE_KEY_UP_TO_DATE           = 5;
        public const int LICENSE_KEY_GENERATED            = 6;
        public const int LICENSE_GRACE_KEY_GENERATED      = 7;
        public const int REGISTRY_VALUE_FOUND             = 10;
        public const int REGISTRY_KEY_OPENED              = 11;
        public const int ENV_PARAMS_REMOVED               = 20;
        #endregion
        #region error_codes
        /// <summary>
        /// Error codes are negative and grouped by area in bands, such as the -50s for access keys,
        /// the -120s for the database and the -250s for files.
        /// </summary>
        public const int ERR_GEN_ERROR                    = -1;
        
        public const int ERR_USER_CREDENTIALS_INVALID     = -2;
        public const int ERR_PARAM_WRONG_VALUE            = -3;
        public const int ERR_ENV_PARAMS_REQUIRED          = -4;
        public const int ERR_CANT_DELETE_ENV_PARAMS       = -5;
        public const int ERR_CANT_ADD_ENV_PARAMS          = -6;
        public const int ERR_SESSION_INFO_MISSING         = -7;
        public const int ERR_ACCESS_PROHIBITED            = -8;
        public const int ERR_USER_NAME_INVALID            = -9;
        public const int ERR_USER_PASSWORD_INVALID        = -10;
        public const int ERR_ENV_PARAMS_NOT_EXIST         = -11;

        public const int ERR_ACCESS_KEY_INVALID           = -50;
        public const int ERR_ACCESS_KEY_NOT_UNIQUE        = -51;
        public const int ERR_ACCESS_KEY_INCOMPATIBLE      = -52;
        public const int ERR_ACCESS_KEY_IS_NULL           = -53;
        public const int ERR_KEY_CANT_GENERATE            = -54;
        public const int ERR_ACCESS_KEY_EXPIRED           = -55;
        public const int ERR_ACCESS_KEY_NOT_PROVIDED_FOR_ANNUAL_LICENSE = -56;

        public const int ERR_SOLUTION_NAME_INVALID        = -60;
        public const int ERR_POOL_NAME_INVALID            = -61;
        public const int ERR_CONTACT_ID_INVALID           = -62;
        public const int ERR_ACCOUNT_ID_INVALID           = -63;
        public const int ERR_SOLUTION_KEY_INVALID         = -64;
        public const int ERR_POOL_KEY_INVALID             = -65;
        public const int ERR_POOL_CONFIGURATION_INVALID   = -66;

        public const int ERR_LIC_IS_OBSOLETE              = -70;
        public const int ERR_LIC_IS_NOT_EVAL              = -71;
        public const int ERR_LIC_ATTRIBUTES_MISSING       = -72;
        public const int ERR_LIC_ATTRIBUTES_AMBIGUITY     = -73;
        public const int ERR_LIC_WRONG_MAIN_PLATF         = -74;
        public const int ERR_LIC_WRONG_SATELLITE_PLATF    = -75;
        public const int ERR_LICS_EXHAUSTED               = -76;
        public const int ERR_LIC_IS_NOT_OEM               = -77;
        
        public const int ERR_DB_GEN_ERROR                 = -120;
        public const int ERR_DB_CANT_OPEN_CONN            = -121;
        public const int ERR_DB_QUERY_ERROR               = -122;
        public const int ERR_DB_SELECT_ERROR              = -123;
        public const int ERR_DB_UPDATE_ERROR              = -124;
        public const int ERR_DB_INSERT_ERROR              = -125;
        public const int ERR_DB_DELETE_ERROR              = -126;
        public const int ERR_DB_TRANSACT_ERROR            = -127;
        public const int ERR_DB_INTEGRITY_ERROR           = -128;
        
        public const int ERR_REGISTRY_ACCESS_ERROR        = -200;
        public const int ERR_REGISTRY_KEY_NOT_FOUND       = -201;

        public const int ERR_FILE_CANT_CREATE             = -250;
        public const int ERR_FILE_CANT_WRITE              = -251;
        public const int ERR_FILE_CANT_READ               = -252;
        public const int ERR_FILE_CONTENTS_INVALID        = -253;
        public const int ERR_FILE_BACKUP_FAILED           = -254;
        public const int ERR_FILE_BACKUP_CANCELLED        = -255;
        public const int ERR_FILE_SAME_AS_TARGET          = -256;

        public const int ERR_SRV_CONF_ERROR               = -300;

        //email-related errors
        public const int ERR_SMTP_CANT_SEND_EMAIL         = -400;
        public const int ERR_IP_LOCKOUT                   = -450;
        public const int ERR_ENV_PARAMS_CANT_RELEASE      = -460;

        public const int ERR_UNHANDLED_EXCEPTION          = -500;
        #endregion
        /// <summary>
        /// Filled once by the static constructor and only read afterwards.
        /// </summary>
        private static Dictionary<int, string> codeStrings;

        static AccuResult()
        {
            codeStrings = new Dictionary<int, string>();

            // Only public static fields are enumerated, and the IsLiteral and not IsInitOnly test
            // keeps just the const fields. Any public const int added to this class therefore
            // becomes a named code, whichever region it sits in.
            FieldInfo[] fields = typeof(AccuResult).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);

            // Build a dictionary on startup with the code and it's corresponding string
            foreach (FieldInfo field in fields)
            {
                if (field.IsLiteral && !field.IsInitOnly)
                {
                    int code = (int)field.GetValue(null);
                    string s = field.Name.ToUpper();

                    // Indexer assignment rather than Add, so a repeated value overwrites the
                    // earlier name instead of throwing.
                    codeStrings[code] = s;
                }
            }
        }

        /// <summary>
        /// Example: -121 yields "ERR_DB_CANT_OPEN_CONN", and a value with no constant, such as 99,
        /// yields "Unknown AccuResult Code" instead of throwing.
        /// </summary>
        public static string StringFromCode(int errorCode)
        {
            string s = "Unknown AccuResult Code";
            if (codeStrings.ContainsKey(errorCode))
            {
                s = codeStrings[errorCode];
            }

            return s;
        }

        public AccuResult()
        {
            // Without a specific code, a result reads as a general error with no class name and an
            // extra code of 0.
            Code = ERR_GEN_ERROR;
            ExtraCode = 0;
            ClassName = null;
        }

        public AccuResult(int code) : this()
        {
            Code = code;
        }

        /// <summary>
        /// The AccuRes value is cast to int, so its numeric value must match one of the constants
        /// here for Message to resolve a name.
        /// </summary>
        public AccuResult(AccuRes accuResult) : this((int)accuResult)
        { }

        /// <summary>
        /// AccuResException passes a method path and a source line here, so in those results
        /// ClassName holds the location and ExtraCode holds the line number.
        /// </summary>
        public AccuResult(string typeName, int code, int extraCode) : this(code)
        {
            ExtraCode = extraCode;
            ClassName = typeName;
        }

        /// <summary>
        /// Uses the type's ToString text as the class name.
        /// </summary>
        public AccuResult(Type t, int code, int extraCode) : this(t.ToString(), code, extraCode)
        { }

        public int Code { get; private set; }

        public int ExtraCode { get; private set; }

        public string ClassName { get; private set; }

        /// <summary>
        /// Recomputed from Code on every read, so it is always a constant's name or the
        /// unknown-code text, never free text.
        /// </summary>
        public string Message
        {
            get 
            {
                return StringFromCode(Code);
            }
        }

        public override string ToString()
        {
            // Fields are separated by CR LF, and the output also ends with one.
            return string.Format("Code ({0}): {1}\r\nClass: {2}\r\nExtra: {3}\r\n", this.Code, this.Message, this.ClassName, this.ExtraCode);
        }
    }

    /// <summary>
    /// Holds credentials and an application id. The fields start empty, so the getters return empty
    /// strings until a setter stores something else.
    /// </summary>
    public class AdminHeader
    {
        #region instance_data
        private string username;
        private string password;
        private string appId;
        #endregion /instance_data
        
        //------------------------------------------------------------------------------
        // .ctor's & .dtor
        //------------------------------------------------------------------------------
        public AdminHeader()
        {
            username = string.Empty;
            password = string.Empty;
            appId = string.Empty;
        }

        ~AdminHeader()
        {
        }
        //------------------------------------------------------------------------------
        // Properties
        //------------------------------------------------------------------------------
        public string Username
        {
            get { return username; }
            set {username = value; }
        }

        public string UserPassword
        {
            get { return password; }
            set {password = value;	}
        }

        public string AppId
        {
            get { return appId; }
            set {appId = value;	}
        }
    }
}
