using Ion.Tools.IonLogger.Helpers;
using Ion.Tools.IonLogger.Models;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Serilog.Exceptions.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ion.Tools.IonLogger.Config
{
    /// <summary>
    /// Ion Logger configuration class
    /// </summary>
    public class IonLoggerConfig
    {
        private string appName;

        /// <summary>
        /// Applicaiton Name, use by logger context, or let logger guess from Process
        /// </summary>
        public string ApplicationName

        {
            // An explicit name wins. Otherwise the current process name is read again on every
            // get.
            get

            {
                if (!string.IsNullOrEmpty(appName))
                {
                    return appName;
                }

                return Process.GetCurrentProcess().ProcessName;
            }

            set

            {
                // Null, empty and whitespace values are ignored, so the previous name or the
                // process-name fallback is kept.
                if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                appName = value;
            }
        }

        /// <summary>
        /// Kept private so every addition goes through AddTarget's checks; JsonProperty lets
        /// Newtonsoft.Json still serialize it.
        /// </summary>
        [JsonProperty]
        private List<LogTarget> LogTargets = new();

        /// <summary>
        ///  Gets deployment tier
        /// </summary>
        public DeploymentEnvironment DeploymentTier { get; set; } = DeploymentEnvironment.Production;

        /// <summary>
        ///  Overriding options for file log folder
        /// </summary>
        public LoggerSettingOverrides Overrides { get; } = new LoggerSettingOverrides();

        /// <summary>
        /// Gets minimum log level to use by logger
        /// </summary>
        public EventLevel MinimumLevel { get; set; }

        /// <summary>
        /// Enrichment options with enablers
        /// </summary>
        public EnrichmentEnablers Enrichment { get; } = new EnrichmentEnablers();

        /// <summary>
        /// Builds a config from a bound JsonLoggerConfig.IonLogger section. Throws
        /// IonLoggerConfigException on an unparsable tier or level. A missing Targets section
        /// throws NullReferenceException.
        /// </summary>
        public static IonLoggerConfig FromConfiguration(IConfiguration configuration)
        {
            var ionLoggerConfig = new JsonLoggerConfig.IonLogger();
            // Binds non-public properties as well, on top of the public ones.
            configuration.Bind(ionLoggerConfig, o => o.BindNonPublicProperties = true);

            var deploymentAppSetting = DeploymentEnvironment.Local;
            if (!string.IsNullOrEmpty(ionLoggerConfig.DeploymentTier))
            {
                // An explicit tier that fails to parse is an error, unlike the environment
                // variable, which is ignored when unparsable.
                if (!Enum.TryParse(ionLoggerConfig.DeploymentTier, out DeploymentEnvironment deploymentEnvironmentType))
                {
                    throw new IonLoggerConfigException("Cannot parse DeploymentEnvironment:: " + ionLoggerConfig.DeploymentTier);
                }

                deploymentAppSetting = deploymentEnvironmentType;
            }
            else
            {
                var envConfigI = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT");
                if (!string.IsNullOrEmpty(envConfigI) && Enum.TryParse(envConfigI, out DeploymentEnvironment deploymentEnvironmentType))
                {
                    deploymentAppSetting = deploymentEnvironmentType;
                }
            }

            // Required: a missing or empty value fails to parse and throws.
            if (!Enum.TryParse(ionLoggerConfig.MinimumLogLevel, out EventLevel minimumDefaultEventLevel))
            {
                throw new IonLoggerConfigException("Cannot parse EventLevel:: " + ionLoggerConfig.MinimumLogLevel);
            }

            var config = CreateEmptyConfig(ionLoggerConfig.Name, minimumDefaultEventLevel, deploymentAppSetting);

            if (ionLoggerConfig.Overrides != null)
            {
                if (!string.IsNullOrEmpty(ionLoggerConfig.Overrides.FullLogPathOverride))
                {
                    config.Overrides.FullLogPathOverride = ionLoggerConfig.Overrides.FullLogPathOverride;
                }

                if (!string.IsNullOrEmpty(ionLoggerConfig.Overrides.AppDataFolderNameOverride))
                {
                    config.Overrides.AppDataFolderNameOverride = ionLoggerConfig.Overrides.AppDataFolderNameOverride;
                }
            }

            // Each present target section must carry a valid LogLevel, or ToEventLevel throws for
            // the whole config.
            if (ionLoggerConfig.Targets.Console != null)
            {
                config.AddTarget(CreateConsoleTarget(ionLoggerConfig.Targets.Console.LogLevel.ToEventLevel()));
            }

            if (ionLoggerConfig.Targets.DebugWindow != null)
            {
                config.AddTarget(CreateDebugWindowTarget(ionLoggerConfig.Targets.DebugWindow.LogLevel.ToEventLevel()));
            }

            if (ionLoggerConfig.Targets.TxtFile != null)
            {
                config.AddTarget(CreateTxtFileTarget(ionLoggerConfig.Targets.TxtFile.LogLevel.ToEventLevel()));
            }

            if (ionLoggerConfig.Targets.CompactJsonFile != null)
            {
                config.AddTarget(CreateCompactJsonFileTarget(ionLoggerConfig.Targets.CompactJsonFile.LogLevel.ToEventLevel()));
            }

            if (ionLoggerConfig.Targets.JsonFile != null)
            {
                config.AddTarget(CreateJsonFileFileTarget(ionLoggerConfig.Targets.JsonFile.LogLevel.ToEventLevel()));
            }

            if (ionLoggerConfig.Targets.SelfLog != null)
            {
                // The self target takes the global minimum level; the section has no LogLevel of
                // its own.
                config.AddTarget(CreateSelfTarget(minimumDefaultEventLevel));
            }

            if (ionLoggerConfig.Targets.ElasticSearch != null)
            {
                var esTarget = CreateElasticSearchTarget(
                                   ionLoggerConfig.Targets.ElasticSearch.Url,
                                   ionLoggerConfig.Targets.ElasticSearch.LogLevel.ToEventLevel(),
                                   ionLoggerConfig.Targets.ElasticSearch.IndexName);

                if (ionLoggerConfig.Targets.ElasticSearch.EnableSelfEventFailureLogs)
                {
                    esTarget.EnableSelfEventFailureLogs = true;
                }

                // A user name selects basic auth. Otherwise API-key auth is set, even if ApiId and
                // ApiKey are empty.
                if (!string.IsNullOrEmpty(ionLoggerConfig.Targets.ElasticSearch.UserName))
                {
                    esTarget.SimpleAuth = new ElasticSearchSimpleAuth(ionLoggerConfig.Targets.ElasticSearch.UserName, ionLoggerConfig.Targets.ElasticSearch.Password);
                }
                else
                {
                    esTarget.ApiAuth = new ElasticSearchApiAuth(ionLoggerConfig.Targets.ElasticSearch.ApiId, ionLoggerConfig.Targets.ElasticSearch.ApiKey);
                }

                if (ionLoggerConfig.Targets.ElasticSearch.SkipCaValidation)
                {
                    esTarget.DisableServerCertificateValidation();
                }

                // Runs after the skip step, so a thumbprint list turns validation back on even
                // when SkipCaValidation is true.
                if (ionLoggerConfig.Targets.ElasticSearch.AcceptedCertificateThumbprints != null)
                {
                    esTarget.EnableServerCertificateValidation();
                    esTarget.AddSslAcceptedHashes(ionLoggerConfig.Targets.ElasticSearch.AcceptedCertificateThumbprints);
                }

                config.AddTarget(esTarget);
            }

            if (ionLoggerConfig.Targets.Seq != null)
            {
                SeqLogTarget seqTarget;

                // An empty key falls back to the overload without authentication.
                if (string.IsNullOrEmpty(ionLoggerConfig.Targets.Seq.ApiKey))
                {
                    seqTarget = CreateSeqTarget(ionLoggerConfig.Targets.Seq.Url, ionLoggerConfig.Targets.Seq.LogLevel.ToEventLevel());
                }
                else
                {
                    seqTarget = CreateSeqTarget(ionLoggerConfig.Targets.Seq.Url, ionLoggerConfig.Targets.Seq.ApiKey, ionLoggerConfig.Targets.Seq.LogLevel.ToEventLevel());
                }

                config.AddTarget(seqTarget);
            }

            if (ionLoggerConfig.Targets.EventBus != null)
            {
                config.AddTarget(CreateEventBusTarget(ionLoggerConfig.Targets.EventBus.LogLevel.ToEventLevel()));
            }

            return config;
        }

        /// <summary>
        /// Returns a copy of the list, so callers cannot add or remove targets. The LogTarget
        /// objects themselves are shared.
        /// </summary>
        public List<LogTarget> GetActiveTargets()
        {
            var activeTargets = new List<LogTarget>();

            activeTargets.AddRange(LogTargets);

            return activeTargets;
        }
        public bool IsActiveTarget(LogTargets target)
        {
            if (LogTargets.Any(a => a.Target == target))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// SingleOrDefault would throw on duplicates, but AddTarget keeps at most one entry per
        /// target kind.
        /// </summary>
        public LogTarget GetActiveTarget(LogTargets target)
        {
            return LogTargets.SingleOrDefault(a => a.Target == target);
        }

        /// <summary>
        /// Returns null instead of throwing when the target kind or level is undefined or the kind
        /// is already present. Returns this on success for chaining. A null target throws.
        /// </summary>
        public IonLoggerConfig AddTarget(LogTarget target)
        {
            if (!ContainsInTargets(target.Target))
            {
                return null;
            }

            if (!ContainsInLevel(target.Level))
            {
                return null;
            }

            if (LogTargets.Any(a => a.Target == target.Target))
            {
                return null;
            }

            LogTargets.Add(target);

            return this; // NOTE: fluent
        }

        public void AddTargets(IEnumerable<LogTarget> targets)
        {
            foreach (var target in targets)
            {
                AddTarget(target);
            }
        }

        /// <summary>
        /// No effect if the target is absent.
        /// </summary>
        public void RemoveTarget(LogTargets target)
        {
            LogTargets.RemoveAll(a => a.Target == target);
        }

        /// <summary>
        /// Silently ignored when the target is not active.
        /// </summary>
        public void SetLoggingLevelToTarget(LogTargets target, EventLevel level)
        {
            LogTarget logTarget = LogTargets.SingleOrDefault(a => a.Target == target);
            if (logTarget != null)
            {
                logTarget.Level = level;
            }
        }

        /// <summary>
        /// Changes only targets already added; later additions keep their own levels.
        /// </summary>
        public void SetLoggingLevelToAllActiveTargets(EventLevel level)
        {
            foreach (var target in LogTargets)
            {
                target.Level = level;
            }
        }

        bool ContainsInTargets(LogTargets target)
        {
            // Guards against integers cast to the enum that name no member.
            return Enum.IsDefined(typeof(LogTargets), target);
        }

        bool ContainsInLevel(EventLevel level)
        {
            return Enum.IsDefined(typeof(EventLevel), level);
        }

        /// <summary>
        /// Create IonLoggerConfig with preset policy for development
        /// </summary>
        /// <param name="appName">Name of you application</param>
        /// <param name="logLevel">Minimum log level</param>
        /// <param name="loggingStage">Application Deployment stage</param>
        /// <returns>IonLoggerConfig with preset policy</returns>
        public static IonLoggerConfig CreateDefaultDevelopmentConfig(string appName,
                                                               EventLevel logLevel = EventLevel.Verbose,
                                                               DeploymentEnvironment loggingStage = DeploymentEnvironment.Development
                                                               )
        {
            var config = new IonLoggerConfig()
            {
                DeploymentTier = loggingStage,
                ApplicationName = appName,
                MinimumLevel = logLevel,
            };

            // All three targets log at Verbose whatever logLevel is passed; logLevel sets only
            // MinimumLevel.
            config.AddTargets(new LogTarget[] {
                            new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.Console , EventLevel.Verbose),
                            new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.TxtFile , EventLevel.Verbose),
                            new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.JsonFile , EventLevel.Verbose),
                        });

            return config;
        }

        /// <summary>
        /// Create IonLoggerConfig with preset policy for production
        /// </summary>
        /// <param name="appName">Name of you application</param>
        /// <param name="logLevel">Minimum log level</param>
        /// <param name="loggingStage">Application Deployment stage</param>
        /// <returns>IonLoggerConfig with preset policy</returns>
        public static IonLoggerConfig CreateDefaultProductionConfig(string appName,
                                                                    EventLevel logLevel = EventLevel.Information,
                                                                    DeploymentEnvironment loggingStage = DeploymentEnvironment.Production)
        {
            var config = new IonLoggerConfig()
            {
                DeploymentTier = loggingStage,
                ApplicationName = appName,
                MinimumLevel = logLevel,
            };

            // Targets are fixed at Information, independent of logLevel.
            config.AddTargets(new LogTarget[] {
                            new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.TxtFile, EventLevel.Information),
                            new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.CompactJsonFile , EventLevel.Information),
                        });

            return config;
        }

        /// <summary>
        /// Create IonLoggerConfig without any targets
        /// </summary>
        /// <param name="appName">Name of you application</param>
        /// <param name="logLevel">Minimum log level</param>
        /// <param name="loggingStage">Application Deployment stage</param>
        /// <returns>Empty IonLoggerConfig</returns>
        public static IonLoggerConfig CreateEmptyConfig(string appName,
                                                  EventLevel logLevel = EventLevel.Information,
                                                  DeploymentEnvironment loggingStage = DeploymentEnvironment.Staging)
        {
            var config = new IonLoggerConfig()
            {
                DeploymentTier = loggingStage,
                ApplicationName = appName,
                MinimumLevel = logLevel,
            };

            return config;
        }

        /// <summary>
        /// Create console target
        /// </summary>
        /// <param name="level">target separated event level</param>
        /// <param name="outputTemplate">target separated format template, If not define use IonLogger defaults</param>
        /// <returns>LogTarget</returns>
        public static LogTarget CreateConsoleTarget(EventLevel level = EventLevel.Verbose, string outputTemplate = null)
        {
            // A null outputTemplate leaves the choice of format to the target.
            return new LogTargetWithTemplate(Ion.Tools.IonLogger.Config.LogTargets.Console, level, outputTemplate);
        }

        /// <summary>
        /// Create text file target
        /// </summary>
        /// <param name="level">target separated event level</param>
        /// <param name="outputTemplate">target separated format template, If not define use IonLogger defaults</param>
        /// <returns>LogTarget</returns>
        public static LogTarget CreateTxtFileTarget(EventLevel level = EventLevel.Information, string outputTemplate = null)
        {
            return new LogTargetWithTemplate(Ion.Tools.IonLogger.Config.LogTargets.TxtFile, level, outputTemplate);
        }

        /// <summary>
        /// Create debug window target
        /// </summary>
        /// <param name="level">separated event level</param>
        /// <returns>LogTarget</returns>
        public static LogTarget CreateDebugWindowTarget(EventLevel level = EventLevel.Verbose)
        {
            return new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.DebugWindow, level);
        }
        /// <summary>
        /// Create Compact file target
        /// </summary>
        /// <param name="level">separated event level</param>
        /// <returns>LogTarget</returns>
        public static LogTarget CreateCompactJsonFileTarget(EventLevel level = EventLevel.Information)
        {
            return new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.CompactJsonFile, level);
        }

        /// <summary>
        /// Create json file target
        /// </summary>
        /// <param name="level">separated event level</param>
        /// <returns>LogTarget</returns>
        public static LogTarget CreateJsonFileFileTarget(EventLevel level = EventLevel.Information)
        {
            return new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.JsonFile, level);
        }

        /// <summary>
        /// Create event bus target
        /// </summary>
        /// <param name="level">separated event level</param>
        /// <returns>LogTarget</returns>
        public static LogTarget CreateEventBusTarget(EventLevel level = EventLevel.Information)
        {
            return new LogTarget(Ion.Tools.IonLogger.Config.LogTargets.EventBus, level);
        }

        /// <summary>
        /// Create Elastic search target
        /// </summary>
        /// <param name="httpUrl">httpUrl of elatiche search instance</param>
        /// <param name="level">target separated event level</param>
        /// <param name="indexName">target separated, index name to be used against ES</param>
        /// <returns>ElasticSearchLogTarget</returns>
        public static ElasticSearchLogTarget CreateElasticSearchTarget(string httpUrl, EventLevel level = EventLevel.Information, string indexName = null)
        {
            return new ElasticSearchLogTarget(httpUrl, level, indexName);
        }

        /// <summary>
        /// Create Elastic search target
        /// </summary>
        /// <param name="httpUrl">httpUrl of elatiche search instance</param>
        /// <param name="auth">Elastic search api based authentication</param>
        /// <param name="level">target separated event level</param>
        /// <param name="indexName">target separated, index name to be used against ES</param>
        /// <returns>ElasticSearchLogTarget</returns>
        public static ElasticSearchLogTarget CreateElasticSearchTarget(string httpUrl, ElasticSearchApiAuth auth, EventLevel level = EventLevel.Information, string indexName = null)
        {
            return new ElasticSearchLogTarget(httpUrl, auth, level, indexName);
        }

        /// <summary>
        /// Create Elastic search target
        /// </summary>
        /// <param name="httpUrl">httpUrl of elatiche search instance</param>
        /// <param name="auth">Elastic simple username and password authentication</param>
        /// <param name="level">target separated event level</param>
        /// <param name="indexName">target separated, index name to be used against ES</param>
        /// <returns>ElasticSearchLogTarget</returns>
        public static ElasticSearchLogTarget CreateElasticSearchTarget(string httpUrl, ElasticSearchSimpleAuth auth, EventLevel level = EventLevel.Information, string indexName = null)
        {
            return new ElasticSearchLogTarget(httpUrl, auth, level, indexName);
        }

        /// <summary>
        /// Create Elastic search target from Configuration file setting
        /// </summary>
        /// <param name="iConfig">configuration with LogLevel/IonLogger/ElasticSearch/*</param>
        /// <returns>ElasticSearchLogTarget</returns>
        public static ElasticSearchLogTarget CreateElasticSearchTarget(IConfiguration iConfig)
        {
            return new ElasticSearchLogTarget(iConfig);
        }

        /// <summary>
        /// Create Seq target
        /// </summary>
        /// <param name="httpUrl">httpUrl of seq instance</param>
        /// <param name="apiKey">seq instance apiKey</param>
        /// <param name="level">target separated event level</param>
        /// <returns>SeqLogTarget</returns>
        public static SeqLogTarget CreateSeqTarget(string httpUrl, string apiKey, EventLevel level = EventLevel.Information)
        {
            return new SeqLogTarget(httpUrl, apiKey, level);
        }

        /// <summary>
        /// Create Seq target
        /// </summary>
        /// <param name="httpUrl">httpUrl of seq instance</param>
        /// <param name="level">target separated event level</param>
        /// <returns>SeqLogTarget</returns>
        public static SeqLogTarget CreateSeqTarget(string httpUrl, EventLevel level = EventLevel.Information)
        {
            return new SeqLogTarget(httpUrl, level);
        }

        /// <summary>
        /// Create Self target
        /// For Ion Logger Self> To trace internal errors
        /// </summary>
        /// <param name="level">target separated event level</param>
        /// <returns></returns>
        public static SelfLogTarget CreateSelfTarget(EventLevel level = EventLevel.Error)
        {
            return new SelfLogTarget(level);
        }

        /// <summary>
        /// Get EventLevel from Configuration file setting
        /// </summary>
        public static EventLevel GetEventLevel(IConfiguration iConfig)
        {
            // NOTE: Logging
            var iConfigLogging = iConfig
                        .GetChildren()
                        .FirstOrDefault(a => a.Key.ToUpper() == "Logging".ToUpper());
            // Keys are matched case-insensitively at each step: Logging, then LogLevel, then
            // IonLogger. A missing step gives Information.
            if (iConfigLogging is null)
            {
                return EventLevel.Information;
            }

            // NOTE: LogLevel
            var iConfigLogLevel = iConfigLogging
                        .GetChildren()
                        .FirstOrDefault(a => a.Key.ToUpper() == "LogLevel".ToUpper());
            if (iConfigLogLevel is null)
            {
                return EventLevel.Information;
            }

            // NOTE: IonLogger
            var iConfigIonLogger = iConfigLogLevel
                        .GetChildren()
                        .FirstOrDefault(a => a.Key.ToUpper() == "IonLogger".ToUpper());
            if (iConfigIonLogger is null)
            {
                return EventLevel.Information;
            }
            // The value may be null when IonLogger is a section and not a scalar.
            return Helpers.ParseEventLevelFromString(iConfigIonLogger.Value);
        }
    }
}
