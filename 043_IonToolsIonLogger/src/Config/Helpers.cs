/*
 * Maps a level name to EventLevel by comparing upper-cased forms, so "warning" and "WARNING" both
 * give Warning. Any other text, including an empty string, throws NotSupportedException naming the
 * value; a null argument fails on ToUpper first.
 */
using System;

namespace Ion.Tools.IonLogger.Config
{
    internal static class Helpers
    {
        internal static EventLevel ParseEventLevelFromString(string strIn)
        {
            if (strIn.ToUpper() == "Verbose".ToUpper())
                return EventLevel.Verbose;
            if (strIn.ToUpper() == "Debug".ToUpper())
                return EventLevel.Debug;
            if (strIn.ToUpper() == "Information".ToUpper())
                return EventLevel.Information;
            if (strIn.ToUpper() == "Warning".ToUpper())
                return EventLevel.Warning;
            if (strIn.ToUpper() == "Error".ToUpper())
                return EventLevel.Error;
            if (strIn.ToUpper() == "Fatal".ToUpper())
                return EventLevel.Fatal;


            throw new NotSupportedException("Level: " + strIn + " not supported!");
        }
    }
}
