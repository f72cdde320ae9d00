/*
 * Names the licensable features that feature sets grant through Feature entries.
 */
namespace AppUtility.Licenses
{
    public enum FeatureName
    {
        DownloadStructure,
        UploadStructure,
        TrendAnalyze,
        PV,
        AutoSequenceEditor,
        DataImport_Export,
        Reporting,
        ProfileLicense,
    }
}
