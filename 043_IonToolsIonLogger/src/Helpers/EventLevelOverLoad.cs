/*
 * Turns a configuration string into an EventLevel and throws IonLoggerConfigException naming the
 * bad value instead of returning a default. Enum.TryParse here is case-sensitive and also accepts
 * numeric strings.
 */
using Ion.Tools.IonLogger.Config;
using Ion.Tools.IonLogger.Models;
using System;

namespace Ion.Tools.IonLogger.Helpers
{
    public static class EventLevelOverLoad
    {
        public static EventLevel ToEventLevel(this string dataIn)
        {
            if (!Enum.TryParse(dataIn, out EventLevel eventLevelData))
            {
                throw new IonLoggerConfigException("Cannot parse EventLevel:: " + dataIn);
            }

            return eventLevelData;
        }
    }
}
