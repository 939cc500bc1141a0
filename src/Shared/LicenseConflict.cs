/*
 * Decides whether replacing an installed license with another for the same product and version
 * range needs the user's decision. Each license is classed as evaluation or paid, and as the
 * higher or lower side of a per-platform feature comparison. The static table, indexed by the
 * existing license's class and then the replacement's, gives Replace or Prompt for every pair.
 */
using System;
using System.Security.Cryptography;

namespace DrariVan.Lic
{
    public class LicenseConflict
    {
        /// <summary>
        /// These values double as indices into the 4x4 table, so they must stay within 0 to 3.
        /// </summary>
        enum LicenseType
        {
            LowEval   = 0,
            HighEval  = 1,
            LowPaid   = 2,
            HighPaid  = 3
        }

        enum Resolution
        {
            Unknown,
            Replace,
            Prompt
        }

        static Resolution[,] resolution;

        /// <summary>
        /// All sixteen cells are assigned, so a lookup never yields Unknown.
        /// </summary>
        static LicenseConflict()
        {
            resolution = new Resolution[4,4];
            resolution[(int)LicenseType.LowEval, (int)LicenseType.LowEval]   = Resolution.Replace;
            resolution[(int)LicenseType.LowEval, (int)LicenseType.LowPaid]   = Resolution.Replace;
            resolution[(int)LicenseType.LowEval, (int)LicenseType.HighEval]  = Resolution.Replace;
            resolution[(int)LicenseType.LowEval, (int)LicenseType.HighPaid]  = Resolution.Replace;

            resolution[(int)LicenseType.LowPaid, (int)LicenseType.LowEval]   = Resolution.Prompt;
            resolution[(int)LicenseType.LowPaid, (int)LicenseType.LowPaid]   = Resolution.Replace;
            resolution[(int)LicenseType.LowPaid, (int)LicenseType.HighEval]  = Resolution.Prompt;
            resolution[(int)LicenseType.LowPaid, (int)LicenseType.HighPaid]  = Resolution.Replace;

            resolution[(int)LicenseType.HighEval, (int)LicenseType.LowEval]  = Resolution.Replace;
            resolution[(int)LicenseType.HighEval, (int)LicenseType.LowPaid]  = Resolution.Prompt;
            resolution[(int)LicenseType.HighEval, (int)LicenseType.HighEval] = Resolution.Replace;
            resolution[(int)LicenseType.HighEval, (int)LicenseType.HighPaid] = Resolution.Replace;

            resolution[(int)LicenseType.HighPaid, (int)LicenseType.LowEval]  = Resolution.Prompt;
            resolution[(int)LicenseType.HighPaid, (int)LicenseType.LowPaid]  = Resolution.Prompt;
            resolution[(int)LicenseType.HighPaid, (int)LicenseType.HighEval] = Resolution.Prompt;
            resolution[(int)LicenseType.HighPaid, (int)LicenseType.HighPaid] = Resolution.Replace;
        }

        private static Resolution GetResolution(LicenseType existingType, LicenseType replacementType)
        {
            return resolution[(int)existingType, (int)replacementType];
        }

        public static bool RequiresManualResolution(License licenseExisting, License licenseReplacement)
        {
            // Only a different access key for the same product with exactly the same first and
            // last version counts as a conflict; any other pair returns false at once.
            if ((licenseExisting.AccessKey != licenseReplacement.AccessKey) &&
                (licenseExisting.Product == licenseReplacement.Product) &&
                (licenseExisting.VersionFirst == licenseReplacement.VersionFirst) &&
                (licenseExisting.VersionLast == licenseReplacement.VersionLast))
            {


                foreach (short platform in licenseExisting.Features.Platforms)
                {
                    if (licenseReplacement.Features.ContainsKey(platform))
                    {
                        // Only results of exactly -1 or 1 are acted on, so 0 or any other value
                        // leaves this platform unflagged; platforms missing from the replacement
                        // are skipped.
                        int comparison = licenseReplacement.Features[platform].CompareTo(licenseExisting.Features[platform]);
                        switch (comparison)
                        {
                            // The replacement is lower on this platform, so the existing license
                            // is the high side. Per the table this prompts unless both are
                            // evaluations; for example, a paid existing license with an evaluation
                            // replacement gives [HighPaid, LowEval] = Prompt.
                            case -1:
                                LicenseType highExisting = licenseExisting.IsEvalution ? LicenseType.HighEval :  LicenseType.HighPaid;
                                LicenseType lowReplacement = licenseReplacement.IsEvalution ? LicenseType.LowEval : LicenseType.LowPaid;
                                if (LicenseConflict.Resolution.Prompt == LicenseConflict.GetResolution(highExisting, lowReplacement))
                                {
                                    return true;
                                }
                                break;
                            // The replacement is higher, which prompts only when a paid license
                            // would be replaced by an evaluation one ([LowPaid, HighEval]); an
                            // existing evaluation is always replaced.
                            case 1:
                                LicenseType lowExisting = licenseExisting.IsEvalution ? LicenseType.LowEval : LicenseType.LowPaid;
                                LicenseType highReplacement = licenseReplacement.IsEvalution ? LicenseType.HighEval : LicenseType.HighPaid;
                                if (LicenseConflict.Resolution.Prompt == LicenseConflict.GetResolution(lowExisting, highReplacement))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                }
            }

            return false;
        }
    }
}
