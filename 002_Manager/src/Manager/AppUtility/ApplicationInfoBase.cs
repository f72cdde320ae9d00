using System;
using System.Reflection;


namespace Manager.AppUtility
{
    /// <summary>
    /// Application information base.
    /// </summary>
    public abstract partial class ApplicationInfoBase
    {
        /// <summary>
        /// Current instance of application information base.
        /// </summary>
        public static ApplicationInfo Current { get; } = new ApplicationInfo();

        /// <summary>
        /// Text containing software name.
        /// </summary>
        public abstract string AppName { get;}

        /// <summary>
        /// Text containing software name (short).
        /// </summary>
        public abstract string AppShortName { get;}

        /// <summary>
        /// Application informational version
        /// </summary>
        public string InformationalVersion { get; } = (Attribute.GetCustomAttribute(typeof(ApplicationInfo).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion;

        /// <summary>
        /// Application company
        /// </summary>
        public string Company { get; } = (Attribute.GetCustomAttribute(typeof(ApplicationInfo).Assembly, typeof(AssemblyCompanyAttribute)) as AssemblyCompanyAttribute)?.Company;

        /// <summary>
        /// URL with detailed reading about domain.
        /// </summary>
        public abstract string Url { get; }
        
        /// <summary>
        /// SW license key.
        /// </summary>
        public abstract string MesmKopaKoda { get; }
        
        /// <summary>
        /// URL where all the update files are stored.
        /// </summary>
        public abstract string UpdateFolder { get; }


        /// <summary>
        /// If set to true, application statistics containing failed/passed developers tests will be sent to update server.
        /// </summary>
        public abstract bool UpdateStatistics { get;}
        
        /// <summary>
        /// If set to true downloaded update is always installed without file hash checking.
        /// </summary>
        public abstract bool IgnoreUpdateHashChecking { get;}
    }
}
