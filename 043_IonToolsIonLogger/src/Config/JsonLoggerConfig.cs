/*
 * Plain classes whose shape mirrors the IonLogger configuration section, with every level kept as
 * a string. IonLoggerConfig.FromConfiguration binds an IonLogger instance from IConfiguration,
 * then parses the strings and turns each non-null target section into a LogTarget. A section that
 * is present enables its target, and one left out adds nothing.
 */
using System.Collections.Generic;

namespace Ion.Tools.IonLogger.Config
{
    public class JsonLoggerConfig
    {
        public class Console

        {
            /// <summary>
            /// ToEventLevel parses this, so a Console section without a LogLevel, or with a name
            /// that is not an EventLevel, makes FromConfiguration throw IonLoggerConfigException.
            /// </summary>
            public string LogLevel { get; set; }
        };

        public class DebugWindow
        {
            public string LogLevel { get; set; }
        };

        public class CompactJsonFile

        {
            public string LogLevel { get; set; }
        };

        public class JsonFile
        {
            public string LogLevel { get; set; }
        };

        public class TxtFile
        {
            public string LogLevel { get; set; }
        };

        /// <summary>
        /// A non-empty UserName selects user and password authentication; otherwise ApiId and
        /// ApiKey are used, even when they are empty.
        /// </summary>
        public class ElasticSearch

        {
            public string LogLevel { get; set; }

            public string Url { get; set; }

            public string ApiId { get; set; }
            public string ApiKey { get; set; }

            public string UserName { get; set; }
            public string Password { get; set; }

            /// <summary>
            /// Non-null AcceptedCertificateThumbprints turn validation back on after this switch,
            /// so the thumbprints win when both are set.
            /// </summary>
            public bool SkipCaValidation { get; set; }
            public string IndexName { get; set; }

            public bool EnableSelfEventFailureLogs { get; set; }

            public List<string> AcceptedCertificateThumbprints { get; set; }
        };

        public class Seq
        {
            public string LogLevel { get; set; }

            public string Url { get; set; }

            /// <summary>
            /// An empty or missing ApiKey selects the CreateSeqTarget overload that takes no key.
            /// </summary>
            public string ApiKey { get; set; }
        };

        /// <summary>
        /// The presence of this section enables the self target, which takes MinimumLogLevel as its
        /// level.
        /// </summary>
        public class SelfLog
        {
            public string FilePath { get; set; }
        };

        public class EventBus

        {
            public string LogLevel { get; set; }
        };

        public class Targets
        {
            public Console Console { get; set; }
            public DebugWindow DebugWindow { get; set; }
            public CompactJsonFile CompactJsonFile { get; set; }
            public  JsonFile JsonFile { get; set; }
            public  TxtFile TxtFile { get; set; }
            public ElasticSearch ElasticSearch { get; set; }
            public Seq Seq { get; set; }
            public SelfLog SelfLog { get; set; }
            public EventBus EventBus { get; set; }
        };

        public class LoggerSettingOverrides
        {
            public string FullLogPathOverride { get; set; }
            public string AppDataFolderNameOverride { get; set; }
        };

        public class IonLogger
        {
            /// <summary>
            /// This must parse as an EventLevel or FromConfiguration throws. An empty
            /// DeploymentTier falls back to ASPNETCORE_ENVIRONMENT, then to Local, while a
            /// non-empty tier that does not parse throws.
            /// </summary>
            public string MinimumLogLevel { get; set; }
            public string DeploymentTier { get; set; }
            /// <summary>
            /// An empty or whitespace Name leaves ApplicationName unset, so the process name is
            /// reported instead.
            /// </summary>
            public string Name { get; set; }
            public LoggerSettingOverrides Overrides { get; set; }
            public Targets Targets { get; set; }
        };
    }
}
