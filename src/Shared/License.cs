/*
 * A license record filled from an XML license node, copied from another license, or left empty by
 * the default constructor. The XML constructor reads optional child elements, per-platform feature
 * sets and hardware, and a list of typed restrictions. Each restriction found appends one letter
 * to RestMand, and the Has* properties later test for that letter. Category decides which platform
 * getters return values and which throw. Equals, GetHashCode and Diff compare the same scalar
 * fields and check each collection in both directions, so that two licenses built from the same
 * data compare equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Security.Cryptography;

namespace DrariVan.Lic
{
    public class License
    {
        public string AccessKey { get; set; }

        public Int16 Product { get; protected internal set; }

        public string ProductName { get; protected internal set; }

        public string ProductDescription { get; protected internal set; }

        public string Edition { get; protected internal set; }

        public string ParentName { get; protected internal set; }

        public string ParentAccessKey { get; protected internal set; }

        /// <summary>
        /// Category drives the Is* properties and platform getters below: 1 reads as evaluation, 2
        /// as development, 3 as runtime, and 2 or more as paid.
        /// </summary>
        public Int16 Category { get; protected internal set; }

        public string VersionFirst { get; protected internal set; }

        public string VersionLast { get; protected internal set; }

        public MetadataDictionary MetaAttributes { get; protected internal set; }

        public int Duration { get; protected internal set; }

        public int MaxTrials { get; protected internal set; }

        /// <summary>
        /// Stays DateTime.MinValue unless an "e" restriction was read; ToString relies on that
        /// value to decide whether to print an expiration line.
        /// </summary>
        public DateTime ExpirationDate { get; protected internal set; }

        public string AccountProductId { get; protected internal set; }

        public string SolutionKey { get; protected internal set; }

        /// <summary>
        /// Holds one letter per restriction read from XML, in the fixed order e, m, t, d, n, b, h,
        /// x. Every constructor leaves it as a string rather than null, so IndexOf in the Has*
        /// properties and RestMand.GetHashCode can be called on any license built here.
        /// </summary>
        public string RestMand { get; protected internal set; }

        public int MaximumRegistrations { get; protected internal set; }

        public string NetMask { get; protected internal set; }

        public string BaseURL { get; protected internal set; }

        public string DomainName { get; protected internal set; }

        public string AppName { get; protected internal set; }

        public bool OEMLicense { get; protected internal set; }

        public string LicenseKey { get; protected internal set; }

        public double LicenseKeyVersion { get; protected internal set; }

        public DateTime LicenseKeyGenerationDate { get; protected internal set; }

        public Int32 EnvExchangeTimeout { get; protected internal set; }

        public AccuLicenseStorage StorageType { get; protected internal set; }

        public PlatformFeatures Features { get; protected internal set; }

        public HardwareList Hardware { get; protected internal set; }

        public UrlList ActiveXUrls { get; protected internal set; }



        /// <summary>
        /// Gives RestMand and every collection a non-null starting value. The other two
        /// constructors chain here first, so their code can add to the collections straight away.
        /// </summary>
        protected internal License()
        {
            RestMand = "";
            Features = new PlatformFeatures();
            Hardware = new HardwareList();
            ActiveXUrls = new UrlList();
            MetaAttributes = new MetadataDictionary();
        }

        /// <summary>
        /// Strings and numbers are assigned directly. Each collection is a new instance built from
        /// the source's, so this license does not hold the source's collection objects, and adding
        /// to one license's lists does not touch the other's list object.
        /// </summary>
        protected internal License(License that)
            : this()
        {
            this.AccessKey = that.AccessKey;
            this.Product = that.Product;
            this.ProductName = that.ProductName;
            this.ProductDescription = that.ProductDescription;
            this.Edition = that.Edition;
            this.ParentName = that.ParentName;
            this.ParentAccessKey = that.ParentAccessKey;
            this.Category = that.Category;
            this.VersionFirst = that.VersionFirst;
            this.VersionLast = that.VersionLast;
            this.MetaAttributes = new MetadataDictionary(that.MetaAttributes);
            this.Duration = that.Duration;
            this.MaxTrials = that.MaxTrials;
            this.ExpirationDate = that.ExpirationDate;
            this.AccountProductId = that.AccountProductId;
            this.SolutionKey = that.SolutionKey;
            this.RestMand = that.RestMand;
            this.MaximumRegistrations = that.MaximumRegistrations;
            this.NetMask = that.NetMask;
            this.BaseURL = that.BaseURL;
            this.DomainName = that.DomainName;
            this.AppName = that.AppName;
            this.OEMLicense = that.OEMLicense;
            this.LicenseKey = that.LicenseKey;
            this.LicenseKeyVersion = that.LicenseKeyVersion;
            this.LicenseKeyGenerationDate = that.LicenseKeyGenerationDate;
            this.EnvExchangeTimeout = that.EnvExchangeTimeout;
            this.StorageType = that.StorageType;
            this.Features = new PlatformFeatures(that.Features);
            this.Hardware = new HardwareList(that.Hardware);
            this.ActiveXUrls = new UrlList(that.ActiveXUrls);
        }

        /// <summary>
        /// Builds a license from one license node. Every child element, attribute and restriction
        /// is optional, so a missing one leaves its property at the value set by this(), or at null
        /// or zero. Numeric text that doesn't parse makes the Convert calls throw and stops
        /// construction.
        /// </summary>
        protected internal License(XmlNode licenseNode)
            : this()
        {
            // The XPath queries below use the lic prefix bound here, so they only match elements
            // in that namespace. The plain indexer lookups such as licenseNode["AccessKey"] match
            // the first child element by name instead.
            XmlNamespaceManager xmlns = new XmlNamespaceManager(licenseNode.OwnerDocument.NameTable);
            string XmlNamespace = "http://www.drarivan.com/licensing";
            xmlns.AddNamespace("lic", XmlNamespace);

            XmlAttribute xa = null;
            // A missing attribute leaves StorageType at its default; a value that isn't a 16-bit
            // integer makes Convert.ToInt16 throw.
            if ((xa = licenseNode.Attributes["StorageType"]) != null)
                StorageType = (AccuLicenseStorage)Convert.ToInt16(xa.Value);
            XmlNode node = null;
            XmlElement elem = null;
            if ((elem = licenseNode["AccessKey"]) != null)
            {
                this.AccessKey = elem.InnerText;
            }
            if ((elem = licenseNode["Category"]) != null)
            {
                if ((xa = elem.Attributes["ID"]) != null)
                    Category = Convert.ToInt16(xa.Value);
            }

            if ((elem = licenseNode["Product"]) != null)
            {
                ProductName = elem.InnerText;
                if ((xa = elem.Attributes["ID"]) != null)
                    Product = Convert.ToInt16(xa.Value);
            }

            if ((elem = licenseNode["Parent"]) != null)
            {
                ParentName = elem.InnerText;
                // The Parent element's ID attribute is kept as the parent's access key string, not
                // converted to a number the way Product and Category IDs are.
                if ((xa = elem.Attributes["ID"]) != null)
                    ParentAccessKey = xa.Value;
            }

            if ((elem = licenseNode["Edition"]) != null)
            {
                Edition = elem.InnerText;
            }

            if ((elem = licenseNode["VersionFirst"]) != null)
            {
                VersionFirst = elem.InnerText;
            }

            if ((elem = licenseNode["VersionLast"]) != null)
            {
                VersionLast = elem.InnerText;
            }

            if ((elem = licenseNode["LicenseKey"]) != null)
            {
                LicenseKey = elem.InnerText;
            }

            if ((elem = licenseNode["SolutionKey"]) != null)
            {
                SolutionKey = elem.InnerText;
            }

            if ((elem = licenseNode["MetaAttributes"]) != null)
            {
                // Replaces the empty dictionary set by this() with one built from the element's
                // text.
                this.MetaAttributes = new MetadataDictionary(elem.InnerText);
            }

            // Each Platform node may contribute a feature set, a hardware entry, both or neither,
            // all filed under the platform's ID.
            XmlNodeList platformsNodes = licenseNode.SelectNodes("lic:Platforms/lic:Platform", xmlns);
            foreach (XmlNode platformNode in platformsNodes)
            {
                // A platform without ID or Name attributes is filed under ID 0 with an empty name.
                Int16 id = 0;
                string name = "";
                if ((xa = platformNode.Attributes["ID"]) != null)
                    id = Convert.ToInt16(xa.Value);
                if ((xa = platformNode.Attributes["Name"]) != null)
                    name = xa.Value;
                // Features text is a comma-separated list of integers: "1,4,7" gives the set
                // {1,4,7} for this platform. An empty element adds no feature set, and a
                // non-numeric entry makes Convert.ToInt32 throw FormatException.
                if ((elem = platformNode["Features"]) != null && !string.IsNullOrEmpty(elem.InnerText))
                {
                    string[] splitFeatures = elem.InnerText.Split(',');
                    Features.Add(id, new FeatureSet(id, name, Array.ConvertAll<string, int>(splitFeatures, x => Convert.ToInt32(x))));
                }

                if ((elem = platformNode["RegisteredHardware"]) != null)
                {
                    Hardware.Add(new Hardware(id, name, elem.InnerText));
                }
            }


            // Only the first restriction of each type is used, and letters are appended in the
            // order of these checks, not in document order. For example, restrictions of type t
            // and e, in either order, give RestMand "et".
            RestMand = "";
            if ((node = licenseNode.SelectSingleNode("lic:Restrictions/lic:Restriction[@Type = \"e\"]", xmlns)) != null)
            {
                RestMand += "e";
                // DateTime.Parse reads the text with the current culture's date format.
                ExpirationDate = DateTime.Parse(node.InnerText);
            }
            if ((node = licenseNode.SelectSingleNode("lic:Restrictions/lic:Restriction[@Type = \"m\"]", xmlns)) != null)
            {
                RestMand += "m";
                Duration = Convert.ToInt32(node.InnerText);
            }
            if ((node = licenseNode.SelectSingleNode("lic:Restrictions/lic:Restriction[@Type = \"t\"]", xmlns)) != null)
            {
                RestMand += "t";
                MaxTrials = Convert.ToInt32(node.InnerText);
            }
            if ((node = licenseNode.SelectSingleNode("lic:Restrictions/lic:Restriction[@Type = \"d\"]", xmlns)) != null)
            {
                RestMand += "d";
                DomainName = node.InnerText;
            }
            if ((node = licenseNode.SelectSingleNode("lic:Restrictions/lic:Restriction[@Type = \"n\"]", xmlns)) != null)
            {
                RestMand += "n";
                NetMask = node.InnerText;
            }
            if ((node = licenseNode.SelectSingleNode("lic:Restrictions/lic:Restriction[@Type = \"b\"]", xmlns)) != null)
            {
                RestMand += "b";
                BaseURL = node.InnerText;
            }
            if ((node = licenseNode.SelectSingleNode("lic:Restrictions/lic:Restriction[@Type = \"h\"]", xmlns)) != null)
            {
                RestMand += "h";
                this.MaximumRegistrations = Convert.ToInt32(node.InnerText);
            }
            if ((node = licenseNode.SelectSingleNode("lic:Restrictions/lic:Restriction[@Type = \"x\"]", xmlns)) != null)
            {
                RestMand += "x";
                // The comma-separated list is added as it stands, with no trimming, so "a, b" adds
                // "a" and " b" with a leading space.
                ActiveXUrls.AddRange(node.InnerText.Split(','));
            }
        }


        #region Bit Fields Properties (Restrictions, PlatformIds)

        /// <summary>
        /// Each Has* property reports whether its letter appears in RestMand, that is, whether that
        /// restriction type was present in the XML the license came from.
        /// </summary>
        public bool HasExpireDate { get { return 0 <= RestMand.IndexOf("e"); } }

        public bool HasMaxDays { get { return 0 <= RestMand.IndexOf("m"); } }

        public bool HasMaxTrials { get { return 0 <= RestMand.IndexOf("t"); } }

        public bool HasDomains { get { return 0 <= RestMand.IndexOf("d"); } }

        public bool HasIPs { get { return 0 <= RestMand.IndexOf("n"); } }

        public bool HasBaseUrls { get { return 0 <= RestMand.IndexOf("b"); } }

        public bool HasHardware { get { return 0 <= RestMand.IndexOf("h"); } }

        public bool HasActiveXUrls { get { return 0 <= RestMand.IndexOf("x"); } }

        #endregion

        /// <summary>
        /// IsEvaluationLicense and IsEvalution test the same condition; IsPaid covers development,
        /// runtime and any higher category.
        /// </summary>
        public bool IsEvaluationLicense { get { return (Category == 1); } }
        public bool IsDevelopmentLicense { get { return (Category == 2); } }
        public bool IsRuntimeLicense { get { return (Category == 3); } }
        public bool IsEvalution { get { return (1 == this.Category); } }
        public bool IsPaid { get { return (2 <= this.Category); } }

        /// <summary>
        /// Defined only for categories 1 and 2; any other category throws AccuResException with
        /// ERR_GEN_ERROR instead of returning a value.
        /// </summary>
        public short EvaluationPlatform
        {
            get
            {
                if (Category == 1 || Category == 2)
                    return Features.SinglePlatform;
                else
                    throw new AccuResException(AccuResult.ERR_GEN_ERROR);
            }
        }

        /// <summary>
        /// True when the license names itself as its own parent by access key and has no registered
        /// hardware. Two null keys also count as equal here.
        /// </summary>
        public bool IsAssembledKit { get { return AccessKey == ParentAccessKey && 0 == Hardware.Count; } }

        /// <summary>
        /// Only category 2 returns platforms; every other category throws, even when Features has
        /// entries.
        /// </summary>
        public short[] ProductPlatforms
        {
            get
            {
                if (Category == 2) return Features.Platforms;
                else throw new AccuResException(AccuResult.ERR_GEN_ERROR);
            }
        }
        /// <summary>
        /// Categories 1 and 3 return platforms, so an evaluation license answers both this and
        /// EvaluationPlatform, while category 2 throws.
        /// </summary>
        public short[] RuntimePlatforms
        {
            get
            {
                if (Category == 3 || Category == 1) return Features.Platforms;
                else throw new AccuResException(AccuResult.ERR_GEN_ERROR);
            }
        }

        /// <summary>
        /// Builds one "product-platform-majorversion" string per platform. Hardware entries are
        /// used when there are any, otherwise feature sets, and the order follows each collection's
        /// enumeration.
        /// </summary>
        public string[] Targets
        {
            get
            {
                List<string> targets = new List<string>();
                float version;
                // Parsed with the invariant culture so "3.7" reads the same everywhere. If
                // VersionLast is null or not a number, an empty array is returned and Hardware and
                // Features are never checked.
                if (float.TryParse(VersionLast, NumberStyles.Float, CultureInfo.InvariantCulture, out version))
                {
                    if ((Hardware != null) && (Hardware.Count > 0))
                    {
                        foreach (Hardware h in Hardware.Values)
                        {
                            // Example: Product 12, platform 5 and VersionLast "3.7" give "12-5-3",
                            // since the cast to int drops the fraction.
                            targets.Add(string.Format("{0}-{1}-{2}", Product, h.PlatformId, (int)version));
                        }
                    }
                    else if ((Features != null) && (Features.Count > 0))
                    {
                        foreach (FeatureSet fs in Features.Values)
                        {
                            targets.Add(string.Format("{0}-{1}-{2}", Product, fs.Platform, (int)version));
                        }
                    }
                    else
                    {
                        // Reached only with a parseable version and neither hardware nor features,
                        // which is the case PlatformTargets keeps Equals and GetHashCode away
                        // from.
                        throw new AccuResException(AccuResult.ERR_LIC_ATTRIBUTES_MISSING);
                    }
                }
                return targets.ToArray();
            }
        }

        // Targets of a license that has platforms, none for one without: those are told apart by Hardware and Features
        string[] PlatformTargets
        {
            get { return (0 < Hardware.Count || 0 < Features.Count) ? Targets : new string[0]; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Fields that are optional in the XML are written only when set, while core fields
            // such as AccessKey and LicenseKey always get a line, even when empty.
            sb.AppendFormat("AccessKey: {0}", AccessKey); sb.AppendLine();
            if (!string.IsNullOrEmpty(ParentAccessKey)) { sb.AppendFormat("ParentAccessKey: {0}", ParentAccessKey); sb.AppendLine(); }
            if (!string.IsNullOrEmpty(ParentName)) { sb.AppendFormat("Parent: {0}", ParentName); sb.AppendLine(); }
            sb.AppendFormat("AccountProductId: {0}", AccountProductId); sb.AppendLine();
            sb.AppendFormat("Product: {0} ({1})", ProductName, Product); sb.AppendLine();
            sb.AppendFormat("Description: {0}", ProductDescription); sb.AppendLine();
            if (!string.IsNullOrEmpty(Edition)) { sb.AppendFormat("Edition: {0}", Edition); sb.AppendLine(); }
            sb.AppendFormat("Version: {0} - {1}", VersionFirst, VersionLast); sb.AppendLine();
            sb.AppendFormat("Category: {0}", Category); sb.AppendLine();

            if (0 < Duration) { sb.AppendFormat("Duration: {0}", Duration); sb.AppendLine(); }
            if (DateTime.MinValue != ExpirationDate) { sb.AppendFormat("Expiration: {0}", ExpirationDate); sb.AppendLine(); }
            if (0 < MaxTrials) { sb.AppendFormat("MaxTrials: {0}", MaxTrials); sb.AppendLine(); }

            sb.AppendFormat("Solution Key: {0}", SolutionKey); sb.AppendLine();

            sb.AppendFormat("RestMand: {0}", RestMand); sb.AppendLine();
            sb.AppendFormat("Maximum Registrations: {0}", MaximumRegistrations); sb.AppendLine();

            if (!string.IsNullOrEmpty(NetMask)) { sb.AppendFormat("NetMask: {0}", NetMask); sb.AppendLine(); }
            if (!string.IsNullOrEmpty(BaseURL)) { sb.AppendFormat("BaseUrl: {0}", BaseURL); sb.AppendLine(); }
            if (!string.IsNullOrEmpty(DomainName)) { sb.AppendFormat("DomainName: {0}", DomainName); sb.AppendLine(); }
            if (0 < ActiveXUrls.Count)
            {
                sb.AppendFormat("ActiveX Urls: ");
                sb.Append(ActiveXUrls.ToString());
                sb.AppendLine();
            }

            if (!string.IsNullOrEmpty(AppName)) { sb.AppendFormat("AppName: {0}", AppName); sb.AppendLine(); }
            sb.AppendFormat("OEM: {0}", OEMLicense.ToString()); sb.AppendLine();

            sb.AppendFormat("LicenseKey: {0}", LicenseKey); sb.AppendLine();
            // Only the date part is printed, in the current culture's long date format.
            sb.AppendFormat("LicenseKeyGenDate (UTC): {0}", LicenseKeyGenerationDate.ToLongDateString()); sb.AppendLine();

            sb.AppendFormat("Features: ");
            sb.Append(Features.ToString());
            sb.AppendLine();
            sb.AppendFormat("Hardware: ");
            sb.Append(this.Hardware.ToString());
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Order matters: the same targets in another order compare unequal. Strings are compared
        /// with ordinal equality.
        /// </summary>
        static bool SameTargets(string[] targets1, string[] targets2)
        {
            if (targets1.Length != targets2.Length) return false;
            for (int i = 0; i < targets1.Length; i++)
            {
                if (targets1[i] != targets2[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false for null or for any object that isn't a License. Scalar fields are
        /// compared with == or !=, then each collection is compared by content rather than by
        /// reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            License that = obj as License;
            if (null == that) return false;
            if (null != that)
            {
                if (this.AccessKey != that.AccessKey) return false;
                if (this.AccountProductId != that.AccountProductId) return false;
                if (this.AppName != that.AppName) return false;
                if (this.BaseURL != that.BaseURL) return false;
                if (this.Category != that.Category) return false;
                if (this.DomainName != that.DomainName) return false;
                if (this.Duration != that.Duration) return false;
                if (this.Edition != that.Edition) return false;
                if (this.EnvExchangeTimeout != that.EnvExchangeTimeout) return false;
                if (this.ExpirationDate != that.ExpirationDate) return false;
                if (this.LicenseKey != that.LicenseKey) return false;
                if (this.LicenseKeyGenerationDate != that.LicenseKeyGenerationDate) return false;
                if (this.LicenseKeyVersion != that.LicenseKeyVersion) return false;
                if (this.MaximumRegistrations != that.MaximumRegistrations) return false;
                if (this.MaxTrials != that.MaxTrials) return false;
                if (this.NetMask != that.NetMask) return false;
                if (this.OEMLicense != that.OEMLicense) return false;
                if (this.ParentAccessKey != that.ParentAccessKey) return false;
                if (this.ParentName != that.ParentName) return false;
                if (this.Product != that.Product) return false;
                if (this.ProductDescription != that.ProductDescription) return false;
                if (this.ProductName != that.ProductName) return false;
                if (this.RestMand != that.RestMand) return false;
                if (this.SolutionKey != that.SolutionKey) return false;
                if (this.StorageType != that.StorageType) return false;
                // PlatformTargets is used instead of Targets, so a license with no hardware and no
                // features compares as empty instead of throwing.
                if (!SameTargets(this.PlatformTargets, that.PlatformTargets)) return false;
                if (this.VersionFirst != that.VersionFirst) return false;
                if (this.VersionLast != that.VersionLast) return false;

                // Each collection is checked from both sides, so a key or URL present on only one
                // side fails whichever side holds it, and the two sides must end up holding the
                // same key sets.
                foreach (KeyValuePair<short, FeatureSet> kvp in this.Features)
                {
                    if (false == (that.Features.ContainsKey(kvp.Key) && kvp.Value.SetEquals(that.Features[kvp.Key]))) return false;
                }
                foreach (KeyValuePair<short, FeatureSet> kvp in that.Features)
                {
                    if (false == (this.Features.ContainsKey(kvp.Key) && kvp.Value.SetEquals(this.Features[kvp.Key]))) return false;
                }

                foreach (KeyValuePair<short, Hardware> kvp in this.Hardware)
                {
                    if (!that.Hardware.ContainsKey(kvp.Key) || kvp.Value.PlatformId != that.Hardware[kvp.Key].PlatformId || kvp.Value.HardwareInformation != that.Hardware[kvp.Key].HardwareInformation)
                        return false;
                }
                foreach (KeyValuePair<short, Hardware> kvp in that.Hardware)
                {
                    if (!this.Hardware.ContainsKey(kvp.Key) || kvp.Value.PlatformId != this.Hardware[kvp.Key].PlatformId || kvp.Value.HardwareInformation != this.Hardware[kvp.Key].HardwareInformation)
                        return false;
                }

                // The check is by membership only, so order and repeats don't matter:
                // ["a","a","b"] equals ["b","a"].
                foreach (string p in this.ActiveXUrls)
                    if (false == that.ActiveXUrls.Contains(p)) return false;
                foreach (string p in that.ActiveXUrls)
                    if (false == this.ActiveXUrls.Contains(p)) return false;

                foreach (KeyValuePair<string, string> kvp in this.MetaAttributes)
                {
                    if (!that.MetaAttributes.ContainsKey(kvp.Key) || kvp.Value.CompareTo(that.MetaAttributes[kvp.Key]) != 0)
                        return false;
                }
                foreach (KeyValuePair<string, string> kvp in that.MetaAttributes)
                {
                    if (!this.MetaAttributes.ContainsKey(kvp.Key) || kvp.Value.CompareTo(this.MetaAttributes[kvp.Key]) != 0)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Mixes the fields Equals compares, starting from 31 and multiplying by 13 before each
        /// field is added. The unchecked block lets the products wrap on overflow instead of
        /// throwing. Null strings hash as "", so null and "" contribute the same value. Collections
        /// add only their size, which equal licenses always share, because matching keys in both
        /// directions forces equal Hardware, Features and MetaAttributes counts.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 31;
            unchecked
            {
                hash = 13 * hash + (this.AccessKey ?? "").GetHashCode();
                hash = 13 * hash + (this.AccountProductId ?? "").GetHashCode();
                hash = 13 * hash + (this.AppName ?? "").GetHashCode();
                hash = 13 * hash + (this.BaseURL ?? "").GetHashCode();
                hash = 13 * hash + this.Category.GetHashCode();
                hash = 13 * hash + (this.DomainName ?? "").GetHashCode();
                hash = 13 * hash + this.Duration.GetHashCode();
                hash = 13 * hash + (this.Edition ?? "").GetHashCode();
                hash = 13 * hash + this.EnvExchangeTimeout.GetHashCode();
                // Guarded by the same category test EvaluationPlatform makes, so this call never
                // reaches its throw.
                if ((this.IsEvaluationLicense || this.IsDevelopmentLicense) && 1 == this.Features.Count)
                    hash = 13 * hash + this.EvaluationPlatform.GetHashCode();
                hash = 13 * hash + this.ExpirationDate.GetHashCode();
                hash = 13 * hash + (this.LicenseKey ?? "").GetHashCode();
                hash = 13 * hash + this.LicenseKeyGenerationDate.GetHashCode();
                hash = 13 * hash + this.LicenseKeyVersion.GetHashCode();
                hash = 13 * hash + this.MaximumRegistrations.GetHashCode();
                hash = 13 * hash + this.MaxTrials.GetHashCode();
                hash = 13 * hash + (this.NetMask ?? "").GetHashCode();
                hash = 13 * hash + this.OEMLicense.GetHashCode();
                hash = 13 * hash + (this.ParentAccessKey ?? "").GetHashCode();
                hash = 13 * hash + (this.ParentName ?? "").GetHashCode();
                hash = 13 * hash + this.Product.GetHashCode();
                hash = 13 * hash + (this.ProductDescription ?? "").GetHashCode();
                hash = 13 * hash + (this.ProductName ?? "").GetHashCode();
                hash = 13 * hash + this.RestMand.GetHashCode();
                hash = 13 * hash + (this.SolutionKey ?? "").GetHashCode();
                hash = 13 * hash + this.StorageType.GetHashCode();
                hash = 13 * hash + string.Join(",", this.PlatformTargets).GetHashCode();
                hash = 13 * hash + (this.VersionFirst ?? "").GetHashCode();
                hash = 13 * hash + (this.VersionLast ?? "").GetHashCode();
                hash = 13 * hash + this.Hardware.Count.GetHashCode();
                hash = 13 * hash + this.Features.Count.GetHashCode();
                // Counts distinct URLs because Equals ignores repeats: the lists ["a","a"] and
                // ["a"] are equal, and both count 1 here.
                hash = 13 * hash + new HashSet<string>(this.ActiveXUrls.ToArray()).Count.GetHashCode();
                hash = 13 * hash + this.MetaAttributes.Count.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Reads the named property from both licenses by reflection and prints both values with
        /// ToString. A name that matches no public property, or a null value, prints as an empty
        /// string. Example: Duration 30 against 0 writes "Duration: '30' != '0'".
        /// </summary>
        static void AddDiff(StringBuilder sb, string field, License lic1, License lic2)
        {
            string val1 = "";
            string val2 = "";
            var pinfo1 = lic1.GetType().GetProperty(field);
            if (pinfo1 != null)
            {
                var obj1 = pinfo1.GetValue(lic1, null);
                if (obj1 != null)
                {
                    val1 = obj1.ToString();
                }
            }
            var pinfo2 = lic2.GetType().GetProperty(field);
            if (pinfo2 != null)
            {
                var obj2 = pinfo2.GetValue(lic2, null);
                if (obj2 != null)
                {
                    val2 = obj2.ToString();
                }
            }
            sb.AppendFormat("{0}: '{1}' != '{2}'", field, val1, val2);
            sb.AppendLine();
        }

        /// <summary>
        /// Writes a header with this license's AccessKey, then one line per differing scalar
        /// property. Each collection is scanned once from each side, and each scan stops at its
        /// first mismatch, so a collection adds at most two lines. Identical licenses yield only
        /// the header.
        /// </summary>
        public string Diff(License that)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("License Diff - AccessKey: {0}", AccessKey); sb.AppendLine();

            if (this.AccessKey != that.AccessKey) AddDiff(sb, "AccessKey", this, that);
            if (this.AccountProductId != that.AccountProductId) AddDiff(sb, "AccountProductId", this, that);
            if (this.AppName != that.AppName) AddDiff(sb, "AppName", this, that);
            if (this.BaseURL != that.BaseURL) AddDiff(sb, "BaseURL", this, that);
            if (this.Category != that.Category) AddDiff(sb, "Category", this, that);
            if (this.DomainName != that.DomainName) AddDiff(sb, "DomainName", this, that);
            if (this.Duration != that.Duration) AddDiff(sb, "Duration", this, that);
            if (this.Edition != that.Edition) AddDiff(sb, "Edition", this, that);
            if (this.EnvExchangeTimeout != that.EnvExchangeTimeout) AddDiff(sb, "EnvExchangeTimeout", this, that);
            if (this.ExpirationDate != that.ExpirationDate) AddDiff(sb, "ExpirationDate", this, that);
            if (this.LicenseKey != that.LicenseKey) AddDiff(sb, "LicenseKey", this, that);
            if (this.LicenseKeyGenerationDate != that.LicenseKeyGenerationDate) AddDiff(sb, "LicenseKeyGenerationDate", this, that);
            if (this.LicenseKeyVersion != that.LicenseKeyVersion) AddDiff(sb, "LicenseKeyVersion", this, that);
            if (this.MaximumRegistrations != that.MaximumRegistrations) AddDiff(sb, "MaximumRegistrations", this, that);
            if (this.MaxTrials != that.MaxTrials) AddDiff(sb, "MaxTrials", this, that);
            if (this.NetMask != that.NetMask) AddDiff(sb, "NetMask", this, that);
            if (this.OEMLicense != that.OEMLicense) AddDiff(sb, "OEMLicense", this, that);
            if (this.ParentAccessKey != that.ParentAccessKey) AddDiff(sb, "ParentAccessKey", this, that);
            if (this.ParentName != that.ParentName) AddDiff(sb, "ParentName", this, that);
            if (this.Product != that.Product) AddDiff(sb, "Product", this, that);
            if (this.ProductDescription != that.ProductDescription) AddDiff(sb, "ProductDescription", this, that);
            if (this.ProductName != that.ProductName) AddDiff(sb, "ProductName", this, that);
            if (this.RestMand != that.RestMand) AddDiff(sb, "RestMand", this, that);
            if (this.SolutionKey != that.SolutionKey) AddDiff(sb, "SolutionKey", this, that);
            if (this.StorageType != that.StorageType) AddDiff(sb, "StorageType", this, that);
            if (this.VersionFirst != that.VersionFirst) AddDiff(sb, "VersionFirst", this, that);
            if (this.VersionLast != that.VersionLast) AddDiff(sb, "VersionLast", this, that);

            foreach (KeyValuePair<short, FeatureSet> kvp in this.Features)
            {
                if (false == (that.Features.ContainsKey(kvp.Key) && kvp.Value.SetEquals(that.Features[kvp.Key]))) { AddDiff(sb, "Features", this, that); break; }
            }
            foreach (KeyValuePair<short, FeatureSet> kvp in that.Features)
            {
                if (false == (this.Features.ContainsKey(kvp.Key) && kvp.Value.SetEquals(this.Features[kvp.Key]))) { AddDiff(sb, "Features", this, that); break; }
            }

            foreach (KeyValuePair<short, Hardware> kvp in this.Hardware)
            {
                if (!that.Hardware.ContainsKey(kvp.Key) || kvp.Value.PlatformId != that.Hardware[kvp.Key].PlatformId || kvp.Value.HardwareInformation != that.Hardware[kvp.Key].HardwareInformation)
                { AddDiff(sb, "Hardware", this, that); break;
                }
            }
            foreach (KeyValuePair<short, Hardware> kvp in that.Hardware)
            {
                if (!this.Hardware.ContainsKey(kvp.Key) || kvp.Value.PlatformId != this.Hardware[kvp.Key].PlatformId || kvp.Value.HardwareInformation != this.Hardware[kvp.Key].HardwareInformation)
                { AddDiff(sb, "Hardware", this, that); break;
                }
            }

            foreach (string p in this.ActiveXUrls)
                if (false == that.ActiveXUrls.Contains(p)) { AddDiff(sb, "ActiveXUrls", this, that); break;
                }
            foreach (string p in that.ActiveXUrls)
                if (false == this.ActiveXUrls.Contains(p)) { AddDiff(sb, "ActiveXUrls", this, that); break;
                }

            foreach (KeyValuePair<string, string> kvp in this.MetaAttributes)
            {
                if (!that.MetaAttributes.ContainsKey(kvp.Key) || kvp.Value.CompareTo(that.MetaAttributes[kvp.Key]) != 0)
                { AddDiff(sb, "MetaAttributes", this, that); break; }
            }
            foreach (KeyValuePair<string, string> kvp in that.MetaAttributes)
            {
                if (!this.MetaAttributes.ContainsKey(kvp.Key) || kvp.Value.CompareTo(this.MetaAttributes[kvp.Key]) != 0)
                { AddDiff(sb, "MetaAttributes", this, that); break; }
            }

            return sb.ToString();
        }
    }
}
