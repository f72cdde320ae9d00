namespace Ion.Sdk.Ddr
{
    /// <summary>
    /// What an instrument supports of one data display item.
    /// </summary>
    public class InstrumentSupportInfo
    {
    }
}
