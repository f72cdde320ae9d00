/*
 * Keeps the licenses of all instruments, one InstrumentLicense per serial, and persists them as an
 * XML file of License elements whose text is "serial;key". The constructor reads that file and
 * feeds each entry through Add, which parses it, finds the FeatureSet by profile code and attaches
 * the key. AddAndStoreLicense validates a newly typed key before it adds the key and rewrites the
 * file. List changes rebuild AdditionalAllowedRegion and can set HasMI3309License, except while
 * IsLoading is true.
 */
using Manager.AppUtility;
using Manager.AppUtility.Licenses;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace AppUtility.Licenses
{
    public class LicenseCollection : BindingList<InstrumentLicense>, IDisposable
    {
        const string LicensesXMLTag = @"Licenses";
        const string LicenseXMLTag = @"License";
        const string ExtensionName = ".nfo";
        static string filename = Path.Combine(Constants.ApplicationDataFolder, "Licenses" + ExtensionName);

        /// <summary>
        /// While this is true, OnListChanged skips its recomputation. The constructor sets it for
        /// the duration of the file load.
        /// </summary>
        public bool IsLoading { get; set; }

        public bool HasMI3309License
        {
            get;
            set;
        }

        DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// Extra pairs of ints, rebuilt on every list change. They are filled only when
        /// DealerSpecificProperties.AllowAdditionalRenberiaRegions is true.
        /// </summary>
        public List<Tuple<int, int>> AdditionalAllowedRegion = new List<Tuple<int, int>>();

        public LicenseCollection()
        {
            this.IsLoading = true;
            bool isResave = false;

            try
            {
                if (new FileInfo(filename).Exists)
                {
                    IEnumerable<string> licenses = from x in XElement.Load(filename).Elements() select x.Value;
                    if (licenses != null)
                        foreach (string key in licenses)
                        {
                            try
                            {
                                // Add returns false for an entry it cannot parse or match to a
                                // feature set. Such an entry, or one that throws, marks the file
                                // for rewriting.
                                isResave |= !this.Add(key);
                            }
                            catch
                            {
                                isResave = true;
                                MLogger.WriteTrace("License can not be added");
                            }
                        }
                }
                else
                    MLogger.WriteTrace("There is no licenses" + filename);

                // StoreLicenses writes only what was added, so this rewrite drops the rejected
                // entries from the file.
                if (isResave)
                    StoreLicenses();
            }
            catch
            {
                MLogger.WriteTrace("Can not createlicense collection");
            }
            finally
            {
                this.IsLoading = false;
            }

            // This runs after IsLoading is cleared, so this single ItemAdded performs the
            // recomputation that was skipped for each key during the load.
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, 0));
        }

        /// <summary>
        /// Rebuilds the whole file from the current contents, one element per key. Keys are written
        /// without dashes, as LicenseKey stores them. Failures are logged, not thrown.
        /// </summary>
        public void StoreLicenses()
        {
            try
            {
                XDocument doc = new XDocument();
                doc.Add(new XElement(LicensesXMLTag));
                foreach (InstrumentLicense serial in this)
                {
                    foreach (LicenseKey licenseKey in serial.LicenseKeys)
                        doc.Element(LicensesXMLTag).Add(new XElement(LicenseXMLTag, serial.SerialNumber + ";" + licenseKey.Key));
                }
                doc.Save(filename);
            }
            catch
            {
                MLogger.WriteError("Error on storing licnsees", true);
            }
        }

        /// <summary>
        /// A key already present is refused before any validation. Keys starting with "A" go to
        /// SysHashRoot.IsValidKey, and keys starting with "0" or "1" go to
        /// IzracunDovoljenj.IsValidOldKey; a result of 0 means invalid. Any other first character
        /// is rejected. Any exception, including one from a null key, is replaced by a generic
        /// Exception.
        /// </summary>
        public LicenseError AddAndStoreLicense(string serial, string key)
        {
            using (var syshashRoot = new SysHashRoot())
            {
                try
                {
                    if (this.ContainsLicenseKey(key))
                        return LicenseError.LicenseAlreadyEntered;

                    if (key.StartsWith("A"))
                    {
                        if (syshashRoot.IsValidKey(serial, key) == 0)
                            return LicenseError.LicenseInvalid;
                    }
                    else if (key.StartsWith("0") || key.StartsWith("1"))
                    {
                        using (var newValidator = new IzracunDovoljenj())
                        {
                            if (newValidator.IsValidOldKey(serial, key) == 0)
                                return LicenseError.LicenseInvalid;
                        }
                    }
                    else
                        return LicenseError.LicenseInvalid;

                    this.Add(serial + ";" + key);
                    this.StoreLicenses();
                    return LicenseError.NoError;
                }
                catch
                {
                    throw new Exception("Error add new license key");
                }
            }
        }

        /// <summary>
        /// Expects "serial;key", and trims both parts. The profile code is characters 5 to 8 of the
        /// dash-free key; for example, "A1234-WXYZ99" becomes "A1234WXYZ99" and yields "WXYZ". If
        /// no FeatureSet matches, the ';' is missing or the key is too short, the result is false.
        /// A serial that is already present gets the key appended to it; otherwise a new
        /// InstrumentLicense is created.
        /// </summary>
        public bool Add(string licenseSerialCombo)
        {
            string licenseKey = "";
            string serialNO = "";
            FeatureSetList featureSetList = new FeatureSetList();

            try
            {
                string[] serialAndKey = licenseSerialCombo.Split(new char[] { ';' });
                licenseKey = serialAndKey[1].Trim();
                serialNO = serialAndKey[0].Trim();
                FeatureSet set = featureSetList.ListFeatureSet.FirstOrDefault(x => x.ProfilCode.Equals(licenseKey.Trim().Replace("-", "").Substring(5, 4)));
                if (set == null)
                {
                    return false;
                }
                foreach (InstrumentLicense inLicense in this)
                {
                    if (inLicense.SerialNumber.Equals(serialNO))
                    {
                        inLicense.LicenseKeys.Add(new LicenseKey(inLicense, licenseKey, set));
                        return true;
                    }
                }
                base.Add(new InstrumentLicense(licenseKey, serialNO, set));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Characters 5 to 8 of each dash-free key are its profile code, and characters 1 to 4 are
        /// its device profile code. AdditionalAllowedRegion is cleared and rebuilt on every call,
        /// while HasMI3309License is only ever set to true here.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (this.IsLoading)
                return;

            string[] mi3309Profiles = new[] { "AQAA", "AQAD", "AQAH","AQAG", "AQAF" };

            AdditionalAllowedRegion.Clear();

            foreach (LicenseKey s in this.SelectMany(x => x.LicenseKeys))
            {
                string profilecode = s.Key.Trim().Replace("-", "").Substring(5, 4);
                string deviceProfilecode = s.Key.Trim().Replace("-", "").Substring(1, 4);

                if (DealerSpecificProperties.AllowAdditionalRenberiaRegions)
                {
                    if (profilecode == "BACS")
                    {
                        // The Exists check stops (7000, 2) from being added once for every
                        // matching key.
                        if (!AdditionalAllowedRegion.Exists(x => x.Item1 == 7000 && x.Item2 == 2))
                        {
                            AdditionalAllowedRegion.Add(new Tuple<int, int>(7000, 2));
                        }
                    }
                }

                if (mi3309Profiles.Contains(deviceProfilecode))
                    HasMI3309License = true;
            }
        }

        /// <summary>
        /// Stored keys have no dashes, so dashes are removed from the argument before the exact
        /// comparison; "AB-CD" matches a stored "ABCD".
        /// </summary>
        public bool ContainsLicenseKey(string licenseKey)
        {
            foreach (InstrumentLicense s in this)
            {
                if (s.LicenseKeys.Any(k => k.Key.Equals(licenseKey.Replace("-", ""))))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Compares the trimmed serials on both sides and returns the first match, or null if there
        /// is none.
        /// </summary>
        public InstrumentLicense this[string serialNumber]
        {
            get
            {
                foreach (InstrumentLicense license in this)
                {
                    if (license.SerialNumber.Trim().Equals(serialNumber.Trim()))
                    {
                        return license;
                    }
                }
                return null;
            }
        }
        public InstrumentLicense this[string serialNumber, FeatureSet featureSet]
        {
            get
            {
                return this.FirstOrDefault(x => x.SerialNumber.Trim().Equals(serialNumber));
            }
        }

        /// <summary>
        /// Counts the licenses whose trimmed serial equals the trimmed argument.
        /// </summary>
        public int getNumberOfSameSerial(string serialNumber)
        {
            int toReturn = 0;
            foreach (InstrumentLicense license in this)
            {
                if (license.SerialNumber.Trim().Equals(serialNumber.Trim()))
                {
                    toReturn++;
                }
            }
            return toReturn;
        }

        public void Dispose()
        {
            this.Clear();
        }
    }
}
