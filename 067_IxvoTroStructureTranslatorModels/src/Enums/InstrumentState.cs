namespace IxvoTro.StructureTranslator.Models.Enums
{
    /// <summary>
    /// State of a connected instrument as the online check finds it.
    /// </summary>
    public enum InstrumentState
    {
        NotOnLine,
        NotCompatible,
        OnLineAndCompatible,
        JustConnected,
        Ready,
        NoAnswer,
        Unsupported
    }
}
