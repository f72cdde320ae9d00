/*
 * Holds optional replacements for the log file path and application data folder name; both stay
 * null unless set.
 */
namespace Ion.Tools.IonLogger.Config
{
    public class LoggerSettingOverrides
    {
        public string? FullLogPathOverride { get; set; } 
        public string? AppDataFolderNameOverride { get; set; }


        public void SetFullLogPathOverride(string path)
        {
            this.FullLogPathOverride = path;
        }
    }
}
