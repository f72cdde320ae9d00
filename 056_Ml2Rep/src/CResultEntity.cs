/*
 * Collects what the extractor learned about a project: its validity, official status, template
 * fields and every extracted inner file. GetProjectFile looks up a page among those files, and
 * Dispose closes all their content streams, which nothing else releases.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ml2Rep
{
    public class CResultEntity : IDisposable
    {
        public bool IsOfficial { get; set; } = false;

        public bool IsValid { get; set; } = false;

        public List<CProjectFile> ProjectFiles { get; } = new List<CProjectFile>();

        public string TemplateName { get; set; }

        public string TemplateEnumId { get; set; }

        public string TemplateLanguage { get; set; }
        
        public CProjectFile GetProjectFile(string pageNum, FileType fileType)
        {
            foreach (var projectFile in ProjectFiles)
            {
                // The name without its extension is lowercased and must end with "_" + pageNum,
                // and the type must match. For example, "Doc_P2.xml" matches "p2" with Xml. A null
                // pageNum throws.
                if (Path.GetFileNameWithoutExtension(projectFile.Name).ToLower().EndsWith("_" + pageNum.ToLower())
                    && projectFile.FileType.Equals(fileType))
                {
                    // The first match in list order is returned, and null is returned when nothing
                    // matches.
                    return projectFile;
                }
            }
            return null;
        }

        public void Dispose()
        {
            foreach (var projectFile in ProjectFiles)
            {
                if (projectFile != null && projectFile.Content != null)
                {
                    try
                    {
                        projectFile.Content.Close();
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
