namespace Ion.Sdk.Ici.Communication.Standard.BaseTranslator
{
    /// <summary>
    /// Tells which instrument owns a project file from the profile code it was made for.
    /// </summary>
    public static class FileOwnerDecoder
    {
        /// <summary>
        /// The owner is the profile code itself, so a project goes back only to instruments of
        /// that profile; an empty code owns nothing.
        /// </summary>
        public static string GetFileOwnerFromProfile(string profileCode)
        {
            return string.IsNullOrWhiteSpace(profileCode) ? string.Empty : profileCode.Trim();
        }
    }
}
