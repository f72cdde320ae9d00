/*
 * A read-only property descriptor for InstrumentLicense. Its value is the first license key whose
 * profile label matches the descriptor's name. Setting and resetting do nothing, and the value is
 * never serialized.
 */
using Manager.Util;
using System;
using System.ComponentModel;

namespace AppUtility.Licenses
{
    public class LicensePropertyDescriptor : PropertyDescriptor
    {

        public LicensePropertyDescriptor(string name)
            : base(name, null)
        {
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(InstrumentLicense); }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return typeof(int); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override void SetValue(object component, object value)
        {
        }

        /// <summary>
        /// Labels each key's profile as DEMO, UK or UK_NICEIC, and any other profile as LicenseKey,
        /// then returns the first key whose label equals Name. For a descriptor named UK on a
        /// license holding a Demo key and then a UK key, the label DEMO does not match and the UK
        /// key is returned. A descriptor named LicenseKey matches any profile outside those three.
        /// With no match, the result is an empty string.
        /// </summary>
        public override object GetValue(object component)
        {
            InstrumentLicense instrumentLicense = (InstrumentLicense)component;
            string profilCodeName = "";
            foreach (LicenseKey licenseKey in instrumentLicense.LicenseKeys)
            {
                switch (licenseKey.FeatureSet.Profil)
                {
                    case FeatureSetEnums.FeatureSetProfil.Demo:
                        profilCodeName = "DEMO";
                        break;
                    case FeatureSetEnums.FeatureSetProfil.UK:
                        profilCodeName = "UK";
                        break;
                    case FeatureSetEnums.FeatureSetProfil.UK_NICEIC:
                        profilCodeName = "UK_NICEIC";
                        break;
                    default:
                        profilCodeName = "LicenseKey";
                        break;
                }
                try
                {
                    if (profilCodeName == this.Name)
                    {
                        return licenseKey.Key;
                    }
                }
                catch (Exception ex)
                {
                    MLogger.WriteError(ex.StackTrace, true);
                    return "";
                }
            }
            return "";
        }
    }
}
