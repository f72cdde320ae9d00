namespace AppUtility.Licenses
{
    /// <summary>
    /// Lists the possible outcomes of entering a license, from no error to invalid.
    /// </summary>
    public enum LicenseError
    {
        NoError,
        LicenseAlreadyEntered,
        LicenseInvalid
    }
}
