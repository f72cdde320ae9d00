namespace Manager.Database.Autotests
{
    /// <summary>
    /// Ids of the autotest commands that AutotestDataDisplay.Commands lists: the result screen
    /// command and its 16-screens version.
    /// </summary>
    public enum ATCType
    {
        ScreenResults_Ritest = 12,
        ALSP = 16
    }
}
