using DevExpress.XtraSplashScreen;

namespace IndependentControls
{
    /// <summary>
    /// Closes the wait form that SplashScreenManager shows, when one is open.
    /// </summary>
    public static class PleaseWait
    {
        public static void Hide()
        {
            if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
            {
                SplashScreenManager.CloseForm(false);
            }
        }
    }
}
