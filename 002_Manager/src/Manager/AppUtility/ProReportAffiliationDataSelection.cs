namespace Manager.AppUtility
{
    public enum ProReportAffiliationDataSelection
    {
        Automatic, 
        Custom
    }
}
