/*
 * Release stages from Ctp through Production, listed in that order.
 */
namespace Ion.Tools.SeriLogger.Config
{
    public enum AppLoggingStage
    {
        Ctp,
        Beta,
        Rc,
        Rtm,
        Production
    }
}
