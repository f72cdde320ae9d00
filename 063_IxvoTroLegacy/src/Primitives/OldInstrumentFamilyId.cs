namespace IxvoTro.Legacy.Primitives
{
    /// <summary>
    /// The instrument families of the old PC programs, as a profile code tells them.
    /// </summary>
    public enum OldInstrumentFamilyId
    {
        Unknown = -1,
        EuroLink,
        Classic,
        PatLink,
        AlwaysOn,
        Other
    }
}
