namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{
    /// <summary>
    /// Reads the files that older programs exported; the file parsers are given one.
    /// </summary>
    public interface IInstrumentFile
    {
    }
}
