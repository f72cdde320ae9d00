/*
 * Builds a Serilog logger from an IonLoggerConfig and keeps it for subclasses.
 * CreateLoggerFromConfig sets the minimum level, resolves and creates the log folder, turns on
 * Serilog's self-log, adds enrichers, then adds a sink for each active target: console, debug
 * window, text, JSON and compact JSON files, Seq and Elasticsearch. The file, Seq and
 * Elasticsearch sinks can be wrapped in an async buffer. The folder stored in _seriLogFolder is
 * shared with the self-log file writer and GetLoggerFolder, so it must be resolved before either
 * runs. Setup messages written before the logger exists are cached in InfoLogList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elasticsearch.Net;
using Ion.Tools.SeriLogger.Config;
using Ion.Tools.SeriLogger.Engine;
using Serilog;
using Serilog.Configuration;
using Serilog.Debugging;
using Serilog.Events;
using Serilog.Exceptions;
using Serilog.Formatting.Compact;
using Serilog.Formatting.Elasticsearch;
using Serilog.Formatting.Json;
using Serilog.Sinks.Elasticsearch;
using Serilog.Sinks.File;
using Serilog.Sinks.SystemConsole.Themes;

namespace Ion.Tools.SeriLogger.Base
{
    //// ReSharper disable once InconsistentNaming

    public class IonSeriLoggerBase : IDisposable
    {
        /// <summary>
        /// Main Seri-Ion-Logger
        /// </summary>

        protected ILogger ILogger { get; private set; }

        /// <summary>
        /// Cached objects created before the logger was created, to log that down after logger creation.
        /// </summary>

        protected Lazy<List<string>> InfoLogList { get; } = new Lazy<List<string>>();

        /// <summary>
        /// Sends a setup message to the built logger once ILogger is assigned. Before that, the
        /// text is appended to InfoLogList and stays there for later output; the list itself is
        /// created on first access.
        /// </summary>
        private void LogSetupEvent(string eventText)
        {
            if (ILogger != null)
            {
                ILogger.Information(eventText);
            }
            else
            {
                //// ReSharper disable once PossibleNullReferenceException

                InfoLogList.Value.Add(eventText);
            }
        }

        /// <summary>
        /// Builds and stores the logger in a fixed order: level, folder, self-log, enrichers, then
        /// sinks. With isAsyncLogger true, every sink except console and debug is wrapped in
        /// WriteTo.Async with a 10000-event buffer, so writes return without waiting on file or
        /// network I/O. Each call reassigns both ILogger and _seriLogFolder.
        /// </summary>
        protected ILogger CreateLoggerFromConfig(IonLoggerConfig loggerConfig, bool isAsyncLogger)
        {
            var loggerConfigBuilder = new LoggerConfiguration();

            // Maps EventLevel onto Serilog's minimum level. A value outside the six cases leaves
            // Serilog's default of Information in place.
            switch (loggerConfig.MinimumLevel)
            {
                case EventLevel.Verbose:
                    loggerConfigBuilder.MinimumLevel.Verbose();
                    break;

                case EventLevel.Debug:
                    loggerConfigBuilder.MinimumLevel.Debug();
                    break;

                case EventLevel.Information:
                    loggerConfigBuilder.MinimumLevel.Information();
                    break;

                case EventLevel.Warning:
                    loggerConfigBuilder.MinimumLevel.Warning();
                    break;

                case EventLevel.Error:
                    loggerConfigBuilder.MinimumLevel.Error();
                    break;

                case EventLevel.Fatal:
                    loggerConfigBuilder.MinimumLevel.Fatal();
                    break;
            }

            // Must run before the self-log setup below, because WriteToSelfLogFile combines its
            // file name with _seriLogFolder. The application name doubles as the default subfolder
            // name.
            _seriLogFolder = GetLoggerFolder(loggerConfig,loggerConfig.ApplicationName);

            // Only a SelfLogTarget instance turns on Serilog's internal diagnostics. A sink value
            // other than Console or File enables no output, so the test line below then goes
            // nowhere.
            if (loggerConfig.GetActiveTarget(LogTargets.SelfLog) is SelfLogTarget selfLog)
            {
                if (selfLog.Sink == SelfLogTarget.SelLogSink.Console)
                {
                    SelfLog.Enable(Console.Error);
                }
                else if (selfLog.Sink == SelfLogTarget.SelLogSink.File)
                {
                    SelfLog.Enable(WriteToSelfLogFile);
                }

                SelfLog.WriteLine("Self-log init...");
            }
            

            // Every event carries an AppName property holding the configured application name.
            loggerConfigBuilder.Enrich.WithProperty("AppName", loggerConfig.ApplicationName);

            // Without the default destructurers: their list names exception types that Mono's
            // class libraries lack. Exceptions are still destructured by reflection.
            loggerConfigBuilder.Enrich.WithExceptionDetails(new Serilog.Exceptions.Core.DestructuringOptionsBuilder());
            // Lets properties pushed onto LogContext by calling code appear on each event.
            loggerConfigBuilder.Enrich.FromLogContext();

            if (loggerConfig.Enrichment.EnableEnvMachineName)
            {
                loggerConfigBuilder.Enrich.WithMachineName();
            }

            if (loggerConfig.Enrichment.EnableEnvUserName)
            {
                loggerConfigBuilder.Enrich.WithEnvironmentUserName();
            }

            if (loggerConfig.Enrichment.EnableEnvProcess)
            {
                loggerConfigBuilder.Enrich.WithProcessName();
                loggerConfigBuilder.Enrich.WithProcessId();
            }

            if (loggerConfig.Enrichment.EnableEnvThread)
            {
                loggerConfigBuilder.Enrich.WithThreadId();
                loggerConfigBuilder.Enrich.WithThreadName();
            }

            // A null result skips the sink. Console and debug sinks are never wrapped in Async,
            // even when isAsyncLogger is true.
            var loggerConsoleTarget = loggerConfig.GetActiveTarget(LogTargets.Console);
            if (loggerConsoleTarget != null)
            {
                // Short template, for example [14:03:07 INF] followed by the message, with any
                // exception text on the following lines.
                loggerConfigBuilder.WriteTo.Console(
                    loggerConsoleTarget.Level.ToLogEventLevel(),
                    "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}");
            }

            // The debug sink writes through System.Diagnostics.Debug, so its output shows in an
            // attached debugger's output window.
            var loggerDebugConsoleTarget = loggerConfig.GetActiveTarget(LogTargets.DebugWindow);
            if (loggerDebugConsoleTarget != null)
            {
                loggerConfigBuilder.WriteTo.Debug(
                    loggerDebugConsoleTarget.Level.ToLogEventLevel(),
                    "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}");
            }


            var txtT = loggerConfig.GetActiveTarget(LogTargets.TxtFile);
            string txtPathName;
            if (txtT != null)
            {
                // With stage Beta the base name is Ion.Seri.Logger-Beta-.txt. Daily rolling makes
                // the file sink insert the date before the extension, giving one file per day.
                txtPathName = "Ion.Seri.Logger-" + loggerConfig.AppLoggingStage.ToString() + "-.txt";

                string txtPath = Path.Combine(_seriLogFolder, txtPathName);
                // Positional file arguments: no format provider, a 1 GiB (1073741824 bytes) limit
                // per file, no level switch, unbuffered, not shared, no flush interval, daily
                // rolling, no roll on size limit and at most 31 files kept. Once a day's file
                // reaches the limit, further events that day are not written.
                if (isAsyncLogger)
                {
                    //// async

                    loggerConfigBuilder.WriteTo.Async(
                        a => a.File(
                            txtPath,
                            txtT.Level.ToLogEventLevel(),
                            "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                            null,
                            1024 * 1024 * 1024L,
                            null,
                            false,
                            false,
                            null,
                            RollingInterval.Day, false, 31), 10000);
                }
                else
                {
                    //// not async

                    loggerConfigBuilder.WriteTo.File(
                        txtPath,
                        txtT.Level.ToLogEventLevel(),
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                        null,
                        1024 * 1024 * 1024L,
                        null,
                        false,
                        false,
                        null,
                        RollingInterval.Day, false, 31);
                }
            }


            var jsonT = loggerConfig.GetActiveTarget(LogTargets.JsonFile);
            string jsonPathName;
            if (jsonT != null)
            {
                // The -js- infix keeps these plain JSON files apart from the compact JSON files
                // below, which share the same prefix and stage.
                jsonPathName = "Ion.Seri.Logger-" + loggerConfig.AppLoggingStage.ToString() + "-js-.json";

                string jsonPath = Path.Combine(_seriLogFolder, jsonPathName);

                // Same limits as the text file: 1 GiB per file, daily rolling and 31 files kept.
                // JsonFormatter writes one JSON object per event.
                if (isAsyncLogger)
                {
                    //// async

                    loggerConfigBuilder.WriteTo.Async(
                        a => a.File(
                            new JsonFormatter(),
                            jsonPath,
                            jsonT.Level.ToLogEventLevel(),
                            1024 * 1024 * 1024L,
                            null,
                            false,
                            false,
                            null,
                            RollingInterval.Day, false, 31), 10000);
                }
                else
                {
                    //// not async

                    loggerConfigBuilder.WriteTo.File(
                        new JsonFormatter(),
                        jsonPath,
                        jsonT.Level.ToLogEventLevel(),
                        1024 * 1024 * 1024L,
                        null,
                        false,
                        false,
                        null,
                        RollingInterval.Day, false, 31);
                }
            }

            var compJsonT = loggerConfig.GetActiveTarget(LogTargets.CompactJsonFile);
            string jsonPathName2;
            if (compJsonT != null)
            {
                // Compact JSON files use the -cjs- infix. Each of the three file sinks keeps its
                // own set of up to 31 files.
                jsonPathName2 = "Ion.Seri.Logger-" + loggerConfig.AppLoggingStage.ToString() + "-cjs-.json";
                string compJsonPath = Path.Combine(_seriLogFolder, jsonPathName2);


                // CompactJsonFormatter writes a shorter JSON form with abbreviated property names
                // such as @t and @mt. Its limits match the other file sinks.
                if (isAsyncLogger)
                {
                    //// async

                    loggerConfigBuilder.WriteTo.Async(
                        a => a.File(
                            new CompactJsonFormatter(),
                            compJsonPath,
                            compJsonT.Level.ToLogEventLevel(),
                            1024 * 1024 * 1024L,
                            null,
                            false,
                            false,
                            null,
                            RollingInterval.Day, false, 31), 10000);
                }
                else
                {
                    //// not async

                    loggerConfigBuilder.WriteTo.File(
                        new CompactJsonFormatter(),
                        compJsonPath,
                        compJsonT.Level.ToLogEventLevel(),
                        1024 * 1024 * 1024L,
                        null,
                        false,
                        false,
                        null,
                        RollingInterval.Day, false, 31);
                }
            }
            
            //// SEQ

            var seqT = loggerConfig.GetActiveTarget(LogTargets.Seq);
            // Only a SeqLogTarget instance enables Seq. A null or empty ApiKey is passed as null;
            // otherwise the key goes with each request. A batch holds at most 1000 events and the
            // queue at most 100000. An event body over 262144 bytes (256 * 1024) is not sent.
            if (seqT is SeqLogTarget seqLogTarget)
            {
                if (isAsyncLogger)
                {
                    //// async
                    if (string.IsNullOrEmpty(seqLogTarget.ApiKey))
                    {
                        loggerConfigBuilder.WriteTo.Async(
                            a => a.Seq(seqLogTarget.HttpAddress, seqLogTarget.Level.ToLogEventLevel(),
                                batchPostingLimit: 1000, period: null, apiKey: null, bufferBaseFilename: null,
                                bufferSizeLimitBytes: null, eventBodyLimitBytes: 256 * 1024, controlLevelSwitch: null,
                                messageHandler: null, retainedInvalidPayloadsLimitBytes: null, queueSizeLimit: 100000),
                            10000);
                    }
                    else
                    {
                        loggerConfigBuilder.WriteTo.Async(
                            a => a.Seq(seqLogTarget.HttpAddress, seqLogTarget.Level.ToLogEventLevel(),
                                batchPostingLimit: 1000, period: null, apiKey: seqLogTarget.ApiKey, bufferBaseFilename: null,
                                bufferSizeLimitBytes: null, eventBodyLimitBytes: 256 * 1024, controlLevelSwitch: null,
                                messageHandler: null, retainedInvalidPayloadsLimitBytes: null, queueSizeLimit: 100000),
                            10000);
                    }
                    

                }
                else
                {
                    //// not async
                    if (string.IsNullOrEmpty(seqLogTarget.ApiKey))
                    {
                        loggerConfigBuilder.WriteTo.Seq(seqLogTarget.HttpAddress, seqLogTarget.Level.ToLogEventLevel(),
                            batchPostingLimit: 1000, period: null, apiKey: null, bufferBaseFilename: null,
                            bufferSizeLimitBytes: null, eventBodyLimitBytes: 256 * 1024, controlLevelSwitch: null,
                            messageHandler: null, retainedInvalidPayloadsLimitBytes: null, queueSizeLimit: 100000);
                    }
                    else
                    {
                        loggerConfigBuilder.WriteTo.Seq(seqLogTarget.HttpAddress, seqLogTarget.Level.ToLogEventLevel(),
                            batchPostingLimit: 1000, period: null, apiKey: seqLogTarget.ApiKey, bufferBaseFilename: null,
                            bufferSizeLimitBytes: null, eventBodyLimitBytes: 256 * 1024, controlLevelSwitch: null,
                            messageHandler: null, retainedInvalidPayloadsLimitBytes: null, queueSizeLimit: 100000);
                    }
                    
                }
            }


            //// ELASTIC SEARCH SETTINGS //////////////////////////////

            var eSearchT = loggerConfig.GetActiveTarget(LogTargets.ElasticSearch);
            // Only an ElasticSearchLogTarget instance enables this sink.
            if (eSearchT is ElasticSearchLogTarget elastic)
            {
                // The failure file name carries the local date at creation time, formatted
                // yyyy-MM-dd, so it stays the same for as long as this logger lives.
                string eventFailureFName = "Ion.Seri.Logger-ElasticEventFailures-" + loggerConfig.AppLoggingStage.ToString() + "-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
                string eventFailurePath = Path.Combine(_seriLogFolder, eventFailureFName);

                // Computed once here, so a dated index name stays fixed until the logger is built
                // again.
                var indexFormat = CreateElasticSearchIndexName(elastic, loggerConfig.ApplicationName);

                // While ILogger is still unassigned, as on the first build, this message is cached
                // in InfoLogList.
                LogSetupEvent("Using ElasticSearch Index: " + indexFormat);

                // Renders both the message and its template and writes exceptions as nested
                // objects. With inlineFields false, event properties go under a separate fields
                // object rather than the document root.
                var ecFormatting = new ExceptionAsObjectJsonFormatter(
                    renderMessage: true,
                    inlineFields: false,
                    renderMessageTemplate: true);


                // AutoRegisterTemplate makes the sink register an index template on the server
                // before writing.
                var options = new ElasticsearchSinkOptions(new Uri(elastic.HttpAddress))
                {
                    IndexFormat = indexFormat,
                    AutoRegisterTemplate = true,
                    CustomFormatter = ecFormatting
                };

                // Runs when the sink builds its connection. It applies the certificate and
                // authentication choices and must return the settings object it was given.
                options.ModifyConnectionSettings = (conn) =>
                {
                    // With ServerCertificateValidation false, every server certificate is accepted
                    // and each accepted certificate's subject is passed to LogSetupEvent.
                    if (!elastic.ServerCertificateValidation)
                    {
                        LogSetupEvent("Skipping Server Certificate Validation!");

                        conn.ServerCertificateValidationCallback(delegate(object o, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain arg3, System.Net.Security.SslPolicyErrors arg4)
                        {
                            var certText = "Skipping Certificate validation! Returning VALID Certificate: " + certificate.Subject;
                            LogSetupEvent(certText);

                            return true;
                        });
                    }

                    // API-key and basic authentication are checked independently, so a config that
                    // sets both makes both calls on the connection.
                    if (elastic.ApiAuth != null)
                    {
                        conn.ApiKeyAuthentication(
                            id: elastic.ApiAuth.Id,
                            apiKey: elastic.ApiAuth.ApiKey);
                    }

                    if (elastic.SimpleAuth != null)
                    {
                        conn.BasicAuthentication(
                            username: elastic.SimpleAuth.UserName,
                            password: elastic.SimpleAuth.Password);
                    }

                    return conn;
                };


                // Failed submissions then go three ways: to Serilog's self-log, to a JSON failure
                // file in the log folder with no size limit, and to a callback that prints the
                // event's template to standard output.
                if (elastic.EnableSelfEventFailureLogs)
                {
                    options.FailureCallback = e => Console.WriteLine("Unable to submit event " + e.MessageTemplate);
                    options.EmitEventFailure = EmitEventFailureHandling.WriteToSelfLog |
                                               EmitEventFailureHandling.WriteToFailureSink | EmitEventFailureHandling.RaiseCallback;

                    options.FailureSink = new FileSink(eventFailurePath, new JsonFormatter(), null);
                }

                // ESv6 and ESv7 select the matching template version; any other value falls back
                // to ESv7.
                switch (elastic.ElasticStackVersion)
                {
                    case Ion.Tools.SeriLogger.Config.ElasticSearchLogTarget.Version.ESv6:
                        {
                            options.AutoRegisterTemplateVersion = AutoRegisterTemplateVersion.ESv6;
                        }
                        break;

                    case Ion.Tools.SeriLogger.Config.ElasticSearchLogTarget.Version.ESv7:
                        {
                            options.AutoRegisterTemplateVersion = AutoRegisterTemplateVersion.ESv7;
                        }
                        break;

                    default:
                        {
                            options.AutoRegisterTemplateVersion = AutoRegisterTemplateVersion.ESv7;
                        }
                        break;
                }
                // Events below this target's level are not sent to Elasticsearch.
                options.MinimumLogEventLevel = elastic.Level.ToLogEventLevel();

                // In async mode the same options object is handed to the sink inside the
                // 10000-event buffer.
                if (isAsyncLogger)
                {
                    //// async
                    loggerConfigBuilder.WriteTo.Async(
                        a => a.Elasticsearch(options),
                        10000);
                }
                else
                {
                    //// not async
                    loggerConfigBuilder.WriteTo.Elasticsearch(options);
                }
            }

            //// ELASTIC END //////////////////////////////

            ILogger = loggerConfigBuilder.CreateLogger();

            return ILogger;
        }

        /// <summary>
        /// Empty until CreateLoggerFromConfig resolves it. WriteToSelfLogFile and the public
        /// GetLoggerFolder both read it.
        /// </summary>
        protected string _seriLogFolder = "";

        /// <summary>
        /// Picks the folder in priority order: FullLogPathOverride as given, then
        /// AppDataFolderNameOverride under ApplicationData/IonSeriLog, then processName there. For
        /// example, processName Shop gives ApplicationData/IonSeriLog/Shop. Whitespace-only
        /// overrides count as unset. The folder is created if missing, so a path that cannot be
        /// created throws here and stops logger creation.
        /// </summary>
        private string GetLoggerFolder(IonLoggerConfig loggerConfig, string processName)
        {
            string folder = "";


            if (!string.IsNullOrEmpty(loggerConfig.Overrides.FullLogPathOverride) && !string.IsNullOrWhiteSpace(loggerConfig.Overrides.FullLogPathOverride))
            {
                folder = loggerConfig.Overrides.FullLogPathOverride;
            }
            else if (!string.IsNullOrEmpty(loggerConfig.Overrides.AppDataFolderNameOverride) && !string.IsNullOrWhiteSpace(loggerConfig.Overrides.AppDataFolderNameOverride))
            {
                folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IonSeriLog"), loggerConfig.Overrides.AppDataFolderNameOverride);
            }
            else
            {
                folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IonSeriLog"), processName);
            }

            DirectoryInfo folderInfo = new DirectoryInfo(folder);
            if (!folderInfo.Exists) folderInfo.Create();
            return folder;
        }

        /// <summary>
        /// An override with text wins and is only lowercased, since Elasticsearch index names must
        /// be lowercase. Otherwise the name is appName-elastic-logs- plus the current UTC year,
        /// year-month or year-month-day. App MyApp with Month naming gives
        /// myapp-elastic-logs-yyyy-MM, filled with the current values. Unknown naming values use
        /// the monthly form.
        /// </summary>
        private string CreateElasticSearchIndexName(ElasticSearchLogTarget elastic, string appName)
        {

            if (!string.IsNullOrEmpty(elastic.IndexNameOverride) && !string.IsNullOrWhiteSpace(elastic.IndexNameOverride))
            {
                return elastic.IndexNameOverride.ToLower();
            }

            switch (elastic.PatternNaming)
            {
                case Ion.Tools.SeriLogger.Config.ElasticSearchLogTarget.IndexPatternNaming.Year:
                    return $"{appName}-elastic-logs-{DateTime.UtcNow:yyyy}".ToLower();
                case Ion.Tools.SeriLogger.Config.ElasticSearchLogTarget.IndexPatternNaming.Month:
                    return $"{appName}-elastic-logs-{DateTime.UtcNow:yyyy-MM}".ToLower();
                case Ion.Tools.SeriLogger.Config.ElasticSearchLogTarget.IndexPatternNaming.Day:
                    return $"{appName}-elastic-logs-{DateTime.UtcNow:yyyy-MM-dd}".ToLower();
                default:
                    return $"{appName}-elastic-logs-{DateTime.UtcNow:yyyy-MM}".ToLower();
            }


        }

        /// <summary>
        /// Opens the self-log file, appends one line and closes it on each call, so no handle stays
        /// open. The file has a fixed name inside _seriLogFolder and does not roll.
        /// </summary>
        private void WriteToSelfLogFile(string line)
        {

            string selfLogFilePath = "Ion.Seri.Logger-SelfLog-.txt";

            using (StreamWriter outputFile = File.AppendText(Path.Combine(_seriLogFolder,selfLogFilePath)))
            {
                outputFile.WriteLine(line);
            }
        }


        /// <summary>
        /// Returns an empty string before CreateLoggerFromConfig has set the folder. Otherwise it
        /// returns the absolute path, with a relative override resolved against the current
        /// directory.
        /// </summary>
        public string GetLoggerFolder()
        {
            if (string.IsNullOrEmpty(_seriLogFolder) || string.IsNullOrWhiteSpace(_seriLogFolder))
            {
                return string.Empty;
            }

            var folder = new DirectoryInfo(_seriLogFolder);
            return folder.FullName;
        }

        /// <summary>
        /// Standard dispose pattern: the virtual overload does the work, and SuppressFinalize skips
        /// finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty in this class; derived classes override it for their own cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            
        }
    }
}
