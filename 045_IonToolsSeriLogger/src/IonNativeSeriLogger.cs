/*
 * Runs the same startup sequence as the async-native logger, but with isAsyncLogger false. It
 * configures the inherited logger, installs it as Serilog's static Log.Logger, then logs the
 * level, folder and InfoLogList lines. The factory returns only the ILogger, so callers of
 * CreateNativeLogger cannot reach GetLoggerFolder.
 */
using System.IO;
using Serilog;
using Serilog.Events;
using Serilog.Exceptions;
using Ion.Tools.SeriLogger.Config;
using Ion.Tools.SeriLogger.Engine;

namespace Ion.Tools.SeriLogger;

public class IonNativeSeriLogger : Base.IonSeriLoggerBase
{
    private readonly IonLoggerConfig _loggerConfig;

    public static ILogger CreateNativeLogger(IonLoggerConfig loggerConfig)
    {
        var logger = new IonNativeSeriLogger(loggerConfig);
        return logger.ILogger;
    }
        
    private IonNativeSeriLogger(IonLoggerConfig loggerConfig)
    {
        CreateLoggerFromConfig(loggerConfig, isAsyncLogger: false);
        _loggerConfig = loggerConfig;
        Log.Logger = ILogger;
        
        if (_loggerConfig != null)
            ILogger.Information("Synchronous Logger started with level: {level}", _loggerConfig.MinimumLevel);
        
        ILogger.Information("Synchronous Logger initiated in folder: {folder}", _seriLogFolder);

        foreach (var infoLog in InfoLogList.Value)
        {
            ILogger.Information(infoLog);
        }
    }

    public string GetLoggerFolder()
    {
        // DirectoryInfo resolves a relative folder against the current working directory, and the
        // folder does not need to exist.
        return new DirectoryInfo(_seriLogFolder).FullName;
    }
}
