using System.ComponentModel;

namespace Ion.Tools.Common
{
    /// <summary>
    /// Progress of a running operation; PropertyChanged fires on the thread that does the work.
    /// </summary>
    public interface IProgressIndicator : INotifyPropertyChanged
    {
        bool IsBusy { get; }

        string CurrentOperation { get; }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        double ValuePercent { get; }
    }
}
