/*
 * Decides whether the licenses entered for instrument serials permit a feature in a working
 * region, or a certificate in a given culture for reports. A serial's keys come from
 * PomocnikZaDovoljenja.Najdidovoljenjazakljuc. A key counts only when its FeatureSet grants the
 * request and its validator returns 1: SysHashRoot for "A" keys, and IzracunDovoljenj for keys
 * starting with "0" or "1". The list-based checks require every serial to pass.
 */
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using Manager.AppUtility.Licenses;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AppUtility.Licenses
{
    public class LicenseTable : IDisposable
    {
        private static FeatureSetList featureSetList;
        private FeatureName featureName;

        /// <summary>
        /// Pairs of serial and profile code. Entries with a null serial are removed from this list
        /// itself before each list-based check.
        /// </summary>
        List<(string, string)> serialProfilCodeTupleList = new List<(string, string)>();

        bool disposed = false;

        public LicenseTable(List<(string, string)> _serialProfilCodeTupleList, FeatureName featureName)
        {
            // The caller's list is kept by reference, so those removals also change the caller's
            // list.
            this.serialProfilCodeTupleList = _serialProfilCodeTupleList;
            this.featureName = featureName;
        }

        public LicenseTable(FeatureName featureName)
        {
            this.featureName = featureName;
        }

        /// <summary>
        /// Scans the features of each key's set that match this table's FeatureName, the region id
        /// and Allow. A validated "A" key must also have characters 1 to 4 equal to
        /// instrumentProfilCode; for example, "A1234WXYZ" passes only for "1234", and on a mismatch
        /// the scan continues. Keys starting with "0" or "1" only need to validate. An unknown
        /// serial gives false.
        /// </summary>
        public bool PreveriNaborDovoljenj(string serijska, string instrumentProfilCode, SimpleRegion workingRegion)
        {
            if (featureSetList == null)
                featureSetList = new FeatureSetList();

            try
            {
                var licenseKeys = PomocnikZaDovoljenja.Najdidovoljenjazakljuc(serijska);
                using (var syshashRoot = new SysHashRoot())
                {
                    if (licenseKeys != null)
                    {
                        foreach (LicenseKey key in licenseKeys)
                        {
                            if (key.FeatureSet != null)
                            {
                                foreach (Feature fe in key.FeatureSet.Features.Where(y => y.FeatureName == featureName && y.RegionScopeId == workingRegion.Id && y.FeatureMode == FeatureSetEnums.Mode.Allow))
                                {
                                    if (key.Key.StartsWith("A", StringComparison.InvariantCulture) && syshashRoot.IsValidKey(serijska, key.Key) == 1)
                                    {
                                        if (key.Key.Substring(1, 4).Equals(instrumentProfilCode))
                                        {
                                            return true;
                                        }
                                    }

                                    if (key.Key.StartsWith("0", StringComparison.InvariantCulture) || key.Key.StartsWith("1", StringComparison.InvariantCulture))
                                    {
                                        using (var newValidator = new IzracunDovoljenj())
                                        {
                                            if (newValidator.IsValidOldKey(serijska, key.Key) == 1)
                                            {
                                                return true;
                                            }
                                        }
                                    }   
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Does the same scan as the overload above, but without the profile code comparison. Any
        /// validated "A" key with a matching feature is enough.
        /// </summary>
        public bool PreveriNaborDovoljenj(string serijska, SimpleRegion workingRegion)
        {
            if (featureSetList == null)
                featureSetList = new FeatureSetList();
            
            try
            {
                var licenseKeys = PomocnikZaDovoljenja.Najdidovoljenjazakljuc(serijska);
                using (var syshashRoot = new SysHashRoot())
                {
                    if (licenseKeys != null)
                    {
                        foreach (LicenseKey key in licenseKeys)
                        {
                            if (key.FeatureSet != null)
                            {
                                foreach (Feature fe in key.FeatureSet.Features.Where(y => y.FeatureName == featureName && y.RegionScopeId == workingRegion.Id && y.FeatureMode == FeatureSetEnums.Mode.Allow))
                                {
                                    if (key.Key.StartsWith("A", StringComparison.InvariantCulture) && syshashRoot.IsValidKey(serijska, key.Key) == 1)
                                    {
                                        return true;
                                    }

                                    if (key.Key.StartsWith("0", StringComparison.InvariantCulture) || key.Key.StartsWith("1", StringComparison.InvariantCulture))
                                    {
                                        using (var newValidator = new IzracunDovoljenj())
                                        {
                                            if (newValidator.IsValidOldKey(serijska, key.Key) == 1)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Combines the per-serial results with AND and does not stop early, so every serial is
        /// checked; for example, true and then false gives false. An empty list, after null serials
        /// are dropped, gives false. The second item of each pair is passed as the profile code
        /// only when useProfilCode is true.
        /// </summary>
        public bool PreveriNaborDovoljenj(SimpleRegion workingRegion, bool useProfilCode = true)
        {
            this.serialProfilCodeTupleList.RemoveAll(x => x.Item1 == null);
            bool result = true;
            if (serialProfilCodeTupleList.Count == 0)
                result = false;
            else
                foreach ((string, string) serialProfiCode in serialProfilCodeTupleList)
                {
                    if (useProfilCode)
                        result &= PreveriNaborDovoljenj(serialProfiCode.Item1, serialProfiCode.Item2, workingRegion);
                    else
                        result &= PreveriNaborDovoljenj(serialProfiCode.Item1, workingRegion);
                }
            return result;
        }

        /// <summary>
        /// Every serial must pass, but this loop stops at the first failure. An empty list gives
        /// false. Exceptions are logged and rethrown.
        /// </summary>
        public bool PreveriNaborDovoljenjZaReport(int certId, CultureInfo certificateCulture)
        {
            bool result = false;
            try
            {
                this.serialProfilCodeTupleList.RemoveAll(x => x.Item1 == null);
                bool found = true;
                if (serialProfilCodeTupleList.Count == 0)
                    found = false;
                else
                    foreach ((string, string) serialProfiCode in serialProfilCodeTupleList)
                    {
                        found &= CheckAllFeaturesForReport(certId, certificateCulture, serialProfiCode);
                        if (!found)
                            break;
                    }
                result = found;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Preveri nabor dovoljenj error", ex, true);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns true as soon as one key with a FeatureSet passes the per-key check. No keys for
        /// the serial, or an exception, gives false.
        /// </summary>
        bool CheckAllFeaturesForReport(int certId, CultureInfo certificateCulture, (string, string) serial)
        {
            bool result = false;
            try
            {
                var licenseKeys = PomocnikZaDovoljenja.Najdidovoljenjazakljuc(serial.Item1);
                using (var syshashRoot = new SysHashRoot())
                {
                    if (licenseKeys != null)
                    {
                        // ToList iterates over a copy, so changes to the serial's key list during
                        // the check do not break the enumeration.
                        foreach (LicenseKey key in licenseKeys.ToList())
                        {
                            if (key.FeatureSet != null)
                            {
                                result |= CheckAllFeaturesForReport(certId, certificateCulture, serial, syshashRoot, key);
                                if (result)
                                    break;
                            }
                        }
                    }
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error finding feature set ", ex, true);
                return false;
            }

            return result;
        }

        /// <summary>
        /// Unlike the feature checks, the prefix test here ignores case, so a key starting with "a"
        /// is handled like an "A" key. A validated key passes only if its set lists this
        /// certificate id together with a culture equal to certificateCulture. Keys with any other
        /// prefix give false.
        /// </summary>
        bool CheckAllFeaturesForReport(int certId, CultureInfo certificateCulture, (string, string) serial, SysHashRoot syshashRoot, LicenseKey key)
        {
            bool found = false;
            if (key.Key.StartsWith("A", true, CultureInfo.InvariantCulture))
            {
                if (syshashRoot.IsValidKey(serial.Item1, key.Key) == 1)
                {
                    if (key.FeatureSet.SupportedCertificateNames.Any(x => x.Item1 == certId && x.Item2.Equals(certificateCulture)))
                        found = true;
                }
                else
                    found = false;
            }
            else if (key.Key.StartsWith("0", true, CultureInfo.InvariantCulture) || key.Key.StartsWith("1", true, CultureInfo.InvariantCulture))
            {
                using (var newValidator = new IzracunDovoljenj())
                {
                    if (newValidator.IsValidOldKey(serial.Item1, key.Key) == 1)
                    {
                        if (key.FeatureSet.SupportedCertificateNames.Any(x => x.Item1 == certId && x.Item2.Equals(certificateCulture)))
                            found = true;
                    }
                    else
                        found = false;
                }
            }
            return found;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the disposed flag; a second call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            disposed = true;
        }
        /// <summary>
        /// Tuples compare by both items. Except yields distinct entries, so duplicates count once:
        /// with [(a,x),(b,y)] and recSerials [(a,x)] the result is 2 − 1 = 1, and with
        /// [(a,x),(a,x)] and an empty recSerials it is also 2 − 1 = 1.
        /// </summary>
        public int HowManySerialsAreEquals(List<(string, string)> recSerials)
        {
            return this.serialProfilCodeTupleList.Count - this.serialProfilCodeTupleList.Except(recSerials).Count();
        }
    }
}
