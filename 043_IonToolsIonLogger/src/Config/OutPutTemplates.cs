using Serilog.Exceptions.Core;

namespace Ion.Tools.IonLogger.Config
{
    /// <summary>
    /// Serilog output templates. Level:u3 prints a three-letter upper-case level, and Message:lj
    /// writes embedded data as JSON.
    /// </summary>
    public static class OutPutTemplates
    {
        /// <summary>
        /// Simple date time print with log level
        /// </summary>
        public const string SimpleDateTime = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}]" +
                                             "{Message:lj}{NewLine}{Exception}";

        /// <summary>
        ///  Simple time print with log level
        /// </summary>
        public const string SimpleTime = "{Timestamp:HH:mm:ss.fff zzz} [{Level:u3}] " +
                                          "{Message:lj}{NewLine}{Exception}";

        /// <summary>
        /// Simple date time print with log level and SourceContext
        /// </summary>
        public const string SimpleDateTimeWithSourceContext = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] " +
                                                              "{SourceContext} {Message:lj}{NewLine}{Exception}";

        /// <summary>
        /// Simple time print with log level and SourceContext
        /// </summary>
        public const string SimpleTimeWithSourceContext = "{Timestamp:HH:mm:ss.fff zzz} [{Level:u3}] " +
                                                          "{SourceContext} {Message:lj}{NewLine}{Exception}";

        /// <summary>
        /// Create date time print with log level and custom 1 for context
        /// </summary>
        public static string CreateDateTimeWithCustomForContext(string forContextName)
        {
            // forContextName becomes a property placeholder, so it must be a valid property name
            // with no braces. For example, "UserId" gives "{UserId}".
            return "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] " +
                        "{" + forContextName + "} {Message:lj}{NewLine}{Exception}";
        }

        /// <summary>
        /// Create time print with log level and custom 1 for context
        /// </summary>
        public static string CreateTimeWithCustomForContext(string forContextName)
        {
            return "{Timestamp:HH:mm:ss.fff zzz} [{Level:u3}] " +
                        "{" + forContextName + "} {Message:lj}{NewLine}{Exception}";
        }

        /// <summary>
        /// Create date time print with log level and custom for context
        /// </summary>
        public static string CreateDateTimeWithCustomsForContext(string[] forContextNames)
        {
            // Each name adds "{name} ", so {"A","B"} gives "{A} {B} " before the message. An empty
            // array gives the plain date-time template, and a null array throws.
            var combaineContextName = "";
            foreach (var forContextName in forContextNames)
            {
                combaineContextName += "{" + forContextName + "} ";
            }

            return "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] " +
                        combaineContextName + "{Message:lj}{NewLine}{Exception}";
        }

        /// <summary>
        /// Create time print with log level and custom for context
        /// </summary>
        public static string CreateTimeWithCustomsForContext(string[] forContextNames)
        {
            var combaineContextName = "";
            foreach (var forContextName in forContextNames)
            {
                combaineContextName += "{" + forContextName + "} ";
            }

            // Same as the date-time version, but the timestamp omits the date.
            return "{Timestamp:HH:mm:ss.fff zzz} [{Level:u3}] " +
                combaineContextName + "{Message:lj}{NewLine}{Exception}";
        }
    }
}
