using System;
using System.Threading.Tasks;

namespace Ion.Sdk.Ici
{
    public class IciProgressEventArgs : EventArgs
    {
        public IciProgressEventArgs(int percentage)
        {
            Percentage = percentage;
        }

        public int Percentage { get; }
    }

    /// <summary>
    /// One channel operation, prepared but not started: subscribe to Progress, then run it with
    /// ExecuteAsync (percentages 0 to 100).
    /// </summary>
    public class IciTask<T>
    {
        private readonly Func<Action<int>, T> work;

        internal IciTask(Func<Action<int>, T> work)
        {
            this.work = work;
        }

        public event EventHandler<IciProgressEventArgs> Progress;

        public Task<T> ExecuteAsync()
        {
            return Task.Run(() => work(percentage => Progress?.Invoke(this, new IciProgressEventArgs(percentage))));
        }
    }
}
