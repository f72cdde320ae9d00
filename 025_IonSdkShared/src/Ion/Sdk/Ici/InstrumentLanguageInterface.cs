namespace Ion.Sdk.Ici
{
    /// <summary>
    /// The data display language (a LanguageInfo id) that downloaded projects are read in; set it
    /// before a download starts.
    /// </summary>
    public static class InstrumentLanguageInterface
    {
        public static int DownloadLanguageId { get; private set; }

        public static void SetInstrumentDownloadLanguage(int languageId)
        {
            DownloadLanguageId = languageId;
        }
    }
}
