using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IxvoTro.StructureTranslator.SdkAggregator.Helpers
{
    /// <summary>
    /// Class used for file saving and manipulation. 
    /// </summary>
    internal class FileManipulator
    {
        /// <summary>
        /// Writes data to file.
        /// </summary>
        /// <param name="stringBuilder">Source of data to write</param>
        /// <param name="fileInfo">File where to write the data to.Drive/Directory/Filename.extension(.cs) </param>
        /// <returns>1 when the data was written</returns>
        internal static int WriteCSharpFile(FileInfo fileInfo, StringBuilder stringBuilder)
        {
            // FileMode.Create truncates an existing file, so earlier content is always replaced.
            using (FileStream fs = new FileStream(fileInfo.FullName, FileMode.Create))
            {
                using (BufferedStream bs = new BufferedStream(fs))
                {
                    // UTF8Encoding(true) asks for a byte order mark, but GetBytes returns the text
                    // only; the mark is not written here.
                    Byte[] title = new UTF8Encoding(true).GetBytes(stringBuilder.ToString());
                    bs.Write(title, 0, title.Length);
                    bs.Close();
                    fs.Close();
                    return 1;
                }
            }
        }
        
        /// <summary>
        /// Returns files from the current and child directories
        /// </summary>
        /// <param name="basePath"></param>
        /// <returns></returns>
        internal static IEnumerable<string> RecursivelyScanLocalDirectory(string basePath)
        {
            // Returns directories as well as files, with full paths, from every level below
            // basePath.
            return Directory.GetFileSystemEntries(basePath, "*", SearchOption.AllDirectories);
        }
        
        /// <summary>
        /// Gets a relative path from a full path.
        /// </summary>
        /// <param name="basePath">Path to be removed from the absolute path</param>
        /// <param name="path">Absolute path</param>
        /// <returns></returns>
        internal static string GetRelativePath(string basePath, string path)
        {
            if (string.IsNullOrEmpty(basePath)) return string.Empty;  
            if (string.IsNullOrEmpty(path)) return string.Empty;
            // The base needs a trailing separator; without it MakeRelativeUri treats the last
            // folder as a file and drops it, so C:\a\b against C:\a\b\c.txt would give b\c.txt
            // instead of c.txt.
            var fullBasePath = new Uri(AppendDirectorySeparator(basePath));
            var fullConcatPath = new Uri(path);
            if (fullBasePath.Scheme != fullConcatPath.Scheme)
            {
                return path; // path can't be made relative.
            }
            var relativeUri = fullBasePath.MakeRelativeUri(fullConcatPath);
            // Relative URIs escape characters such as spaces as %20, which are turned back into
            // plain text here.
            var relativePath = Uri.UnescapeDataString(relativeUri.ToString());
            return relativePath.Replace('/', Path.DirectorySeparatorChar);
        }
        
        private static string AppendDirectorySeparator(string path)
        {
            if (!path.EndsWith($"{Path.DirectorySeparatorChar}") && !path.EndsWith($"{Path.AltDirectorySeparatorChar}"))
            {
                return string.Format("{0}{1}", path, Path.DirectorySeparatorChar);
            }
            return path;
        }
    }
}
