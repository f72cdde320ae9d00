/*
 * Holds every license key entered for one instrument serial number. LicenseCollection creates one
 * instance per serial and appends any further keys for that serial to its LicenseKeys.
 */
using System.ComponentModel;

namespace AppUtility.Licenses
{
    public class InstrumentLicense : INotifyPropertyChanged
    {
        string serialNumber;
        LicenseKeys licenseKeys = new LicenseKeys();

        public InstrumentLicense(string licenseKey, string serialNumber, FeatureSet featureSet)
        {
            // The first key is added before the ListChanged handler is attached, so construction
            // itself raises no PropertyChanged.
            this.SerialNumber = serialNumber;
            this.LicenseKeys.Add(new LicenseKey(this, licenseKey, featureSet));
            LicenseKeys.ListChanged += LicenseKeys_ListChanged;
        }

        /// <summary>
        /// Forwards any change in the key list as PropertyChanged for "LicenseKeys". Because
        /// LicenseCollection is a BindingList of this type, it turns that event into an
        /// ItemChanged, so a key appended to an existing license also triggers the collection's
        /// recomputation.
        /// </summary>
        void LicenseKeys_ListChanged(object sender, ListChangedEventArgs e)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs("LicenseKeys"));
        }

        /// <summary>
        /// With allKeys, returns one "key+serial" string per key, in list order; for example, key
        /// ABCD on serial 123 gives "ABCD+123". Otherwise it returns a one-element array holding
        /// the object's ToString().
        /// </summary>
        internal string[] ToString(bool allKeys)
        {
            if (allKeys)
            {
                var result = new string[licenseKeys.Count];
                int index = 0;
                foreach (LicenseKey licenseKey in this.LicenseKeys)
                {
                    result[index] = string.Format("{0}+{1}", licenseKey.Key, this.SerialNumber);
                    index++;
                }
                return result;
            }
            else
                return new string[] { this.ToString() };
        }

        public LicenseKeys LicenseKeys
        {
            get { return licenseKeys; }
            set { licenseKeys = value; }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
