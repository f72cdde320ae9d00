using System.IO;

namespace Ion.Sdk.Ici.Data.Projects
{
    /// <summary>
    /// Something attached to a structure object; a File is kept under its name in a folder of
    /// the project.
    /// </summary>
    public abstract class IciProjectResource
    {
        protected IciProjectResource(string name, string folder)
        {
            Name = name;
            Folder = folder;
        }

        public string Name { get; }

        public string Folder { get; }

        public class File : IciProjectResource
        {
            public File(string name, string folder, FileInfo source) : base(name, folder)
            {
                Source = source;
            }

            public FileInfo Source { get; }
        }
    }
}
