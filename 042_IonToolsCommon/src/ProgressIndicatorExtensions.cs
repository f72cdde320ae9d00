/*
 * Marks a progress indicator as busy and records the name of the operation it shows.
 */
namespace Ion.Tools.Common
{
    public static class ProgressIndicatorExtensions
    {
        public static void Start(this ProgressIndicator progress, string operation)
        {
            progress.IsBusy = true;
            progress.CurrentOperation = operation;
        }
    }
}
