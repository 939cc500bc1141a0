using System;
using System.Collections.Generic;
using System.Text;

namespace DrariVan.Lic
{
    /// <summary>
    /// To collect hardware information from a system.
    /// </summary>
    public class HardwareList : Dictionary<short, Hardware>
    {
        #region Constructors

        public HardwareList() { }

        /// <summary>
        /// Each Hardware is copied, so changing an entry's HardwareInformation in the new list
        /// leaves the source list untouched.
        /// </summary>
        public HardwareList(HardwareList that)
        {
            foreach(KeyValuePair<short, Hardware> pair in that)
            {
                Add(pair.Key, new Hardware(pair.Value));
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets an array of Hardware from the dictionary
        /// </summary>
        public Hardware[] Platforms
        {
            // A snapshot in dictionary enumeration order; changes to the array do not reach the
            // dictionary.
            get
            {
                Hardware[] arr = new Hardware[Values.Count];
                Values.CopyTo(arr, 0);
                return arr;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add information for a hardward platform.
        /// </summary>
        /// <param name="platformId">The platform id of the hardware, e.g. 1</param>
        /// <param name="hardware">The hardware information to add</param>
        public new void Add(short platformId, Hardware hardware)
        {
            // Hides Dictionary.Add, so calls made through a Dictionary<short, Hardware> reference
            // bypass it. A duplicate platform id throws ArgumentException.
            base.Add(platformId, hardware);
        }

        /// <summary>
        /// Gets the hardware information for an existing platform id, or sets it for a platform id that does not exist yet.
        /// </summary>
        /// <param name="platformId">The platform id of the hardware, e.g. 1</param>
        public new Hardware this[short platformId]
        {
            // A missing id throws AccuResException with ERR_ENV_PARAMS_NOT_EXIST instead of
            // KeyNotFoundException.
            get
            {
                if (!ContainsPlatform(platformId))
                {
                    throw new AccuResException(AccuResult.ERR_ENV_PARAMS_NOT_EXIST);
                }

                return base[platformId];
            }
            set
            {
                // Only new platform ids can be assigned; assigning to an existing id throws the
                // same error code.
                if (ContainsPlatform(platformId))
                {
                    throw new AccuResException(AccuResult.ERR_ENV_PARAMS_NOT_EXIST);
                }

                base[platformId] = value;
            }
        }

        /// <summary>
        /// Add information for a platform. The platform id is taken from the added item's PlatformId.
        /// </summary>
        /// <param name="item">The hardward to add</param>
        public void Add(Hardware item)
        {
            // The key is taken from item.PlatformId; a duplicate throws ArgumentException.
            base.Add(item.PlatformId, item);
        }

        /// <summary>
        /// Checks to see if a platform exists
        /// </summary>
        /// <param name="platformId">The platform id of the hardware, e.g. 1</param>
        /// <returns>true if the platform id exists, otherwise false</returns>
        public bool ContainsPlatform(short platformId)
        {
            return ContainsKey(platformId);
        }

        /// <summary>
        /// Checks to see if a hardware id exists. A match on either Hardware ID OR MAC Address will return true.
        /// </summary>
        /// <param name="hardwareId">The hardwareId to lookup, e.g. HDD-1245-A1FE44468794(Ycks88, Linux), 00-19-B9-41-C0-21 (Windows), 0007448419 (Solaris), or HOST-0123456789 (customized)</param>
        /// <returns>true if the hardware id exists, otherwise false</returns>
        public bool ContainsHardware(string hardwareId)
        {
            // True if any platform lists the id; an empty list gives false.
            foreach (Hardware hardware in Values)
            {
                if (hardware.ContainsHardware(hardwareId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the hardware information for a specified platform id.  If the platform does not exist, and throws an exception.
        /// </summary>
        /// <param name="platformId">The platform id of the hardware, e.g. 1</param>
        /// <returns>The hardware for the platform</returns>
        public Hardware GetPlatform(short platformId)
        {
            // Same behavior as the indexer getter: a missing id throws ERR_ENV_PARAMS_NOT_EXIST.
            if (ContainsKey(platformId))
            {
                return this[platformId];
            }

            throw new AccuResException(AccuResult.ERR_ENV_PARAMS_NOT_EXIST);
        }

        /// <summary>
        /// Replaces the hardware information with the specified hardware on every platform that does not contain it yet.
        /// </summary>
        /// <param name="hardwareId">The hardwareId to set, e.g. HDD-1245-A1FE44468794(Ycks88, Linux), 00-19-B9-41-C0-21 (Windows), 0007448419 (Solaris), or HOST-0123456789 (customized)</param>
        /// <returns>true if the hardware was added to a platform where it did not previously exist, otherwise false</returns>
        public bool SetHardware(string hardwareId)
        {
            bool hardwareAdded = false;

            // Clear out the hardware registrations of platforms that lack the ID first
            foreach (Hardware hardware in Values)
            {
                // Platforms already listing the id keep all their entries; every other platform is
                // reset to exactly this id. Returns true if at least one platform was reset.
                if (!hardware.ContainsHardware(hardwareId))
                {
                    hardwareAdded = true;
                    hardware.HardwareInformation = string.Empty;
                    hardware.AddHardware(hardwareId);
                }
            }

            return hardwareAdded;
        }

        /// <summary>
        /// Add a hardware ID for all entries that match (case insensitive) and have a lesser number of registrations then specified
        /// </summary>
        /// <param name="hardwareId">The hardwareId to add, e.g. HDD-1245-A1FE44468794(Ycks88, Linux), 00-19-B9-41-C0-21 (Windows), 0007448419 (Solaris), or HOST-0123456789 (customized)</param>
        /// <returns>AddHardwareResult.HardwareAdded if it adds the hardware ID, AddHardwareResult.ExceedsMaxRegistrations if a platform already has too many registrations, or AddHardwareResult.HardwareExists if the specified ID already exists</returns>
        public AddHardwareResult AddHardware(string hardwareId, int maxRegistrations)
        {
            // Two passes: the first checks every platform and returns before any change, so
            // ExceedsMaxRegistrations leaves all platforms untouched. E.g. with maxRegistrations
            // 2, a platform holding "A,B" but not C blocks adding C. A platform that already has
            // the id is never limited.
            bool hardwareChanged = false;
            foreach (Hardware hardware in Values)
            {
                if (!hardware.ContainsHardware(hardwareId))
                {
                    // A maxRegistrations of -1 means no limit.
                    if ((hardware.HardwareCount >= maxRegistrations) && (-1 != maxRegistrations))
                    {
                        return AddHardwareResult.ExceedsMaxRegistrations;
                    }

                    hardwareChanged = true;
                }
            }

            if (!hardwareChanged)
            {
                // Also returned when the list has no platforms.
                return AddHardwareResult.HardwareExists;
            }

            // Already validated, all we need to do now is add
            foreach (Hardware hardware in Values)
            {
                if (!hardware.ContainsHardware(hardwareId))
                {
                    hardware.AddHardware(hardwareId);
                }
            }

            return AddHardwareResult.HardwareAdded;
        }

        /// <summary>
        /// Add a hardware ID for all entries provided and have a lesser number of registrations then specified
        /// </summary>
        /// <param name="hardwareId">The hardwareId to add, e.g. HDD-1245-A1FE44468794(Ycks88, Linux), 00-19-B9-41-C0-21 (Windows), 0007448419 (Solaris), or HOST-0123456789 (customized)</param>
        /// <returns>AddHardwareResult.HardwareAdded if it adds the hardware ID, AddHardwareResult.ExceedsMaxRegistrations if a platform already has too many registrations, or AddHardwareResult.HardwareExists if the specified ID already exists</returns>
        public AddHardwareResult AddHardware(short[] platforms, string hardwareId, int maxRegistrations)
        {
            // Platform ids not in the list are skipped. Here -1 has no special meaning: a count is
            // always >= -1, so any listed platform lacking the id gives ExceedsMaxRegistrations.
            bool hardwareChanged = false;
            foreach (short platformId in platforms)
            {
                if (ContainsPlatform(platformId))
                {
                    if (!this[platformId].ContainsHardware(hardwareId))
                    {
                        if (this[platformId].HardwareCount >= maxRegistrations)
                        {
                            return AddHardwareResult.ExceedsMaxRegistrations;
                        }

                        hardwareChanged = true;
                    }
                }
            }

            if (!hardwareChanged)
            {
                // Also returned when none of the given ids are in the list.
                return AddHardwareResult.HardwareExists;
            }

            // Already validated, all we need to do now is add
            foreach (short platformId in platforms)
            {
                if (ContainsPlatform(platformId))
                {
                    if (!this[platformId].ContainsHardware(hardwareId))
                    {
                        hardwareChanged = true;
                        this[platformId].AddHardware(hardwareId);
                    }
                }
            }

            return AddHardwareResult.HardwareAdded;
        }

        /// <summary>
        /// Checks to see if the hardware list contains any hardware registrations in any of it's platforms.
        /// </summary>
        /// <returns>true if any platform has a registered hardware, otherwise false</returns>
        public bool HasRegisteredHardware
        {
            // True if any platform has at least one entry by HardwareCount.
            get
            {
                foreach (KeyValuePair<short, Hardware> pair in this)
                {
                    if (pair.Value.HardwareCount > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        #endregion

        /// <summary>
        /// E.g. [1=Windows : "MAC-00-19-B9-41-C0-21"],[2=Linux : ""]. The trailing comma is
        /// trimmed, and an empty list gives "".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Hardware hardware in Values)
            {
                sb.AppendFormat("[{0}={1} : \"{2}\"],", hardware.PlatformId, hardware.PlatformName, hardware.HardwareInformation);
            }

            return sb.ToString().Trim(new char[] { ',' });
        }
    }
}
