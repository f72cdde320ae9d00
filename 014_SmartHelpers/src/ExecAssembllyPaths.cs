/*
 * Finds the folder of the entry assembly, or of the executing assembly when there is no entry
 * assembly, on first read and caches that string for later reads.
 */
using System.IO;
using System.Reflection;

namespace SmartHelpers
{
    public class ExecAssembllyPaths
    {
        private static string _assPath;

        public static string AssembllyExecPath
        {
            get
            {
                if(_assPath == null)
                _assPath = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
                return _assPath;
            }
        }
    }
}
