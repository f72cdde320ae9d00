using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{
    /// <summary>
    /// Gives the serial settings of one instrument family.
    /// </summary>
    public interface IInstrumentSerialSettings
    {
        InstrumentDependedSerialSettings Get();
    }
}
