namespace Manager.Utility
{
    using NLog;
    using Reports;

    /// <summary>
    /// This class contains all methods which work specifically with Reports
    /// </summary>
    public static class ReportUtility
    {
        private static ReportPluginManager reportPluginManager = null;
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The plugin manager for "Reports" is created on first access and reused afterwards.
        /// </summary>
        public static ReportPluginManager ReportPluginManager {
            get
            {
                reportPluginManager = reportPluginManager ?? new Reports.ReportPluginManager("Reports");
                 return reportPluginManager; 
            } 
        }
    }
}
