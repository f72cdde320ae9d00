/*
 * Copies one file into a target folder, creating the folder first when it is absent, and reports
 * the outcome as a boolean instead of throwing.
 */
using System;
using System.IO;

namespace SmartHelpers
{
    public static class FileCmdManipulator
    {
        /// <summary>
        /// Kopiert ZielFile in target Ordner
        /// </summary>
        /// <param name="file">Such file </param>
        /// <param name="targetPath">Zielordner</param>
        /// <returns></returns>
        public static bool CopyFile(FileInfo file, string targetPath)
        {
            try
            {

                if(!Directory.Exists(targetPath))
                    Directory.CreateDirectory(targetPath);

                var targetFile = Path.Combine(targetPath, file.Name);
                // Overwrite is true, so a file with the same name already in the target folder is
                // replaced.
                file.CopyTo(targetFile, true);
                return true;
            }
            catch (Exception exc)
            {
                return false;
            }


        }
    }
}
