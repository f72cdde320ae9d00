/*
 * Static access point for licensing. It owns one shared LicenseCollection, created lazily through
 * Licenses, and offers lookups over it. LicenseTable reads a serial's keys through
 * Najdidovoljenjazakljuc. KreirajKljucInShrani has IzracunDovoljenj compute a key and stores it
 * through the collection. Older entries are also read from the current user's registry.
 */
using Manager.AppUtility;
using Manager.AppUtility.Licenses;
using Manager.Util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AppUtility.Licenses
{
    public static class PomocnikZaDovoljenja
    {
        /// <summary>
        /// Both events start with an empty handler, so raising them needs no subscribers.
        /// </summary>
        public static event EventHandler AddedLicenses = (e, k) => { };
        static InstrumentLicense currentLicense = null;

        public static event EventHandler RemovedLicenses = (e, k) => { };

        static LicenseCollection licenses = null;
        
        /// <summary>
        /// Notifies subscribers with currentLicense as the sender, then appends its string form to
        /// the LicenseKeys setting and saves it, and finally adds it to the shared collection.
        /// </summary>
        public static void OnAddedLicenses(EventArgs e)
        {
            if (AddedLicenses != null)
            {
                AddedLicenses(currentLicense, e);
                Settings.Default.LicenseKeys.Add(currentLicense.ToString());
                Settings.Default.Save();
                Licenses.Add(currentLicense);
            }
        }

        /// <summary>
        /// Notifies subscribers, then removes currentLicense from the shared collection. The
        /// license file is not rewritten here.
        /// </summary>
        public static void OnRemovedLicenses(EventArgs e)
        {
            if (RemovedLicenses != null)
            {
                RemovedLicenses(currentLicense, e);
                Licenses.Remove(currentLicense);
            }
        }

        /// <summary>
        /// Matches the serial exactly, without trimming, and returns that license's live key list.
        /// Returns null when the serial is unknown or the lookup throws.
        /// </summary>
        public static BindingList<LicenseKey> Najdidovoljenjazakljuc(string serial)
        {
            try
            {
                InstrumentLicense lic = Licenses.FirstOrDefault(x => x.SerialNumber == serial);
                if (lic != null)
                    return lic.LicenseKeys;

                return null;
            }
            catch
            {
                return null;
            }
            
        }
        public static bool HasAtLeastOneProLicense()
        {
            return Licenses.Any(l => l.LicenseKeys.Any(k => k.FeatureSet.SetType == FeatureSetEnums.FeatureSetType.Pro));
        }

        /// <summary>
        /// The first access constructs the collection, which loads the license file. Later accesses
        /// return the same instance.
        /// </summary>
        public static LicenseCollection Licenses
        {
            get
            {
                if (licenses == null)
                {
                    licenses = new LicenseCollection();
                }
                return licenses;
            }
        }

        /// <summary>
        /// Tries the two subkeys in order and keeps the matches from the first subkey that has any.
        /// That list, which may be empty, goes to ObstajaStaroProDovoljenje, which sets
        /// oldInstrumentkey. Errors are logged and give false.
        /// </summary>
        public static bool TryToFindEuroLinkProLicense(string serial, out string oldInstrumentkey)
        {
            oldInstrumentkey = "";

            try
            {
                string[] regKeys = new string[] { @"Software\EuroLink - PRO_EU", @"Software\EuroLink - PRO_UK" };

                List<Tuple<string, string>> fitSerialAndCode = new List<Tuple<string, string>>();
                foreach (string regKey in regKeys)
                {
                    fitSerialAndCode = FindEuroLinkPRoLicense(serial, regKey);
                    if (fitSerialAndCode.Any())
                        break;
                }

                using (var sysnew = new IzracunDovoljenj())
                {
                    if (sysnew.ObstajaStaroProDovoljenje(fitSerialAndCode, out oldInstrumentkey))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteTrace("Error finding eurolink PRO" + ex.Message);
                MLogger.WriteError("Error finding eurolink PRO", true);
            }
            return false;
        }

        /// <summary>
        /// Reads the string value Preveri_PL, splits it on the sequence backslash-semicolon and
        /// each entry on '/', then keeps the entries whose trimmed first part equals the trimmed
        /// serial. For example, S1/P1\;S2/P2 with serial S1 gives [(S1, P1)]. A missing key or
        /// value, an entry without '/', or any other error gives an empty list.
        /// </summary>
        private static List<Tuple<string, string>> FindEuroLinkPRoLicense(string serial, string regKey)
        {
            List<Tuple<string, string>> profilecodeAndserial = new List<Tuple<string, string>>();
            try
            {
                //HKEY_CURRENT_USER\Software\EuroLink - PRO_EU Ali HKEY_CURRENT_USER\Software\EuroLink - PRO_UK
                using (RegistryKey rkCompany = Registry.CurrentUser.OpenSubKey(regKey))
                {
                    if (rkCompany != null)
                    {
                        object myServer = rkCompany.GetValue("Preveri_PL");
                        if (myServer != null)
                        {
                            string[] strss = (myServer as string).Trim().Split(new string[] { @"\;" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string item in strss)
                            {
                                var splittedArray = item.Split(new char[] { '/' });
                                profilecodeAndserial.Add(new Tuple<string, string>(splittedArray[0], splittedArray[1]));
                            }

                            return profilecodeAndserial.Where(x => x.Item1.Trim().Equals(serial.Trim())).ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteTrace("Error finding eurolink PRO" + ex.Message);
                MLogger.WriteError("Error finding eurolink PRO", true);
            }
            return new List<Tuple<string, string>>();
        }

        /// <summary>
        /// A null featureSet returns NoError without creating or storing anything. Otherwise the
        /// computed key goes through AddAndStoreLicense, whose LicenseError reports duplicate or
        /// invalid keys.
        /// </summary>
        public static LicenseError KreirajKljucInShrani(string serialNumber, string profilCode, FeatureSet featureSet)
        {
            if (featureSet == null)
                return LicenseError.NoError;

            using (var newValidator = new IzracunDovoljenj())
            {
                var keys = newValidator.izracunStaregaDovoljenja(serialNumber, featureSet, profilCode);
                return Licenses.AddAndStoreLicense(serialNumber, keys);
            }
        }
    }
}
