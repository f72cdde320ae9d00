/*
 * A storage block at the given path whose base type is set to Project. It also has a settable
 * IsOpened flag.
 */
namespace IxvoTro.StructureTranslator.Models.StorageBlocks
{
    public class ProjectStorageBlock : GeneralStorageBlock
    {
        public bool IsOpened { get; set; }
        public ProjectStorageBlock(string fullPathIn) : base(fullPathIn, InstrumentStorageBlockType.Project)
        {
        }
    }
}
