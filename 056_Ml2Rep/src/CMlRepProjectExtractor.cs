/*
 * Unpacks project exports in two levels. The outer zip's first entry is extracted with the root
 * password into memory, and that extracted entry is itself a zip whose entries need the inner
 * password. GetResult first runs CValidator on the stream, then extracts every inner entry into
 * its own MemoryStream and classifies it by extension. It then deserializes MetaData.xml and
 * TemplateNameData.xml to fill the template fields. GetPage skips validation and returns only the
 * first inner entry matching a page number and type. Intermediate streams are closed here, but the
 * returned content streams belong to the result objects, which close them when disposed.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Ionic.Zip;

namespace Ml2Rep
{
    public class CMlRepProjectExtractor
    {
        /// <summary>
        /// The project stream must be seekable because its Position is reset several times. An
        /// invalid project yields IsValid false and no files. There is no catch here, so a failure
        /// after validation passes propagates to the caller once the finally block has run.
        /// </summary>
        public CResultEntity GetResult(Stream project)
        {
            var validator = new CValidator();
            var result = new CResultEntity();

            Stream root = new MemoryStream();
            Stream metaData = new MemoryStream();
            Stream templateNameData = new MemoryStream();
            try
            {
                var valRes = validator.ValidateRepExport(project);

                if (valRes.Result)
                {
                    result.IsValid = true;

                    // The validator moves the stream, so the position is reset before the archive
                    // is read again.
                    if (validator.CheckValidatedProjectIfIsOfficial(project))
                    {
                        result.IsOfficial = true;
                    }

                    project.Position = 0;
                    using (var zip = ZipFile.Read(project))
                    {
                        // Only the first outer entry is used. This matches the validator, which
                        // was called without a name and so also took the first entry.
                        zip[0].ExtractWithPassword(root, CConst.ZipPassRoot);
                        root.Position = 0;
                    }

                    root.Position = 0;
                    using (var zip = ZipFile.Read(root))
                    {
                        foreach (var de in zip)
                        {
                            // Both XML files are also copied into separate streams here for
                            // deserialization below.
                            if (de.FileName.EndsWith("MetaData.xml"))
                            {
                                de.ExtractWithPassword(metaData, CConst.ZipPass);
                            }
                            else if (de.FileName.EndsWith("TemplateNameData.xml"))
                            {
                                de.ExtractWithPassword(templateNameData, CConst.ZipPass);
                            }

                            // Every entry, including the two metadata XML files, is extracted
                            // again into its own stream. The entry is then added to ProjectFiles,
                            // so those two files also appear there as Xml.
                            Stream projectFileStream = new MemoryStream();
                            de.ExtractWithPassword(projectFileStream, CConst.ZipPass);
                            var prjFile = new CProjectFile();
                            prjFile.Content = projectFileStream;
                            prjFile.Content.Position = 0;
                            prjFile.Name = de.FileName;
                            // The extension test ignores case, and only ".jpg" counts as an image,
                            // so "a.JPG" is an Image and "a.jpeg" is Unknown.
                            if (de.FileName.ToLower().EndsWith(".jpg"))
                            {
                                prjFile.FileType = FileType.Image;
                            }
                            else if (de.FileName.ToLower().EndsWith(".pdf"))
                            {
                                prjFile.FileType = FileType.Pdf;
                            }
                            else if (de.FileName.ToLower().EndsWith(".xml"))
                            {
                                prjFile.FileType = FileType.Xml;
                            }
                            else
                            {
                                prjFile.FileType = FileType.Unknown;
                            }

                            result.ProjectFiles.Add(prjFile);
                        }
                    }
                }
                
                // A failed validation returns early with IsValid false, ProjectFiles empty and the
                // template fields null.
                if (!valRes.Result)
                {
                    return result;
                }

                // Validation has already loaded and schema-checked both XML files, so they exist
                // here.
                var metaDataSerializer = new XmlSerializer(typeof (MetaData));
                metaData.Position = 0;
                var metaDataReader = new StreamReader(metaData);
                var metaDataObj = (MetaData) metaDataSerializer.Deserialize(metaDataReader);
                metaDataReader.Close();

                var nameSerializer = new XmlSerializer(typeof (TemplateNameData));
                templateNameData.Position = 0;
                var nameReader = new StreamReader(templateNameData);
                var nameRes = (TemplateNameData) nameSerializer.Deserialize(nameReader);
                nameReader.Close();

                result.TemplateName = nameRes.TemplateName;
                result.TemplateEnumId = metaDataObj.TemplateEnumId;
                result.TemplateLanguage = metaDataObj.Language;
            }
            finally
            {
                // Only the intermediate buffers are closed here. The streams in ProjectFiles stay
                // open until the result is disposed.
                CMl2RepUtil.CloseStrem(root);
                CMl2RepUtil.CloseStrem(metaData);
                CMl2RepUtil.CloseStrem(templateNameData);
            }
            return result;
        }

        /// <summary>
        /// pageNum is matched case-insensitively as the suffix "_" + pageNum + extension. For
        /// example, "3" with Image matches "Page_3.JPG" but not "Page_13.jpg". Any failure,
        /// including a null pageNum or a stream that is not a zip, is caught and reported as
        /// FileExists false.
        /// </summary>
        public CPageResultEntity GetPage(Stream project, string pageNum, FileType fileType)
        {

            var result = new CPageResultEntity();
            result.FileExists = false;

            Stream root = new MemoryStream();
            try
            {
                project.Position = 0;
                using (var zip = ZipFile.Read(project))
                {
                    zip[0].ExtractWithPassword(root, CConst.ZipPassRoot);
                    root.Position = 0;
                }

                root.Position = 0;
                using (var zip = ZipFile.Read(root))
                {
                    foreach (var de in zip)
                    {
                        // FileType.Unknown searches for the literal extension ".unknown".
                        var ext = ".unknown";
                        if (fileType.Equals(FileType.Image))
                        {
                            ext = ".jpg";
                        }
                        else if (fileType.Equals(FileType.Pdf))
                        {
                            ext = ".pdf";
                        }
                        else if (fileType.Equals(FileType.Xml))
                        {
                            ext = ".xml";
                        }
                        if (de.FileName.ToLower().EndsWith("_" + pageNum.ToLower() + ext.ToLower()))
                        {
                            Stream projectFileStream = new MemoryStream();

                            de.ExtractWithPassword(projectFileStream, CConst.ZipPass);

                            result.FileExists = true;
                            result.Content = projectFileStream;
                            result.Content.Position = 0;
                            result.FileType = fileType;
                            result.Name = de.FileName;
                            // The first matching entry wins, and any later matches are ignored.
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                result.FileExists = false;
            }
            finally
            {
                CMl2RepUtil.CloseStrem(root);
            }

            return result;
        }
    }

    /// <summary>
    /// Holds the page that GetPage found. Disposing it closes the extracted Content stream, which
    /// nothing else closes.
    /// </summary>
    public class CPageResultEntity : IDisposable
    {
        public string Name { get; set; }
        public Stream Content { get; set; }
        public FileType FileType { get; set; }
        public bool FileExists { get; set; }

        public void Dispose()
        {
            // Content is null when no page matched, so Dispose then does nothing.
            if (Content != null)
            {
                try
                {
                    Content.Close();
                }
                catch (Exception) { }
            }
        }
    }
}
