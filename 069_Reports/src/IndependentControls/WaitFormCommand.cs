namespace IndependentControls
{
    /// <summary>
    /// Commands sent to the wait forms with SplashScreenManager.SendCommand. The progress commands
    /// carry the percentage (0 to 100) as int.
    /// </summary>
    public enum WaitFormCommand
    {
        UpdateProgress,
        SetProgress,
        SetProgressPosition,
        setProgressBarValue,
        ChangeDescriptionWName
    }
}
