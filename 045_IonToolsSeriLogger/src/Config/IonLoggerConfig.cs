using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
// ReSharper disable UnusedMember.Global

#pragma warning disable 1591

namespace Ion.Tools.SeriLogger.Config
{
    /// <summary>
    /// Writes the enum as its member name and reads it back by name, so saved files hold "ESv7"
    /// rather than a number.
    /// </summary>
    public class ElasticSearchLogTargetVersionJsonConverter : JsonConverter<ElasticSearchLogTarget.Version>
    {
        public override void WriteJson(JsonWriter writer, ElasticSearchLogTarget.Version value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }

        public override ElasticSearchLogTarget.Version ReadJson(JsonReader reader, Type objectType, ElasticSearchLogTarget.Version existingValue,
            bool hasExistingValue, JsonSerializer serializer)
        {
            // A null or non-string token gives a null string, TryParse then fails and the
            // exception below is thrown.
            var resValue = (string)reader.Value;
            // Enum.TryParse also accepts numeric strings, so "1" parses even if no member of that
            // value exists.
            var isValidConv = Enum.TryParse(resValue, out ElasticSearchLogTarget.Version res);

            if (isValidConv)
            {
                return res;
            }

            throw new Exception($"{nameof(ElasticSearchLogTarget)}.{nameof(ElasticSearchLogTarget.Version)} not recognized: " + resValue);
        }
    }
    /// <summary>
    /// Same name-based round trip as the Version converter, for the index naming period.
    /// </summary>
    public class ElasticSearchLogTargetIndexPatternNamingJsonConverter : JsonConverter<ElasticSearchLogTarget.IndexPatternNaming>
    {
        public override void WriteJson(JsonWriter writer, ElasticSearchLogTarget.IndexPatternNaming value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }

        public override ElasticSearchLogTarget.IndexPatternNaming ReadJson(JsonReader reader, Type objectType,
            ElasticSearchLogTarget.IndexPatternNaming existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var resValue = (string)reader.Value;
            var isValidConv = Enum.TryParse(resValue, out ElasticSearchLogTarget.IndexPatternNaming res);

            if (isValidConv)
            {
                return res;
            }

            throw new Exception($"{nameof(ElasticSearchLogTarget)}.{nameof(ElasticSearchLogTarget.IndexPatternNaming)} not recognized: " + resValue);
        }
    }
    
    
    /// <summary>
    /// Root settings object that is saved to and loaded from JSON with $type names, so derived
    /// target types survive the round trip.
    /// </summary>
    public class IonLoggerConfig
    {
        private string appName;

        /// <summary>
        /// The reported app name into the logger targets
        /// </summary>
        public string ApplicationName
        {
            get
            {
                // An unset name falls back to the running process name each time it is read, so
                // the default is never stored in the field.
                return string.IsNullOrEmpty(appName)
                    ? System.Diagnostics.Process.GetCurrentProcess().ProcessName
                    : appName;
            }
            set
            {
                // Null, empty and whitespace-only values are ignored and keep the previous name
                // instead of clearing it.
                if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value)) return;
                appName = value;
            }
        }
        
        /// <summary>
        /// Is helpful if you want select a minimum log level to global filters of the speific writers
        /// </summary>
        public EventLevel MinimumLevel { get; set; }
        
        /// <summary>
        /// The default is "Production"
        /// </summary>
        public AppLoggingStage AppLoggingStage { get; set; } = AppLoggingStage.Production;
        
        /// <summary>
        /// Private field, but marked for serialization so targets are written and read without a
        /// public setter; the Add methods keep the one-per-kind rule.
        /// </summary>
        [JsonProperty]
        private List<LogTarget> LogTargets = new List<LogTarget>();
        
        public LoggerSettingOverrides Overrides { get; } = new LoggerSettingOverrides();
        public EnrichmentEnablers Enrichment { get; } = new EnrichmentEnablers();

        /// <summary>
        /// Copies the list to the outer application declared
        /// </summary>
        /// <returns></returns>
        public List<LogTarget> GetActiveTargets()
        {
            // Returns a new list, so adding to or removing from the result does not change the
            // config, but the LogTarget objects are shared.
            var result = new List<LogTarget>();
            result.AddRange(LogTargets);
            return result;
        }

        /// <summary>
        /// Returns Boolean information about current target presents on config
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool IsActiveTarget(LogTargets target)
        {
            if (LogTargets.Any(a => a.Target == target))
                return true;
            return false;
        }

        /// <summary>
        /// Returns original intance of instance
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public LogTarget GetActiveTarget(LogTargets target)
        {
            // At most one target per kind is expected; SingleOrDefault throws if a loaded file
            // holds two of the same kind.
            return LogTargets.SingleOrDefault(a => a.Target == target);
        }

        /// <summary>
        /// Adds the Log Target into Multicasting
        /// </summary>
        /// <param name="target"></param>
        /// <returns>Return the target added inside or null</returns>
        public LogTarget AddTarget(LogTarget target)
        {
            // Rejects a target kind or level outside the defined enum members, returning null
            // instead of throwing.
            if (!ContainsInTargets(target.Target)) return null;
            if (!ContainsInLevel(target.Level)) return null;
            // Duplicate kinds are refused, so the first target added for a kind wins and a later
            // one is silently dropped.
            if (LogTargets.Any(a => a.Target == target.Target)) return null;
            LogTargets.Add(target);
            return target;
        }

        /// <summary>
        /// Add any range of Target logging
        /// </summary>
        /// <param name="targets"></param>
        public void AddTargets(IEnumerable<LogTarget> targets)
        {
            // Each target is checked on its own, so rejected entries are skipped without stopping
            // the rest.
            foreach (var target in targets)
            {
                AddTarget(target);
            }
        }

        /// <summary>
        /// Removes the defined target from multicasting
        /// </summary>
        /// <param name="target"></param>
        public void RemoveTarget(LogTargets target)
        {
            // Removes every target of that kind; does nothing when none exists.
            LogTargets.RemoveAll(a => a.Target == target);
        }

        /// <summary>
        /// Allows you set to level Override from the main object instance
        /// </summary>
        /// <param name="target"></param>
        /// <param name="level"></param>
        public void SetLoggingLevelToTarget(LogTargets target, EventLevel level)
        {
            // Changes the stored instance in place; an absent kind is ignored.
            var obj = LogTargets.SingleOrDefault(a => a.Target == target);
            if (obj != null) obj.Level = level;
        }
        
        /// <summary>
        /// Allows changes on level to all targets as combo changes from the main object instance
        /// </summary>
        /// <param name="level"></param>
        public void SetLoggingLevelToAllActiveTargets(EventLevel level)
        {
            foreach (var detail in LogTargets)
            {
                detail.Level = level;
            }
        }

        private bool ContainsInTargets(LogTargets target)
        {
            return Enum.IsDefined(typeof(LogTargets), target);
        }

        private bool ContainsInLevel(EventLevel level)
        {
            return Enum.IsDefined(typeof(EventLevel), level);
        }

        /// <summary>
        /// Quickly load elog.json file, use <code>new FileInfo(@"elog.json");</code> inside the method call.
        /// </summary>
        /// <param name="jsonFile"></param>
        /// <returns></returns>
        public static IonLoggerConfig LoadFromJson(FileInfo jsonFile)
        {
            // A missing file gives null rather than an exception, so callers must check for null.
            if (!jsonFile.Exists) return null;

            // These converters must match the ones used in SaveConfigToFile, or names written
            // there will not read back.
            var serSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Objects,
                Formatting = Formatting.Indented,
                Converters =
                {
                    new EventLevelJsonConverter(),
                    new LogTargetsJsonConverter(),
                    new AppLoggingStageJsonConverter(),
                    new ElasticSearchLogTargetIndexPatternNamingJsonConverter(),
                    new ElasticSearchLogTargetVersionJsonConverter()
                }
            };

            var json = File.ReadAllText(jsonFile.FullName);
            // The $type names are checked before deserializing, because type name handling would
            // otherwise create whatever type the file names.
            EnsureConfigTypeNames(JToken.Parse(json));

            // Deserialization uses the internal parameterless constructors of the target types.
            return JsonConvert.DeserializeObject<IonLoggerConfig>(json, serSettings);
        }

        /// <summary>
        /// Walks every $type property and only accepts non-generic types from this assembly, with
        /// the assembly given.
        /// </summary>
        private static void EnsureConfigTypeNames(JToken token)
        {
            if (!(token is JContainer container)) return;

            var assembly = typeof(IonLoggerConfig).Assembly;
            foreach (var property in container.DescendantsAndSelf().OfType<JProperty>().Where(p => p.Name == "$type"))
            {
                // A non-string $type becomes an empty name, which fails the lookup below and
                // throws.
                var parts = (property.Value.Type == JTokenType.String ? (string)property.Value : string.Empty).Split(',');
                var typeName = parts[0].Trim();
                var assemblyName = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                // A "[" in the name marks a generic or array type, which is refused even from this
                // assembly.
                if (typeName.Contains("[") || assemblyName != assembly.GetName().Name || assembly.GetType(typeName, false) == null)
                    throw new JsonSerializationException("Type not allowed in logger configuration: " + property.Value);
            }
        }

        /// <summary>
        /// Save the current IonLoggerConfig instance into the location defined.
        /// </summary>
        /// <param name="jsonFile"></param>
        public bool SaveConfigToFile(FileInfo jsonFile)
        {
            try
            {
                // Nulls are left out, so unset addresses or auth objects are absent from the file
                // and stay null on load.
                var ser = new JsonSerializer
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    TypeNameHandling = TypeNameHandling.Objects,
                    Formatting = Formatting.Indented,
                };
                ser.Converters.Add(new EventLevelJsonConverter());
                ser.Converters.Add(new LogTargetsJsonConverter());
                ser.Converters.Add(new AppLoggingStageJsonConverter());
                ser.Converters.Add(new ElasticSearchLogTargetIndexPatternNamingJsonConverter());
                ser.Converters.Add(new ElasticSearchLogTargetVersionJsonConverter());
                
                // Overwrites any existing file; the writers are disposed before returning so the
                // file is fully flushed.
                using (var sw = new StreamWriter(jsonFile.FullName))
                using (var writer = new JsonTextWriter(sw))
                {
                    ser.Serialize(writer, this);
                }

                return true;
            }
            catch (Exception e)
            {
                // Prints the error, then rethrows, so the method returns true or throws and never
                // returns false.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Development preset with console, text and JSON file targets at Verbose whatever level is
        /// passed; logLevel only sets MinimumLevel.
        /// </summary>
        public static IonLoggerConfig CreateDefaultDevelopmentConfig(string appName, EventLevel logLevel = EventLevel.Verbose, AppLoggingStage loggingStage = AppLoggingStage.Beta)
        {
            var settings = new IonLoggerConfig
            {
                AppLoggingStage = loggingStage,
                ApplicationName = appName,
                MinimumLevel = logLevel,
            };

            // Each preset target has its own fixed level, separate from MinimumLevel.
            settings.AddTargets(new[]
            {
                new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.Console, EventLevel.Verbose),
                new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.TxtFile, EventLevel.Verbose),
                new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.JsonFile, EventLevel.Verbose)
            });

            return settings;
        }
        
        /// <summary>
        /// Production configuration loads Json Compact and Plain Text Format with Level == Info
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="logLevel"></param>
        /// <param name="loggingStage"></param>
        /// <returns></returns>
        public static IonLoggerConfig CreateDefaultProductionConfig(string appName, EventLevel logLevel = EventLevel.Information, AppLoggingStage loggingStage = AppLoggingStage.Production)
        {
            // Production preset with text and compact JSON files at Information, whatever logLevel
            // is passed.
            var settings = new IonLoggerConfig
            {
                AppLoggingStage = loggingStage,
                ApplicationName = appName,
                MinimumLevel = logLevel,
            };

            settings.AddTargets(new[]
            {
                new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.TxtFile, EventLevel.Information),
                new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.CompactJsonFile, EventLevel.Information)
            });

            return settings;
        }
        
        /// <summary>
        /// Production configuration loads a HTTP address for Json Payload as Elasticsearch _bullk posting
        /// </summary>
        /// <param name="httpUrl">Base url to elasticsearch host/port -> http://localhost:9200</param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static ElasticSearchLogTarget CreateElasticSearchTarget(string httpUrl, EventLevel level = EventLevel.Information)
        {
            return new ElasticSearchLogTarget(httpUrl, level);
        }
        
        /// <summary>
        /// Production configuration loads a HTTP address for Json Payload as Elasticsearch _bullk posting
        /// </summary>
        /// <param name="httpUrl">Base url to elasticsearch host/port -> http://localhost:9200</param>
        /// <param name="auth"></param>
        /// <returns></returns>
        public static ElasticSearchLogTarget CreateElasticSearchTarget(string httpUrl, ElasticSearchApiAuth auth, EventLevel level = EventLevel.Information)
        {
            return new ElasticSearchLogTarget(httpUrl, auth, level);
        }
        
        /// <summary>
        /// Production configuration loads a HTTP address for Json Payload as Elasticsearch _bullk posting
        /// </summary>
        /// <param name="httpUrl">Base url to elasticsearch host/port -> http://localhost:9200</param>
        /// <param name="auth"></param>
        /// <returns></returns>
        public static ElasticSearchLogTarget CreateElasticSearchTarget(string httpUrl, ElasticSearchSimpleAuth auth, EventLevel level = EventLevel.Information)
        {
            return new ElasticSearchLogTarget(httpUrl, auth, level);
        }

        /// <summary>
        /// Production configuration loads a HTTP address for Json Payload as SEQ discovery
        /// </summary>
        /// <param name="httpUrl"></param>
        /// <param name="apiKey"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static SeqLogTarget CreateSeqTarget(string httpUrl, string apiKey, EventLevel level = EventLevel.Information)
        {
            return new SeqLogTarget(httpUrl, apiKey, level);
        }

        /// <summary>
        /// Self Log Target with the defined level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static SelfLogTarget CreateSelfTarget(EventLevel level = EventLevel.Error)
        {
            return new SelfLogTarget(level);
        }

        /// <summary>
        /// Console Target reports on the application output Console Level the log information with the defined application template
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static LogTarget CreateConsoleTarget(EventLevel level = EventLevel.Verbose)
        {
            return new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.Console, level);
        }

        /// <summary>
        /// Debug Target reports at the application output Debug Level the log information with the defined application template
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static LogTarget CreateDebugWindowTarget(EventLevel level = EventLevel.Verbose)
        {
            return new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.DebugWindow, level);
        }
        
        /// <summary>
        /// Files Plain Text with the defined application template
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static LogTarget CreateTxtFileTarget(EventLevel level = EventLevel.Information)
        {
            return new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.TxtFile, level);
        }

        /// <summary>
        /// Files Json Format Compact with the defined configuration input
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static LogTarget CreateCompactJsonFileTarget(EventLevel level = EventLevel.Information)
        {
            return new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.CompactJsonFile, level);
        }
        
        /// <summary>
        /// Files Json Format readable with identation and with the defined configuration input
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static LogTarget CreateJsonFileFileTarget(EventLevel level = EventLevel.Information)
        {
            return new LogTarget(Ion.Tools.SeriLogger.Config.LogTargets.JsonFile, level);
        }

    }
    
    /// <summary>
    /// Base target holding only the kind and its own minimum level; derived types add sink
    /// settings.
    /// </summary>
    public class LogTarget
    {
        public LogTargets Target { get; set; }
        public EventLevel Level { get; set; }

        public LogTarget(LogTargets target, EventLevel level)
        {
            this.Target = target;
            this.Level = level;
        }

        /// <summary>
        /// Internal so only the serializer and derived types can make a target without a kind and
        /// level.
        /// </summary>
        internal LogTarget()
        {
            // Serialization constructor only
        }
    }
    
    public class ElasticSearchLogTarget : LogTarget
    {
        public string HttpAddress { get; set; }
        /// <summary>
        /// Defaults apply only when the file leaves these properties out, because the serializer
        /// sets them after construction.
        /// </summary>
        public Version ElasticStackVersion { get; set; } = Version.ESv7;
        public IndexPatternNaming PatternNaming { get; set; } = IndexPatternNaming.Month;
        public ElasticSearchApiAuth ApiAuth { get; set; }
        /// <summary>
        /// Either API key or user and password auth may be set; the constructors set only one, but
        /// the setters allow both.
        /// </summary>
        public ElasticSearchSimpleAuth SimpleAuth { get; set; }
        
        /// <summary>
        /// The custom name to create the index
        /// </summary>
        public string IndexNameOverride { get; set; }
        
        /// <summary>
        /// Enables collect self log failures
        /// </summary>
        public bool EnableSelfEventFailureLogs { get; set; }
        
        /// <summary>
        /// Enables or disables the callback for custom certificate validation
        /// </summary>
        public bool ServerCertificateValidation { get; set; } = true;

        public enum Version
        {
            ESv6,
            ESv7
        }
        
        public enum IndexPatternNaming
        {
            Day,
            Month,
            Year
        }

        public ElasticSearchLogTarget(string httpUrl, EventLevel level) : base(LogTargets.ElasticSearch, level)
        {
            this.HttpAddress = httpUrl;
        }

        /// <summary>
        /// Sets the kind to ElasticSearch so AddTarget dedupes it with other search targets.
        /// </summary>
        public ElasticSearchLogTarget(string httpUrl, ElasticSearchApiAuth apiAuth, EventLevel level) : base(LogTargets.ElasticSearch, level)
        {
            this.HttpAddress = httpUrl;
            this.ApiAuth = apiAuth;
        }

        public ElasticSearchLogTarget(string httpUrl, ElasticSearchSimpleAuth simpleAuth, EventLevel level) : base(LogTargets.ElasticSearch, level)
        {
            this.HttpAddress = httpUrl;
            this.SimpleAuth = simpleAuth;
        }

        internal ElasticSearchLogTarget()
        {
            // Serialization constructor only
        }

        /// <summary>
        /// Sets property ServerCertificateValidation to false
        /// </summary>
        public void DisableServerCertificateValidation()
        {
            this.ServerCertificateValidation = false;
        }
        
        /// <summary>
        /// Sets property ServerCertificateValidation to true
        /// </summary>
        public void EnableServerCertificateValidation()
        {
            this.ServerCertificateValidation = true;
        }
    }
    
    public class ElasticSearchSimpleAuth
    {
        public string UserName { get; set; }
        public string Password { get; set; }

        public ElasticSearchSimpleAuth()
        {
            
        }
        
        public ElasticSearchSimpleAuth(string user, string pass)
        {
            this.UserName = user;
            this.Password = pass;
        }
    }
    
    public class ElasticSearchApiAuth
    {
        public string Id { get; set; }
        public string ApiKey { get; set; }

        public ElasticSearchApiAuth()
        {
            
        }
        
        public ElasticSearchApiAuth(string id, string apiKey)
        {
            this.Id = id;
            this.ApiKey = apiKey;
        }
    }

    public class SeqLogTarget : LogTarget
    {
        public string HttpAddress { get; set; }
        public string ApiKey { get; set; }

        /// <summary>
        /// Seq target without an API key; ApiKey stays null and is left out when saved.
        /// </summary>
        public SeqLogTarget(string httpUrl, EventLevel level) : base(LogTargets.Seq, level)
        {
            this.HttpAddress = httpUrl;
        }

        public SeqLogTarget(string httpUrl, string apiKey, EventLevel level) : base(LogTargets.Seq, level)
        {
            this.HttpAddress = httpUrl;
            this.ApiKey = apiKey;
        }

        internal SeqLogTarget()
        {
            // Serialization constructor only
        }
    }
    
    public class SelfLogTarget : LogTarget
    {
        /// <summary>
        /// Where the self log writes; defaults to Console.
        /// </summary>
        public enum SelLogSink
        {
            File,
            Console
        }
        
        public SelLogSink Sink { get; set; } = SelLogSink.Console;
        
        /// <summary>
        /// Fixed to the SelfLog kind, so only one such target can be added.
        /// </summary>
        public SelfLogTarget(EventLevel level) : base(LogTargets.SelfLog, level)
        {
        }
        
        internal SelfLogTarget()
        {
            // Serialization constructor only
        }
    }

    /// <summary>
    /// Path overrides for file targets; both are null unless set and are left out of the saved
    /// file.
    /// </summary>
    public class LoggerSettingOverrides
    {
        /// <summary>
        /// The file path that overrides the path of the application writes the log using the TXT template.
        ///
        /// This option will not work if the <see cref="AppDataFolderNameOverride"/> is used
        /// </summary>
        public string FullLogPathOverride { get; set; }
        
        /// <summary>
        /// The folder to be used as an override for the LOG file capture, default is the process name (normally the assembly name.exe)
        /// </summary>
        public string AppDataFolderNameOverride { get; set; }
    }

    /// <summary>
    /// All enrichers are on unless turned off; the properties are get-only on the config, so
    /// callers change flags, not the object.
    /// </summary>
    public class EnrichmentEnablers
    {
        public bool EnableEnvMachineName { get; set; } = true;
        public bool EnableEnvUserName { get; set; } = true;
        public bool EnableEnvProcess { get; set; } = true;
        public bool EnableEnvThread { get; set; } = true;
    }
}
