/*
 * Turns an IonLoggerConfig into a Serilog logger. CreateLogger stores the config, resolves and
 * creates the log folder, and optionally turns on Serilog's self-log. It then adds the enrichers
 * the config enables and one sink per active target, and keeps the result in ILogger. The two
 * protected entry points differ only in whether each sink is wrapped in Serilog's async sink and
 * whether a bus is available for the EventBus target. Setup messages raised before ILogger is
 * assigned go to InfoLogList.
 */
using Ion.Tools.IonLogger.Config;
using Ion.Tools.IonLogger.Engine;
using Ion.Tools.IonLogger.EventBusInMemory;
using Ion.Tools.IonLogger.Persistence;
using Serilog;
using Serilog.Configuration;
using Serilog.Debugging;
using Serilog.Exceptions;
using Serilog.Exceptions.Core;
using Serilog.Formatting;
using Serilog.Formatting.Compact;
using Serilog.Formatting.Elasticsearch;
using Serilog.Formatting.Json;
using Serilog.Sinks.Elasticsearch;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ion.Tools.IonLogger.Base
{
    /// <summary>
    /// Builds the Serilog logger for Logger, NativeSeriLogger and AsyncNativeSeriLogger from an
    /// IonLoggerConfig: one sink per active target.
    /// </summary>
    public class IonSeriLoggerBase
    {
        /// <summary>
        /// The Serilog logger built from the configuration.
        /// </summary>
        protected ILogger ILogger { get; private set; }

        /// <summary>
        /// The configuration the logger was built from.
        /// </summary>
        protected IonLoggerConfig cm;

        /// <summary>
        /// Setup messages raised before the logger exists; the derived class writes them once it
        /// is built.
        /// </summary>
        protected Lazy<List<string>> InfoLogList { get; } = new Lazy<List<string>>();

        /// <summary>
        /// Set by each CreateLogger call before any sink or self-log writer builds a path from it.
        /// It stays empty until then.
        /// </summary>
        protected string _seriLogFolder = "";

        private const string DefaultTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}";
        private const string ConsoleTemplate = "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}";
        /// <summary>
        /// 1,073,741,824 bytes, that is 1 GiB per log file.
        /// </summary>
        private const long FileSizeLimit = 1024 * 1024 * 1024L;
        /// <summary>
        /// Number of rolled files kept. With daily rolling that is about a month of logs.
        /// </summary>
        private const int RetainedFiles = 31;
        /// <summary>
        /// Number of events each async wrapper buffers between the logging call and the wrapped
        /// sink.
        /// </summary>
        private const int AsyncBufferSize = 10000;

        /// <summary>
        /// Used by Logger: the Serilog logger writes synchronously (Logger queues the calls
        /// itself), and an EventBus target publishes each event on the given bus.
        /// </summary>
        protected ILogger CreateIonLoggerFromConfig(IonLoggerConfig loggerConfig, EventBus.EventBus eventBus)
        {
            return CreateLogger(loggerConfig, false, eventBus);
        }

        /// <summary>
        /// No bus is passed here, so an active EventBus target adds no sink on this path.
        /// </summary>
        protected ILogger CreateSeriLogLoggerFromConfig(IonLoggerConfig loggerConfig, bool isAsyncLogger)
        {
            return CreateLogger(loggerConfig, isAsyncLogger, null);
        }

        private ILogger CreateLogger(IonLoggerConfig loggerConfig, bool isAsyncLogger, EventBus.EventBus eventBus)
        {
            // Stored first, so cm already holds the new config even if building fails further
            // down.
            cm = loggerConfig;

            var builder = new LoggerConfiguration();
            // Global floor: an event below this level reaches no sink, whatever a target's own
            // level says.
            builder.MinimumLevel.Is(loggerConfig.MinimumLevel.ToLogEventLevel());

            // Must come before self-log is enabled and before any file path is built. It also
            // creates the folder.
            _seriLogFolder = GetLoggerFolder(loggerConfig);

            // The pattern fails on null, so this block runs only when an active target of type
            // SelfLogTarget is returned.
            if (loggerConfig.GetActiveTarget(LogTargets.SelfLog) is SelfLogTarget selfLog)
            {
                if (selfLog.Sink == SelfLogTarget.SelLogSink.Console)
                {
                    // SelfLog is static in Serilog, so this setting affects every Serilog logger
                    // in the process.
                    SelfLog.Enable(Console.Error);
                }
                else
                {
                    // Every self-log line is appended to a file in the folder resolved above.
                    SelfLog.Enable(WriteToSelfLogFile);
                }

                SelfLog.WriteLine("Self-log init...");
            }

            builder.Enrich.WithProperty("AppName", loggerConfig.ApplicationName);
            // Without the default destructurers: their list names exception types that Mono's
            // class libraries lack. Exceptions are still destructured by reflection.
            builder.Enrich.WithExceptionDetails(new DestructuringOptionsBuilder());
            builder.Enrich.FromLogContext();

            // Each enabled flag adds properties to every event. The process and thread flags add
            // two properties each.
            if (loggerConfig.Enrichment.EnableAppStageEnrichment)
            {
                builder.Enrich.WithProperty("DeploymentTier", loggerConfig.DeploymentTier.ToString());
            }

            if (loggerConfig.Enrichment.EnableEnvMachineName)
            {
                builder.Enrich.WithMachineName();
            }

            if (loggerConfig.Enrichment.EnableEnvUserName)
            {
                builder.Enrich.WithEnvironmentUserName();
            }

            if (loggerConfig.Enrichment.EnableEnvProcess)
            {
                builder.Enrich.WithProcessName();
                builder.Enrich.WithProcessId();
            }

            if (loggerConfig.Enrichment.EnableEnvThread)
            {
                builder.Enrich.WithThreadId();
                builder.Enrich.WithThreadName();
            }

            // Base of every file name: the log prefix followed by the tier name, for example the
            // prefix plus "Staging".
            var filePrefix = Constants.LogFilePrefix + loggerConfig.DeploymentTier;

            foreach (var target in loggerConfig.GetActiveTargets())
            {
                var level = target.Level.ToLogEventLevel();
                // Null for targets without a template. Each case then falls back to its own
                // default.
                var template = (target as LogTargetWithTemplate)?.OutputTemplate;

                switch (target.Target)
                {
                    case LogTargets.Console:
                        // Console and debug output default to the short, time-only template.
                        WriteTo(builder, isAsyncLogger, a => a.Console(level, template ?? ConsoleTemplate));
                        break;

                    case LogTargets.DebugWindow:
                        WriteTo(builder, isAsyncLogger, a => a.Debug(level, template ?? ConsoleTemplate));
                        break;

                    case LogTargets.TxtFile:
                        // The trailing dash is where Serilog inserts the date when it rolls the
                        // file each day.
                        var txtPath = Path.Combine(_seriLogFolder, filePrefix + "-.txt");
                        // Positional arguments: no format provider, the 1 GiB size limit, no level
                        // switch, unbuffered, not shared, no flush interval, daily rolling, no
                        // rolling on the size limit, and 31 files kept.
                        WriteTo(builder, isAsyncLogger, a => a.File(txtPath, level, template ?? DefaultTemplate, null, FileSizeLimit, null, false, false, null, RollingInterval.Day, false, RetainedFiles));
                        break;

                    case LogTargets.JsonFile:
                        // The formatter fixes the layout, so no template is used. The "-js-" and
                        // "-cjs-" names keep the two JSON kinds in separate files.
                        WriteToFile(builder, isAsyncLogger, new JsonFormatter(), Path.Combine(_seriLogFolder, filePrefix + "-js-.json"), target);
                        break;

                    case LogTargets.CompactJsonFile:
                        WriteToFile(builder, isAsyncLogger, new CompactJsonFormatter(), Path.Combine(_seriLogFolder, filePrefix + "-cjs-.json"), target);
                        break;

                    case LogTargets.Seq:
                        // A Seq target must be a SeqLogTarget; any other type throws
                        // InvalidCastException at this cast.
                        var seq = (SeqLogTarget)target;
                        // An empty key becomes null, which means no API key is sent.
                        WriteTo(builder, isAsyncLogger, a => a.Seq(seq.HttpAddress, level, apiKey: string.IsNullOrEmpty(seq.ApiKey) ? null : seq.ApiKey));
                        break;

                    case LogTargets.ElasticSearch:
                        // The index name, certificate handling, authentication, failure file and
                        // template version all come from the target.
                        var options = CreateElasticSearchOptions((ElasticSearchLogTarget)target, loggerConfig, filePrefix);
                        WriteTo(builder, isAsyncLogger, a => a.Elasticsearch(options));
                        break;

                    case LogTargets.EventBus:
                        // Only the Logger path passes a bus. On the other paths this target adds
                        // nothing.
                        if (eventBus != null)
                        {
                            // This is a sub-logger with its own minimum level. It is added
                            // directly and never wrapped in the async sink.
                            builder.WriteTo.Logger(l => l.MinimumLevel.Is(level).WriteTo.EventBusSink(eventBus));
                        }
                        break;
                }
            }

            // Assigned only now, so setup messages raised during the build went to InfoLogList, or
            // to the previous logger on a rebuild.
            ILogger = builder.CreateLogger();

            return ILogger;
        }

        private static void WriteTo(LoggerConfiguration builder, bool isAsyncLogger, Action<LoggerSinkConfiguration> sink)
        {
            // Each sink gets its own async wrapper with a 10000-event buffer instead of sharing
            // one.
            if (isAsyncLogger)
            {
                builder.WriteTo.Async(sink, AsyncBufferSize);
            }
            else
            {
                // Synchronous: the sink is added directly and runs on the thread that logs.
                sink(builder.WriteTo);
            }
        }

        private static void WriteToFile(LoggerConfiguration builder, bool isAsyncLogger, ITextFormatter formatter, string path, LogTarget target)
        {
            // Same rolling, size and retention settings as the text file target.
            WriteTo(builder, isAsyncLogger, a => a.File(formatter, path, target.Level.ToLogEventLevel(), FileSizeLimit, null, false, false, null, RollingInterval.Day, false, RetainedFiles));
        }

        private ElasticsearchSinkOptions CreateElasticSearchOptions(ElasticSearchLogTarget elastic, IonLoggerConfig loggerConfig, string filePrefix)
        {
            var indexFormat = CreateElasticSearchIndexName(elastic, loggerConfig.ApplicationName);
            // ILogger is unset during the first build, so this message is queued in InfoLogList.
            LogSetupEvent("Using ElasticSearch Index: " + indexFormat);

            // A malformed Url makes the Uri constructor throw, which aborts building the whole
            // logger.
            var options = new ElasticsearchSinkOptions(new Uri(elastic.Url))
            {
                IndexFormat = indexFormat,
                AutoRegisterTemplate = true,
                CustomFormatter = new ExceptionAsObjectJsonFormatter(renderMessage: true, inlineFields: false, renderMessageTemplate: true),
                MinimumLogEventLevel = elastic.Level.ToLogEventLevel()
            };

            // Without skipping or accepted thumbprints, no callback is installed and the default
            // certificate validation stays in place.
            options.ModifyConnectionSettings = conn =>
            {
                if (elastic.SkipCaValidation || elastic.SslCertThumbprintAccept.Count > 0)
                {
                    conn.ServerCertificateValidationCallback((o, certificate, chain, errors) =>
                    {
                        // Without skipping, only a certificate in the accepted thumbprint list
                        // replaces the normal validation.
                        if (elastic.SkipCaValidation)
                        {
                            // The callback runs during later HTTPS handshakes, after ILogger is
                            // assigned, so this message is written once per validated connection.
                            LogSetupEvent("Skipping Certificate validation! Returning VALID Certificate: " + certificate.Subject);
                            return true;
                        }

                        // Example: a self-signed server certificate fails the chain check, but it
                        // is accepted when its thumbprint is in the list, compared without regard
                        // to case.
                        var thumbprint = new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate).Thumbprint;
                        return errors == System.Net.Security.SslPolicyErrors.None
                               || elastic.SslCertThumbprintAccept.Any(t => string.Equals(t, thumbprint, StringComparison.OrdinalIgnoreCase));
                    });
                }

                if (elastic.ApiAuth != null)
                {
                    // When both API-key and basic credentials are configured, both calls are made
                    // on the same settings.
                    conn.ApiKeyAuthentication(elastic.ApiAuth.Id, elastic.ApiAuth.ApiKey);
                }

                if (elastic.SimpleAuth != null)
                {
                    conn.BasicAuthentication(elastic.SimpleAuth.UserName, elastic.SimpleAuth.Password);
                }

                return conn;
            };

            // The date in the name is fixed when the logger is built, so all failures go to one
            // file until the logger is rebuilt.
            if (elastic.EnableSelfEventFailureLogs)
            {
                var failurePath = Path.Combine(_seriLogFolder, filePrefix + "-ElasticEventFailures-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt");
                // Rejected events are reported to Serilog's self-log and written as JSON to the
                // failure file.
                options.EmitEventFailure = EmitEventFailureHandling.WriteToSelfLog | EmitEventFailureHandling.WriteToFailureSink;
                options.FailureSink = new Serilog.Sinks.File.FileSink(failurePath, new JsonFormatter(), null);
            }

            // Any value other than v6 or v7, including an unset one, registers the v8 template.
            switch (elastic.ElasticStackVersion)
            {
                case ElasticSearchLogTarget.Version.ESv6:
                    options.AutoRegisterTemplateVersion = AutoRegisterTemplateVersion.ESv6;
                    break;

                case ElasticSearchLogTarget.Version.ESv7:
                    options.AutoRegisterTemplateVersion = AutoRegisterTemplateVersion.ESv7;
                    break;

                default:
                    options.AutoRegisterTemplateVersion = AutoRegisterTemplateVersion.ESv8;
                    break;
            }

            return options;
        }

        private static string CreateElasticSearchIndexName(ElasticSearchLogTarget elastic, string appName)
        {
            // Example: no IndexName and application "MyApp" give "MyApp-elastic-logs", which is
            // lowercased below to "myapp-elastic-logs".
            var indexName = string.IsNullOrWhiteSpace(elastic.IndexName) ? appName + "-elastic-logs" : elastic.IndexName;

            // Every branch lowercases the name because Elasticsearch rejects uppercase index
            // names. The UTC date suffix is computed once per build, so the index does not change
            // while the logger lives.
            switch (elastic.PatternNaming)
            {
                case ElasticSearchLogTarget.IndexnNameExtending.Year:
                    return $"{indexName}-{DateTime.UtcNow:yyyy}".ToLower();
                case ElasticSearchLogTarget.IndexnNameExtending.YearAndMonth:
                    return $"{indexName}-{DateTime.UtcNow:yyyy-MM}".ToLower();
                case ElasticSearchLogTarget.IndexnNameExtending.YearAndMonthAndDay:
                    return $"{indexName}-{DateTime.UtcNow:yyyy-MM-dd}".ToLower();
                default:
                    return indexName.ToLower();
            }
        }

        /// <summary>
        /// FullLogPathOverride is used as given; otherwise %APPDATA%\IonLogger\ plus the folder
        /// name override or the application name. The folder is created when missing.
        /// </summary>
        private static string GetLoggerFolder(IonLoggerConfig loggerConfig)
        {
            string folder;

            // A full path override takes precedence over the folder name override.
            if (!string.IsNullOrWhiteSpace(loggerConfig.Overrides.FullLogPathOverride))
            {
                folder = loggerConfig.Overrides.FullLogPathOverride;
            }
            else
            {
                var name = string.IsNullOrWhiteSpace(loggerConfig.Overrides.AppDataFolderNameOverride)
                    ? loggerConfig.ApplicationName
                    : loggerConfig.Overrides.AppDataFolderNameOverride;
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.DefaultAppFolder, name);
            }

            // Does nothing when the folder exists. It throws when the path is invalid or cannot be
            // created, which aborts building.
            Directory.CreateDirectory(folder);
            return folder;
        }

        private void LogSetupEvent(string eventText)
        {
            if (ILogger != null)
            {
                ILogger.Information(eventText);
            }
            else
            {
                InfoLogList.Value.Add(eventText);
            }
        }

        private void WriteToSelfLogFile(string line)
        {
            // The file is opened for each line. All self-log output goes to this one fixed name,
            // with no rolling.
            File.AppendAllText(Path.Combine(_seriLogFolder, Constants.LogFilePrefix + "SelfLog-.txt"), line + Environment.NewLine);
        }
    }
}
