using System.Collections.Generic;
using IxvoTro.StructureTranslator.Helpers;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces
{
    /// <summary>
    /// A file (FileName set) or a folder (FileName empty, ChildList holds its entries) downloaded
    /// from the instrument.
    /// </summary>
    public class FileHolder
    {
        public string FolderName { get; }
        public string FileName { get; }
        public List<FileHolder> ChildList { get; } = new List<FileHolder>();
        public ByteArrayBuilder FileContent { get; set; }

        /// <summary>
        /// The folder and file joined with a backslash, or the folder alone.
        /// </summary>
        public string FullName => string.IsNullOrEmpty(FileName) ? FolderName : FolderName + @"\" + FileName;

        public FileHolder(string folderName, string fileName)
        {
            FolderName = folderName;
            FileName = fileName;
        }
    }
}
