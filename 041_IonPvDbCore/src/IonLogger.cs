/*
 * Gives the library one logger. A logger passed to SetLogger takes precedence; otherwise a default
 * production logger is created on first use through Lazy and then reused.
 */
using Ion.Tools.IonLogger;
using Ion.Tools.IonLogger.Config;

namespace Ion.PvDb.Core;

public class IonLogger
{
    private static IIonLogger? _parrentLogger;

    public static IIonLogger Logger => _parrentLogger ?? ionSeriLogger.Value;

    public static void SetLogger(IIonLogger logger)
    {
        _parrentLogger = logger;
    }

    private static Lazy<IIonLogger> ionSeriLogger = new(() =>
        Ion.Tools.IonLogger.Logger.Create(IonLoggerConfig.CreateDefaultProductionConfig("PvTools.DbCreator"
            , EventLevel.Information, DeploymentEnvironment.Dev)));
}
