/*
 * Maps a level name to EventLevel without regard to case, by upper-casing both sides and trying
 * Verbose through Fatal in turn.
 */
using System;
using Ion.Tools.SeriLogger.Config;

namespace Ion.Tools.SeriLogger;

public static class Utils
{
    /// <summary>
    /// For example, "warning" or "WARNING" returns EventLevel.Warning, while "warn" matches nothing
    /// and throws NotSupportedException; a null string throws in ToUpper before any comparison.
    /// </summary>
    public static EventLevel ParseEventLevelFromString(string strIn)
    {
        if (strIn.ToUpper() == EventLevel.Verbose.ToString().ToUpper())
        {
            return EventLevel.Verbose;
        }
            
        if (strIn.ToUpper() == EventLevel.Debug.ToString().ToUpper())
        {
            return EventLevel.Debug;
        }
            
        if (strIn.ToUpper() == EventLevel.Information.ToString().ToUpper())
        {
            return EventLevel.Information;
        }
            
        if (strIn.ToUpper() == EventLevel.Warning.ToString().ToUpper())
        {
            return EventLevel.Warning;
        }
            
        if (strIn.ToUpper() == EventLevel.Error.ToString().ToUpper())
        {
            return EventLevel.Error;
        }
            
        if (strIn.ToUpper() == EventLevel.Fatal.ToString().ToUpper())
        {
            return EventLevel.Fatal;
        }
            
        // Reached only when no name matched; the message repeats the input.
        throw new NotSupportedException($"Level: {strIn} not supported!");
    }
}
