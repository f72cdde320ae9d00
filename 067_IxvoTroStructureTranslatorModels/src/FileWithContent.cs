namespace IxvoTro.StructureTranslator.Models
{
    /// <summary>
    /// A file in a DirectoryWithFiles tree; FullName joins the folder's path and the name with a backslash.
    /// </summary>
    public class FileWithContent
    {
        public string Name { get; }
        public string FullName { get; }

        public FileWithContent(string dirFullName, string name)
        {
            Name = name;
            FullName = string.IsNullOrEmpty(dirFullName) ? name : dirFullName + "\\" + name;
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
