/*
 * Lazily builds, once per process, a temporary copy of the catalogue files shipped beside the
 * InterLayer assembly, and redirects the shared IntLayer to that copy. The Folder getter does this
 * work under a lock. IntLayer and PathOf both read Folder first, so any caller triggers the setup
 * before it touches the layer. The copy is deleted when the app domain unloads or the process
 * exits.
 */
using System;
using System.IO;
using System.Reflection;
using SmartHelpers;
using Layer = global::InterLayer.InterLayer;

namespace Manager.Tests.InterLayer
{
    /// <summary>
    /// Points the process-wide IntLayer at a copy of the catalogues that the build puts beside
    /// InterLayer.dll, so that tests may save lists without touching the shipped files.
    /// </summary>
    internal static class Catalogues
    {
        private static readonly object Locker = new object();
        private static string _folder;

        public static string Folder
        {
            get
            {
                lock (Locker)
                {
                    if (_folder == null)
                    {
                        // CodeBase gives the assembly's location as a URI, and LocalPath turns it
                        // into a file path.
                        var shipped = Path.GetDirectoryName(new Uri(typeof(Layer).Assembly.CodeBase).LocalPath);
                        // The program looks for its own files beside the entry assembly, which here is the test runner.
                        typeof(ExecAssembllyPaths).GetField("_assPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, shipped);
                        var copy = Path.Combine(Path.GetTempPath(), "InterLayerTests-" + Guid.NewGuid().ToString("N"));
                        Copy(Path.Combine(shipped, "BaseStructures"), Path.Combine(copy, "BaseStructures"));
                        File.Copy(Path.Combine(shipped, "InterLayerConfig.xml"), Path.Combine(copy, "InterLayerConfig.xml"));
                        // Both paths passed to SetOverridedPath point at the copy.
                        Layer.IntLayer.SetOverridedPath(copy, copy);
                        // The same handler is hooked to both DomainUnload and ProcessExit. The
                        // Exists check lets it run twice without failing.
                        EventHandler clean = (sender, args) =>
                        {
                            if (Directory.Exists(copy))
                                Directory.Delete(copy, true);
                        };
                        AppDomain.CurrentDomain.DomainUnload += clean;
                        AppDomain.CurrentDomain.ProcessExit += clean;
                        // _folder is assigned only after the whole setup succeeds. If a step
                        // throws, _folder stays null and the next read starts over with a new
                        // copy.
                        _folder = copy;
                    }
                    return _folder;
                }
            }
        }

        public static Layer IntLayer
        {
            get
            {
                _ = Folder;
                return Layer.IntLayer;
            }
        }

        public static string PathOf(string list) => Path.Combine(Folder, "BaseStructures", list);

        /// <summary>
        /// File.Copy runs without overwrite, which cannot clash because the target is a new folder
        /// named from a fresh GUID.
        /// </summary>
        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var dir in Directory.GetDirectories(from))
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
