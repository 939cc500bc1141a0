using System;
using System.Text.RegularExpressions;

namespace DrariVan.Lic
{
    /// <summary>
    /// One platform's registered hardware. HardwareInformation is a comma-separated list of
    /// prefixed ids, e.g. "HDD-8F-C5,MAC-0C-41-02-D9-7B-05".
    /// </summary>
    public class Hardware
    {
        #region Constructors

        public Hardware() { }

        public Hardware(Hardware that)
        {
            PlatformId = that.PlatformId;
            PlatformName = that.PlatformName;
            HardwareInformation = that.HardwareInformation;
        }

        public Hardware(short platformId, string platformName, string hardwareInformation)
        {
            PlatformId = platformId;
            PlatformName = platformName;
            HardwareInformation = hardwareInformation;
        }

        #endregion

        #region Public Properties

        public short PlatformId { get; internal set; }

        public string PlatformName { get; internal set; }

        public string HardwareInformation { get; set; }

        /// <summary>
        /// Counts comma-separated entries: null or "" gives 0, "A,B" gives 2. An empty entry
        /// between two commas still counts.
        /// </summary>
        public int HardwareCount
        {
            get
            {
                int count = 0;
                if (!string.IsNullOrEmpty(HardwareInformation))
                {
                    count = HardwareInformation.Split(new char[] { ',' }).Length;
                }

                return count;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The value is normalized by PrefixHardwareInformation before storing. On an empty list it
        /// is stored even if normalizing produced "".
        /// </summary>
        public void AddHardware(string hardware)
        {
            string prefixedHardware = PrefixHardwareInformation(hardware);

            if (string.IsNullOrEmpty(HardwareInformation))
            {
                HardwareInformation = prefixedHardware;
                return;
            }

            // Passes the raw value; ContainsHardware applies the prefix itself.
            if (!ContainsHardware(hardware))
            {
                HardwareInformation += string.Format(",{0}", prefixedHardware);
            }
        }

        public bool ContainsHardware(string hardware)
        {
            bool exists = false;

            if (!string.IsNullOrEmpty(hardware) && !string.IsNullOrEmpty(HardwareInformation))
            {
                // Match whole entries; hardware of no known kind counts as present, so it is never added
                string prefixedHardware = PrefixHardwareInformation(hardware);
                // Wrapping both sides in commas matches only whole entries, so "HDD-AB-CD" does
                // not match inside "HDD-AB-CDEF". Spaces are removed from the stored list and case
                // is ignored.
                int index = string.Format(",{0},", HardwareInformation.Replace(" ", "")).IndexOf(string.Format(",{0},", prefixedHardware), StringComparison.CurrentCultureIgnoreCase);
                if (index >= 0 || string.IsNullOrEmpty(prefixedHardware))
                {
                    exists = true;
                }
            }

            return exists;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Verify that a portion of the hardware information string is prefixed with either HDD-, MAC-, or HOST-. If no
        /// prefix is present, determine the appropriate prefix and add it after validating the contents.
        /// </summary>
        /// <param name="hardware">The hardware string, e.g. HDD-8F-C5-02 or MAC-0C-41-02-D9-7B-05,HOST-0987654321</param>
        public static string PrefixHardwareInformation(string hardware)
        {
            string prefixedHardware = "";
            if (string.IsNullOrEmpty(hardware))
            {
                return "";
            }

            string[] values = hardware.Replace(" ", "").Split(new char[] { ',' });
            foreach (string value in values)
            {
                // The EndsWith check keeps a dropped value in the middle from producing a doubled
                // comma.
                if (!string.IsNullOrEmpty(prefixedHardware) && !prefixedHardware.EndsWith(","))
                {
                    prefixedHardware += ",";
                }

                // If it starts with HDD-, MAC-, or HOST-, add it as is
                Regex existingPrefixRegEx = new Regex("((?i)HDD-)|((?i)MAC-)|((?i)HOST-)");
                // The pattern is unanchored, so any value containing "hdd-", "mac-" or "host-" in
                // any case is kept unchanged.
                if (existingPrefixRegEx.IsMatch(value))
                {
                    prefixedHardware += value;
                }
                else // Figure out what type of prefix needs to be applied
                {
                    // Allow for : or - between the groups, and exclude surrounding char from being matched
                    Regex hddRegEx = new Regex(@"(?<![\w:-])([0-9A-Fa-f]{2,4}([:-])[0-9A-Fa-f]{2,4})(?![\w:-])");
                    // HDD is tested before MAC, so the order of these checks decides the prefix of
                    // any value both patterns could match.
                    if (hddRegEx.IsMatch(value))
                    {
                        prefixedHardware += string.Format("HDD-{0}", value);
                        continue;
                    }

                    // Match any order of digits and letters, as long as they're separated by : or -, followed by 6 sets of 2 characters,
                    // as long as they only contain the valid hexidecimal digits.
                    Regex macRegEx = new Regex(@"(?<![\w-])([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})(?![\w-])");
                    if (macRegEx.IsMatch(value))
                    {
                        prefixedHardware += string.Format("MAC-{0}", value);
                        continue;
                    }

                    // Must be 7-10 digits
                    Regex hostRegEx = new Regex(@"(?<![\w-])([0-9]{7,10})(?![\w-])");
                    if (hostRegEx.IsMatch(value))
                    {
                        prefixedHardware += string.Format("HOST-{0}", value);
                        continue;
                    }
                }
            }

            // The separator is added before a value is tested, so a dropped last value leaves a
            // trailing comma; e.g. "8F-C5,zz" builds "HDD-8F-C5," before this trim.
            return prefixedHardware.TrimEnd(new char[] { ',' });
        }

        #endregion
    }
}
