/*
 * Supplies the concrete values behind ApplicationInfoBase.Current: names, web address, license key
 * value and an empty update folder.
 */
namespace Manager.AppUtility
{
    /// <summary>
    /// Application information.
    /// </summary>
    public class ApplicationInfo : ApplicationInfoBase
    {
        /// <summary>
        /// Never assigned, so both flags read false.
        /// </summary>
        public override bool UpdateStatistics { get; }

        public override bool IgnoreUpdateHashChecking { get; }

        public override string AppName { get; } = "Garlevo-Qualevel Machine Tester Link";

        /// <summary>
        /// Forms the last folder of the My Documents path in CommonData.
        /// </summary>
        public override string AppShortName { get; } = "MTLink";

        public override string Url { get; } = "http://www.garlevo-qualevel.com";

        public override string MesmKopaKoda { get; } = "<SW_LICENSE_KEY>";

        public override string UpdateFolder { get; } = "";
    }
}
