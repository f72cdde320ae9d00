namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces
{
    /// <summary>
    /// Kind of an entry that FILES_DIR or DIR lists on the instrument.
    /// </summary>
    public enum InstrumentStorageBlockType
    {
        Project,
        XmlFile,
        AutoSeq,
        FilePackage
    }

    /// <summary>
    /// A project, XML file, auto sequence or folder on the instrument, by its path there.
    /// </summary>
    public class InstrumentStorageBlock
    {
        public string WholePath { get; }
        public InstrumentStorageBlockType StorageBlockType { get; }
        public bool IsOpened { get; set; }

        /// <summary>
        /// The last part of the path, e.g. "Site A.prj" for "\Projects\Site A.prj".
        /// </summary>
        public string Name
        {
            get
            {
                var parts = WholePath.Split('\\', '/');
                return parts[parts.Length - 1];
            }
        }

        public InstrumentStorageBlock(string wholePath, InstrumentStorageBlockType storageBlockType)
        {
            WholePath = wholePath;
            StorageBlockType = storageBlockType;
        }

        /// <summary>
        /// The folder, under the instrument's temporary folder, that a conversion of this block
        /// writes to: the name without its extension.
        /// </summary>
        public string GetTemporaryProjectName()
        {
            var name = Name;
            var dot = name.LastIndexOf('.');
            return dot > 0 ? name.Substring(0, dot) : name;
        }

        /// <summary>
        /// The temporary folder to delete after the download: the same one the conversion wrote.
        /// </summary>
        public string GetTemporaryDirector()
        {
            return GetTemporaryProjectName();
        }

        public override string ToString()
        {
            return WholePath;
        }
    }
}
