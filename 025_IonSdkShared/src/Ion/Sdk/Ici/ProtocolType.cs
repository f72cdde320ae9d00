namespace Ion.Sdk.Ici
{
    /// <summary>
    /// The protocol an instrument channel speaks: IPP, or one of the older protocols the SDK
    /// knows only by their family (16-bit instruments, Delta and SDelta).
    /// </summary>
    public enum ProtocolType
    {
        Ipp,
        Unknown16,
        UnknownDelta,
        UnknownSdelta
    }
}
