using System.IO.Compression;

namespace Manager.Util
{
    public static class ZipArchiveExtensions
    {
        /// <summary>
        /// Creates an entry whose name uses '/' as the separator, as the zip format has it, so
        /// "attach\a.jpg" is stored as "attach/a.jpg".
        /// </summary>
        public static ZipArchiveEntry CreateEntryWithStandardizedPath(this ZipArchive archive, string entryName)
        {
            return archive.CreateEntry(entryName.Replace('\\', '/'));
        }
    }
}
