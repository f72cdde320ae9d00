/*
 * Splits a license string into its version character, two four-character codes and the remaining
 * key.
 */
namespace Manager.AppUtility.Licenses
{
    public class License
    {
        public char LicenseVersion { get; set; }

        public string ProfilCode { get; set; }

        public string SwSet { get; set; }

        public string PublicKey { get; set; }

        /// <summary>
        /// Dashes are removed before slicing; with fewer than nine characters left, Substring
        /// throws, and exactly nine leaves PublicKey empty.
        /// </summary>
        public License(string licesnseString)
        {
            string licesnseStringClean = licesnseString.Trim().Replace("-", "");

            LicenseVersion = licesnseStringClean[0];

            ProfilCode = licesnseStringClean.Substring(1, 4);
            SwSet = licesnseStringClean.Substring(5, 4);

            PublicKey = licesnseStringClean.Substring(9);
        }
    }
}
