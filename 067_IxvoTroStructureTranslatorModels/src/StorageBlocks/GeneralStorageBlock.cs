namespace IxvoTro.StructureTranslator.Models.StorageBlocks
{
    /// <summary>
    /// An entry (project, auto sequence, file or folder) in the instrument's storage, by its full path.
    /// </summary>
    public class GeneralStorageBlock
    {
        public string FullName { get; }
        public InstrumentStorageBlockType BlockType { get; }

        public GeneralStorageBlock(string fullPathIn, InstrumentStorageBlockType blockType)
        {
            FullName = fullPathIn;
            BlockType = blockType;
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
