using System;
using System.IO;
using Manager.Tests.InterLayer;
using Layer = global::InterLayer.InterLayer;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The program's own catalogue (its report definitions included) and its report plug-ins
    /// beside the loaded program assembly.
    /// </summary>
    internal static class ReportCatalogue
    {
        private static readonly object Locker = new object();
        private static bool copied;

        /// <summary>
        /// The plug-in folder beside the loaded program assembly. The test runner may run a shadow
        /// copy of it, which gets the built plug-ins as the program folder has them.
        /// </summary>
        public static string PluginsBesideHost()
        {
            lock (Locker)
            {
                var assembly = typeof(global::Reports.ReportPluginManager).Assembly;
                var built = Path.Combine(Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath), "Reports");
                var host = Path.Combine(Path.GetDirectoryName(assembly.Location), "Reports");
                if (!copied && !string.Equals(built, host))
                {
                    // The program has its own libraries loaded before any report is made; loading
                    // them here keeps the plug-ins from resolving them from the copy all at once.
                    foreach (var reference in Directory.GetFiles(Path.GetDirectoryName(built), "*.dll"))
                        try { System.Reflection.Assembly.Load(System.Reflection.AssemblyName.GetAssemblyName(reference)); } catch (BadImageFormatException) { }
                    Directory.CreateDirectory(host);
                    foreach (var file in Directory.GetFiles(built, "*.dll"))
                        File.Copy(file, Path.Combine(host, Path.GetFileName(file)), true);
                }
                copied = true;
                return host;
            }
        }

        public static Layer IntLayer => Catalogues.IntLayer;
    }
}
