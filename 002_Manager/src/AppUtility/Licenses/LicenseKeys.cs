/*
 * A binding list of keys, so that InstrumentLicense can observe its ListChanged events.
 */
using System.ComponentModel;

namespace AppUtility.Licenses
{
    public class LicenseKeys : BindingList<LicenseKey>
    {
        public LicenseKeys() { }
    }
}
