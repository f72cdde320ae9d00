/*
 * Packs a single file, string or stream into a zip archive at a given path, and reads one entry of
 * an archive back as an XDocument. Each add method builds a new ZipFile holding only that one
 * entry and saves it to the path; any exception is caught, its message traced and an error logged,
 * so callers never see it. The read method catches nothing, so its errors reach the caller.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace Manager.Util
{
    public class MZip
    {
        public static void AddToZip(string file, string zipFile)
        {
            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddFile(file);
                    // Save has to run inside the using block, before Dispose releases the ZipFile.
                    zip.Save(zipFile);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteTrace(ex.Message);
                MLogger.WriteError("Error save to zip file", true);
            }
        }

        public static void AddTextToZip(string content, string entryName, string zipFile)
        {
            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    // The string is stored as UTF-8 bytes.
                    zip.AddEntry(entryName, content, Encoding.UTF8);
                    zip.Save(zipFile);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteTrace(ex.Message);
                MLogger.WriteError("Error save to zip file", true);
            }
        }

        public static void AddStreamToZip(Stream content, string entryName, string zipFile)
        {
            try
            {
                using (ZipFile zference = new ZipFile())
                {
                    // The stream is read when Save runs, so it must still be open then; here both
                    // happen within this call.
                    zference.AddEntry(entryName, content);
                    zference.Save(zipFile);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteTrace(ex.Message);
                MLogger.WriteError("Error save to zip file", true);
            }
        }

        /// <summary>
        /// Đọc 1 entry trong zip file và trả về XDocument (đã bao gồm dispose file)
        /// </summary>
        /// <param name="entryName"></param>
        /// <param name="_ZipFile"></param>
        /// <returns></returns>
        public static XDocument GetXDocumentFromZipEntry(string entryName, string _ZipFile)
        {
            XDocument xDocument = null;
            using (Stream stream = new MemoryStream())
            {
                using (ZipFile zip = ZipFile.Read(_ZipFile))
                {
                    foreach (ZipEntry e in zip.Entries)
                    {
                        // Names match ignoring case and only the first match is extracted; if none
                        // matches, the stream stays empty and XDocument.Parse throws on the empty
                        // text.
                        if (string.Compare(e.FileName, entryName, true) == 0)
                        {
                            e.Extract(stream);
                            break;
                        }
                    }
                }

                // Extract leaves the position at the end, so without rewinding ReadToEnd would
                // return nothing.
                stream.Seek(0, SeekOrigin.Begin);
                xDocument = XDocument.Parse(new StreamReader(stream).ReadToEnd());
            }
            return xDocument;
        }
    }
}
