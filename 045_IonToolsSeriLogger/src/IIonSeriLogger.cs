/*
 * A Serilog logger that also exposes its log folder, its configuration and a wait handle.
 */
using System.Threading;
using Ion.Tools.SeriLogger.Config;
using Serilog;

namespace Ion.Tools.SeriLogger
{
    public interface IIonSeriLogger : ILogger
    {
        string GetLoggerFolder();

        IonLoggerConfig GetLoggerConfig();

        WaitHandle GetWaitHandle();
    }
}
