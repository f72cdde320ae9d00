/*
 * Helpers shared by the Edocs and M-Files update classes. One extracts the two expected entries
 * from a downloaded container zip into a folder. The other reads one XML element's text from
 * update.info.
 */
using System;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace RenreNex
{
    /// <summary>
    /// This class contain function that are used in two updaters
    /// </summary>
    public static class CommonUtility
    {
        public static void UnzipContainer(string sourceFilePath, string dstPath)
        {
            using (var stream = new ZipInputStream(File.OpenRead(sourceFilePath)))
            {
                ZipEntry entry;
                while ((entry = stream.GetNextEntry()) != null)
                {
                    var fileName = Path.GetFileName(entry.Name);
                    // Only entries whose base name is update.zip or update.info are written.
                    // Directory parts of the entry name are dropped, so both files land directly
                    // in dstPath.
                    if (fileName != "update.zip" && fileName != "update.info") continue;

                    if (!String.IsNullOrEmpty(fileName))
                    {
                        using (FileStream streamWriter = File.Create(Path.Combine(dstPath, fileName)))
                        {
                            const int size = 4096;
                            var data = new byte[size];

                            while (true)
                            {
                                // ZipInputStream.Read returns only the current entry's bytes, so
                                // this loop ends at the end of the entry, not the end of the
                                // archive.
                                int readSize = stream.Read(data, 0, data.Length);
                                if (readSize <= 0)
                                {
                                    break;
                                }
                                streamWriter.Write(data, 0, readSize);
                            }
                        }
                    }
                }
            }
        }

        public static void FillData(XmlDocument document, string parameter, out string value)
        {
            XmlNodeList list = document.GetElementsByTagName(parameter);
            // Zero matches and several matches both yield an empty string.
            if (list.Count == 1)
                value = (list[0].InnerText);
            else
                value = "";
        }
    }
}
