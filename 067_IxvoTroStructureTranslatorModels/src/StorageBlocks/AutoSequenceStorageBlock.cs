/*
 * A storage block at the given path whose base type is set to AutoSequence.
 */
namespace IxvoTro.StructureTranslator.Models.StorageBlocks
{
    public class AutoSequenceStorageBlock : GeneralStorageBlock
    {
        public AutoSequenceStorageBlock(string fullPathIn) : base(fullPathIn, InstrumentStorageBlockType.AutoSequence)
        {
        }
    }
}
