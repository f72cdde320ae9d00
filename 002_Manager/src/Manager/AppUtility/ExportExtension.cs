/*
 * Lists the export formats, with lowercase member names for excel and xml.
 */
namespace Manager.AppUtility
{
    public enum ExportExtension
    {
        excel,
        xml,
    }
}
