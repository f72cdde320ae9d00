namespace Ion.Sdk.Ici.Data
{
    /// <summary>
    /// The family an instrument belongs to, as the SDK's translators tell them apart.
    /// </summary>
    public enum InstrumentFamily
    {
        Unknown = -1,
        Pat,
        Euro,
        PatLink,
        MultiLink,
        Other,
        MI3100_Mi3102,
        MI3108_EuropePv,
        MiNetSw420B,
        MiCorder420S,
        MiCorderIso420
    }
}
