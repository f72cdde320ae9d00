/*
 * Wraps a parent type descriptor so that its property list starts with the parent's SerialNumber
 * property, and keeps one process-wide license collection that callers fill through
 * LicenseValidator.Add.
 */
using System.ComponentModel;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace AppUtility.Licenses
{
    public class LicenseTypeDescriptor : CustomTypeDescriptor
    {
        public LicenseTypeDescriptor(ICustomTypeDescriptor parent) : base(parent) { }

        public override PropertyDescriptorCollection GetProperties()
        {
            var originalProperties = base.GetProperties();
            // The array keeps the parent's length, and only its first slot is assigned below.
            var result = new PropertyDescriptor[originalProperties.Count];
            int resultLength = 0;

            result[resultLength++] = originalProperties["SerialNumber"];
            
            return new PropertyDescriptorCollection(result);
        }
    }
    public static class LicenseValidator
    {
        private static LicenseCollection licenseCollection = new LicenseCollection();

        public static void Add(InstrumentLicense license)
        {
            licenseCollection.Add(license);
        }
    }
}
