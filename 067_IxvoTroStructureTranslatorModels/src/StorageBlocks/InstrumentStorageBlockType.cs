namespace IxvoTro.StructureTranslator.Models.StorageBlocks
{
    /// <summary>
    /// Kind of an entry in the instrument's storage.
    /// </summary>
    public enum InstrumentStorageBlockType
    {
        Project,
        AutoSequence,
        File,
        Directory
    }
}
