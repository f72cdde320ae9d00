namespace Manager.AppUtility
{
    /// <summary>
    /// AccordingToSettings equals Custom, so a switch cannot list both as separate cases.
    /// </summary>
    public enum ProReportAffiliationDataSelection
    {
        Automatic, 
        Custom,
        // The reports' name for the custom selection made in the settings.
        AccordingToSettings = Custom
    }
}
