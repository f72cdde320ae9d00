/*
 * Builds an in-memory tree of directories and files. A child's constructor registers it with its
 * parent and sets its FullName to the parent's path plus a backslash and its own name.
 */
using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.Models
{
    public class DirectoryWithFiles
    {
        public string FullName { get; }
        public string Name { get; }

        public DirectoryWithFiles ParrentDir { get; }

        private List<FileWithContent> _fileList = new List<FileWithContent>();
        private List<DirectoryWithFiles> _subDirectoryList = new List<DirectoryWithFiles>();

        public DirectoryWithFiles(string name, DirectoryWithFiles parrentDir = null)
        {
            Name = name;
            FullName = name;
            ParrentDir = parrentDir;
            if (parrentDir != null)
            {
                // Because the child adds itself here, AddDir needs no extra step to link the new
                // directory into the tree.
                parrentDir._subDirectoryList.Add(this);
                // Root "A" with child "B" and grandchild "C" gives "A\B\C".
                FullName = parrentDir.FullName + "\\" + name;
            }
        }

        public DirectoryWithFiles AddDir(string name)
        {
            return new DirectoryWithFiles(name, this);
        }

        public void AddFile(string fileName)
        {
            _fileList.Add(new FileWithContent(this.FullName, fileName));
        }

        /// <summary>
        /// Returns the inner list itself, so a caller that changes it changes this directory.
        /// </summary>
        public List<FileWithContent> GetFiles()
        {
            return _fileList;
        }
        public List<DirectoryWithFiles> GetSubDirs()
        {
            return _subDirectoryList;
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
