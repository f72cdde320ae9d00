using Ion.Sdk.Ici.Data;

namespace IxvoTro.StructureTranslator.Interfaces
{
    /// <summary>
    /// A row of a test translation table: the function names an imported test may carry and the
    /// instrument family it was made with.
    /// </summary>
    internal interface ITestTranslation
    {
        string[] FunctionNames { get; }

        InstrumentFamily InstFamily { get; }
    }
}
