using System.IO;
using System.IO.Compression;

namespace Manager.Controls.Browser
{
    public static class ZipArchiveEntryExtensions
    {
        /// <summary>
        /// Writes the entry into the directory under its own relative path, replacing a file of
        /// that name.
        /// </summary>
        public static void Extract(this ZipArchiveEntry entry, string directory)
        {
            var path = Path.Combine(directory, entry.FullName.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            entry.ExtractToFile(path, true);
        }
    }
}
