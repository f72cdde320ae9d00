namespace Ion.Sdk.Ici.Communication.Standard.BaseTranslator
{
    /// <summary>
    /// Tells which OEM owns a project file from the instrument profile it was made for.
    /// </summary>
    public static class FileOwnerDecoder
    {
        /// <summary>
        /// The owner is the OEM (FileOwner) whose instruments carry the profile. The table of
        /// profiles by OEM is not part of this code base, so every profile gives an unknown
        /// (empty) owner, which the program's owner check treats as foreign.
        /// </summary>
        public static string GetFileOwnerFromProfile(string profileCode)
        {
            return string.Empty;
        }
    }
}
