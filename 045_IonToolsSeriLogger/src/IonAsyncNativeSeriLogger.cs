/*
 * Builds a Serilog logger from an IonLoggerConfig with the base class's async option, installs it
 * as Serilog's static Log.Logger, and logs the level, folder and InfoLogList lines. The factory
 * returns only the ILogger, so the wrapper instance is not kept.
 */
using Ion.Tools.SeriLogger.Config;
using Serilog;

namespace Ion.Tools.SeriLogger;

public class IonAsyncNativeSeriLogger : Base.IonSeriLoggerBase
{
    private readonly IonLoggerConfig _loggerConfig;

    public static ILogger CreateAsyncNativeLoggerAsync(IonLoggerConfig loggerConfig)
    {
        var logger = new IonAsyncNativeSeriLogger(loggerConfig);
        return logger.ILogger;
    }
        
    private IonAsyncNativeSeriLogger(IonLoggerConfig loggerConfig)
    {
        CreateLoggerFromConfig(loggerConfig, isAsyncLogger: true);
        _loggerConfig = loggerConfig;
        // Every later static Log call in the process goes to this logger until something else
        // replaces it.
        Log.Logger = ILogger;
        
        if (_loggerConfig != null)
            ILogger.Information("Async-Native Logger started with level: {level}", _loggerConfig.MinimumLevel);
        
        ILogger.Information("Async-Native Logger initiated in folder: {folder}", _seriLogFolder);

        foreach (var infoLog in InfoLogList.Value)
        {
            ILogger.Information(infoLog);
        }
    }
}
