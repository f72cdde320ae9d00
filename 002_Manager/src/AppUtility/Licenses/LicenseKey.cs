/*
 * One entered license key, linked to the InstrumentLicense that holds it and to the FeatureSet
 * that its profile code selected.
 */
namespace AppUtility.Licenses
{
    public class LicenseKey
    {
        private InstrumentLicense inLicense;
        private string key;
        private FeatureSet featureSet;

        public InstrumentLicense InstrLicense
        {
            get { return inLicense; }
            set { inLicense = value; }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public FeatureSet FeatureSet
        {
            get { return featureSet; }
            set { featureSet = value; }
        }

        public LicenseKey() { }

        public LicenseKey(InstrumentLicense instLicense, string licenseKey, FeatureSet featureSet) : this()
        {
            this.inLicense = instLicense;
            // Dashes are removed here, so a key built by this constructor is dash-free. Lookups
            // and the fixed substring positions used elsewhere depend on that.
            this.key = licenseKey.Replace("-", "");
            this.featureSet = featureSet;
        }
    }
}
