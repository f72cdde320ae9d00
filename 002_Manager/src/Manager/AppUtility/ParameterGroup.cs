namespace Manager.AppUtility
{
    /// <summary>
    /// Parameter groups with explicit codes running from 1 to 6.
    /// </summary>
    public enum ParameterGroup
    {
        Results = 0x01,
        SubResults = 0x02,
        Parameters = 0x03,
        Limits = 0x04,
        RCD = 0x05,
        Fuse = 0x06
    }
}
