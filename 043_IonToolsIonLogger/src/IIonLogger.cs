using Serilog;

using System;
using System.Threading;

namespace Ion.Tools.IonLogger
{
    /// <summary>
    /// The queued Serilog logger that Logger.Create returns.
    /// </summary>
    public interface IIonLogger : ILogger, IDisposable
    {
        /// <summary>
        /// Signalled when the queued writes have been run.
        /// </summary>
        WaitHandle GetWaitHandle();
    }
}
