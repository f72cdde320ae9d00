namespace IxvoTro.GeneralInterfaces.CallBackDelegates
{
    /// <summary>
    /// Called once before a download or an erase, with the number of steps that will follow.
    /// </summary>
    public delegate bool StartDownloadFromInstrument(int countMax);

    /// <summary>
    /// Called after each step of a download or an erase.
    /// </summary>
    public delegate bool StepExecutedDownloadFromInstrument();
}
