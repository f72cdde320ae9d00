/*
 * Validates and authenticates project exports. Each export is an outer zip whose chosen entry,
 * extracted with the root password, is itself a zip whose entries use the inner password.
 * ValidateRepExport proves that every inner entry decrypts, then loads MetaData.xml and
 * TemplateNameData.xml and checks them against the embedded XSD schemas. It reports failures
 * through CResHelper instead of exceptions. CheckValidatedProjectIfIsOfficial adds up the CRC-32
 * of the inner entries other than MetaData.xml and compares the MD5 token built from that sum with
 * the stored TokenHash. The path overloads open the file and pass its base name as the entry
 * filter.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ionic.Zip;

namespace Ml2Rep
{
    /// <summary>
    /// Class has method to validate project.
    /// It only extract zip file, and validate xml schemas
    /// </summary>
    public class CValidator
    {
        #region Validate Project

        /// <summary>
        /// Validate export project by full path
        /// </summary>
        public CResHelper ValidateRepExport(string project)
        {
            if (project == null)
            {
                return new CResHelper
                {
                    Result = false,
                    Msg = "Project is not loaded"
                };
            }
            else
            {
                CResHelper ret;
                // FileMode.Open throws when the file is missing, and this overload does not catch
                // that exception.
                using (FileStream inputStream = new FileStream(project, FileMode.Open))
                {
                    // The base name becomes a suffix filter on outer entries. For example, the
                    // path "C:\x\Proj.rep" gives "Proj", which matches entries "Proj" and
                    // "OldProj" but not "Proj.zip".
                    ret = ValidateRepExport(inputStream, Path.GetFileNameWithoutExtension(project));
                }
                return ret;
            }
        }

        /// <summary>
        /// Validate export project by stream. Optional 'name' param can filtering zip file entries 
        /// </summary>
        public CResHelper ValidateRepExport(Stream inputStream, string name = null)
        {
            Stream root = new MemoryStream();
            MemoryStream metaData = new MemoryStream();
            MemoryStream templateNameData = new MemoryStream();
            if (inputStream == null)
            {
                return new CResHelper
                {
                    Result = false,
                    Msg = "Project is not loaded"
                };
            }

            // The stream must be seekable, and reading always starts from its beginning.
            inputStream.Position = 0;

            try
            {
                using (var zip = ZipFile.Read(inputStream))
                {
                    foreach (var de in zip)
                    {
                        // With no name, only the first outer entry is used and the loop stops.
                        if (name == null)
                        {
                            de.ExtractWithPassword(root, CConst.ZipPassRoot);
                            root.Position = 0;
                            break;
                        }

                        // With a name, each entry whose name ends with it is extracted into the
                        // same root buffer in turn.
                        if (de.FileName.EndsWith(name))
                        {
                            de.ExtractWithPassword(root, CConst.ZipPassRoot);
                            root.Position = 0;
                        }
                    }
                }

                // This first pass extracts every inner entry and discards the bytes, so a wrong
                // password or a damaged entry throws and lands in the catch below.
                root.Position = 0;
                using (var zip = ZipFile.Read(root))
                {
                    foreach (var de in zip)
                    {
                        var entryStream = new MemoryStream();
                        de.ExtractWithPassword(entryStream, CConst.ZipPass);
                        entryStream.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in either pass gives this message. With no name, concatenating null
                // leaves an empty gap in the text.
                CMl2RepUtil.CloseStrem(root);
                return new CResHelper
                {
                    Result = false,
                    Msg = "The file "+name+" is not a valid project "
                };
            }

            try
            {

                /* Check MetaData.xml */

                try
                {
                    // The inner zip is read a third time to collect the two metadata files.
                    // EndsWith also accepts them when they sit in subfolders.
                    root.Position = 0;
                    using (var zip = ZipFile.Read(root))
                    {
                        foreach (var de in zip)
                        {
                            if (de.FileName.EndsWith("MetaData.xml"))
                            {
                                de.ExtractWithPassword(metaData, CConst.ZipPass);
                            }
                            else if (de.FileName.EndsWith("TemplateNameData.xml"))
                            {
                                de.ExtractWithPassword(templateNameData, CConst.ZipPass);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    CMl2RepUtil.CloseStrem(root);
                    return new CResHelper
                    {
                        Result = false,
                        Msg = "Error at extracting project. " + e.Message
                    };
                }

                // root is no longer needed, and the two XML files now live in their own memory
                // streams.
                CMl2RepUtil.CloseStrem(root);

                


                metaData.Position = 0;

                var xmlDoc = new XmlDocument();
                // If MetaData.xml was absent, this stream is empty and Load throws, which the
                // outer catch reports as an error opening the project.
                xmlDoc.Load(metaData);

                // A missing embedded schema returns null and throws here, and that error is also
                // reported by the outer catch.
                var metaSchStrem = CMl2RepUtil.GetMetaDataSchema();
                metaSchStrem.Position = 0;

                var xmlSch = XmlReader.Create(metaSchStrem);

                // Passing null takes the target namespace from the schema itself.
                xmlDoc.Schemas.Add(null, xmlSch);
                try
                {
                    // With no handler, Validate throws at the first schema error, so only that
                    // error reaches the message.
                    xmlDoc.Validate(null);
                }
                catch (XmlSchemaValidationException e)
                {
                    return new CResHelper
                    {
                        Result = false,
                        Msg = "MetaData file is not a valid: " + e.Message
                    };
                }
                


                /* Check TemplateNameData.xml */

                templateNameData.Position = 0;

                var xmlDoc2 = new XmlDocument();
                // TemplateNameData.xml goes through the same load, schema and validate sequence as
                // MetaData.xml.
                xmlDoc2.Load(templateNameData);

                var metaSchStrem2 = CMl2RepUtil.GetTemplateNameDataSchema();
                metaSchStrem2.Position = 0;

                var xmlSch2 = XmlReader.Create(metaSchStrem2);

                xmlDoc2.Schemas.Add(null, xmlSch2);
                try
                {
                    xmlDoc2.Validate(null);
                }
                catch (XmlSchemaValidationException e)
                {
                    return new CResHelper
                    {
                        Result = false,
                        Msg = "TemplateNameData file is not a valid: " + e.Message
                    };
                }
            }
            catch (Exception e)
            {
                // This catches everything not handled above, such as XML that is not well-formed
                // or a missing schema resource.
                return new CResHelper
                {
                    Result = false,
                    Msg = "Error at opening project " + e.Message
                };
            }
            // Success is reported with an empty message.
            return new CResHelper { Result = true, Msg = "" };
        }

        #endregion

        

        #region Check is Official
        
        /// <summary>
        /// Check is project is official by full project path
        /// </summary>
        /// <returns>
        /// True: project is official
        /// False: project is not official or error is occured
        /// </returns>
        public bool CheckValidatedProjectIfIsOfficial(string project)
        {
            // A null path counts as not official. A missing file throws from FileStream, and this
            // overload does not catch that.
            if (project == null)
            {
                return false;
            }
            else
            {
                bool ret;
                using (FileStream inputStream = new FileStream(project, FileMode.Open))
                {
                    ret = CheckValidatedProjectIfIsOfficial(inputStream, Path.GetFileNameWithoutExtension(project));
                }
                return ret;
            }
        }

        /// <summary>
        /// Check is project is official by stream. Optional 'name' param can filtering zip file entries 
        /// </summary>
        /// <returns>
        /// True: project is official
        /// False: project is not official or error is occured
        /// </returns>
        public bool CheckValidatedProjectIfIsOfficial(Stream inputStream, string name = null)
        {
            // The whole body sits in one try, so any failure, such as a null stream, a bad
            // password or unreadable metadata, yields false.
            try
            {
                Stream root = new MemoryStream();

                inputStream.Position = 0;
                using (var zip = ZipFile.Read(inputStream))
                {
                    foreach (var de in zip)
                    {
                        if (name == null)
                        {
                            de.ExtractWithPassword(root, CConst.ZipPassRoot);
                            root.Position = 0;
                            break;
                        }

                        if (de.FileName.EndsWith(name))
                        {
                            de.ExtractWithPassword(root, CConst.ZipPassRoot);
                            root.Position = 0;
                        }
                    }
                }

                // The sum adds each entry's CRC-32 as an int, in the default unchecked context, so
                // it wraps on overflow. Entry order does not matter. For example, CRCs 0x10 and
                // 0x20 give 0x30, which is then hashed as "30" followed by the password.
                Stream metaData = new MemoryStream();
                var crcSum = 0;
                using (var zip = ZipFile.Read(root))
                {
                    foreach (var de in zip)
                    {
                        // MetaData.xml is left out of the sum because it stores the token being
                        // checked. TemplateNameData.xml and every other entry are included.
                        if (de.FileName.EndsWith("MetaData.xml"))
                        {
                            de.ExtractWithPassword(metaData, CConst.ZipPass);
                        }
                        else
                        {
                            Stream entryStream = new MemoryStream();
                            de.ExtractWithPassword(entryStream, CConst.ZipPass);
                            entryStream.Position = 0;
                            crcSum = crcSum + CMl2RepUtil.GetCrc(entryStream);
                            entryStream.Close();
                        }
                    }
                }
                root.Close();

                var metaDataSerializer = new XmlSerializer(typeof (MetaData));
                metaData.Position = 0;
                var metaDataReader = new StreamReader(metaData);
                var metaDataObj = (MetaData) metaDataSerializer.Deserialize(metaDataReader);
                metaDataReader.Close();

                metaData.Close();

                // A missing LockingToken or TokenHash means the project is not official.
                if (metaDataObj.LockingToken?.TokenHash == null)
                {
                    return false;
                }

                // string.Equals is ordinal and case-sensitive, and GenerateTokenHash produces
                // lowercase hex, so a stored hash in uppercase does not match.
                if (metaDataObj.LockingToken.TokenHash.Equals(CMl2RepUtil.GenerateTokenHash(crcSum)))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
