/*
 * Tests the IonLogger. The areas covered are configs built in code or read from a Microsoft
 * configuration section, text-file and event-bus output, refusal of bad settings, and the
 * ExceptionHandler helpers that log and throw. TempConfig gives each file-writing test a new temp
 * log folder and records it, and xUnit's call to Dispose after the test deletes those folders.
 * Before any output is read, each test waits on the logger's wait handle for up to five seconds
 * and then disposes the logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExceptionHandler;
using Ion.Tools.IonLogger;
using Ion.Tools.IonLogger.Config;
using Ion.Tools.IonLogger.Models;
using Microsoft.Extensions.Configuration;
using Xunit;
using Logger = Ion.Tools.IonLogger.Logger;

namespace Manager.Tests.IonTools
{
    public class IonLoggerTests : IDisposable
    {
        /// <summary>
        /// Folders handed out by TempConfig during this test, removed in Dispose.
        /// </summary>
        private readonly List<string> folders = new List<string>();

        /// <summary>
        /// Builds a Staging config with an Information minimum and a single Information-level
        /// text-file target whose log path is forced to a new unique temp folder; the folder is
        /// returned through the out parameter.
        /// </summary>
        private IonLoggerConfig TempConfig(out string folder)
        {
            folder = Path.Combine(Path.GetTempPath(), "iontools-log-" + Guid.NewGuid().ToString("N"));
            folders.Add(folder);
            var config = IonLoggerConfig.CreateEmptyConfig("Manager.Tests", EventLevel.Information, DeploymentEnvironment.Staging);
            config.Overrides.SetFullLogPathOverride(folder);
            config.AddTarget(IonLoggerConfig.CreateTxtFileTarget(EventLevel.Information));
            return config;
        }

        [Fact]
        public void ConfiguredLoggerWritesLineToTextFile()
        {
            var logger = Logger.Create(TempConfig(out var folder));
            logger.Information("Project {Name} saved", "Hall A");
            // Debug is below the Information minimum, so this line must never reach the file.
            logger.Debug("below the minimum level");
            logger.GetWaitHandle().WaitOne(5000);
            logger.Dispose();

            // Single fails unless exactly one text file matching the Staging name pattern was
            // produced.
            var file = Directory.GetFiles(folder, "Ion.Logger-Staging-*.txt").Single();
            var text = File.ReadAllText(file);
            Assert.Contains("[INF] Project Hall A saved", text);
            Assert.DoesNotContain("below the minimum level", text);
        }

        [Fact]
        public void EventBusTargetPublishesRenderedMessages()
        {
            var config = TempConfig(out _);
            // The event bus target is at Warning, so of the two calls below only the warning may
            // be published.
            config.AddTarget(IonLoggerConfig.CreateEventBusTarget(EventLevel.Warning));
            var logger = (Logger)Logger.Create(config);
            var messages = new List<IonMessage>();
            // The handler may be called from another thread than the test's, so additions to the
            // list are locked.
            logger.SubscribeToEventBus(m => { lock (messages) messages.Add(m); });

            logger.Information("not published");
            logger.Warning("Instrument {Serial} not answering", 42);
            logger.GetWaitHandle().WaitOne(5000);
            logger.Dispose();

            var message = Assert.Single(messages);
            Assert.Equal(EventLevel.Warning, message.GetEventLevel());
            // MessageTemplate carries the rendered text with 42 filled in, not the {Serial}
            // placeholder.
            Assert.Contains("Instrument 42 not answering", message.MessageTemplate);
        }

        [Fact]
        public void ConfigurationSectionGivesLevelsAndTargets()
        {
            // Seq gets a URL and level but no API key, and no Console entry is given, which the
            // asserts below check as a null ApiKey and an inactive console target.
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["MinimumLogLevel"] = "Debug",
                ["DeploymentTier"] = "Production",
                ["Name"] = "Manager",
                ["Targets:TxtFile:LogLevel"] = "Warning",
                ["Targets:Seq:Url"] = "http://127.0.0.1:5341",
                ["Targets:Seq:LogLevel"] = "Error",
            }).Build();

            var config = IonLoggerConfig.FromConfiguration(configuration);

            Assert.Equal(EventLevel.Debug, config.MinimumLevel);
            Assert.Equal(DeploymentEnvironment.Production, config.DeploymentTier);
            Assert.Equal("Manager", config.ApplicationName);
            Assert.Equal(EventLevel.Warning, config.GetActiveTarget(LogTargets.TxtFile).Level);
            var seq = Assert.IsType<SeqLogTarget>(config.GetActiveTarget(LogTargets.Seq));
            Assert.Null(seq.ApiKey);
            Assert.False(config.IsActiveTarget(LogTargets.Console));
        }

        [Theory]
        [InlineData("Loud", "Production")]
        [InlineData("Debug", "Moon")]
        public void ConfigurationWithUnknownNamesIsRefused(string level, string tier)
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["MinimumLogLevel"] = level,
                ["DeploymentTier"] = tier,
                ["Targets:TxtFile:LogLevel"] = "Warning",
            }).Build();

            Assert.Throws<IonLoggerConfigException>(() => IonLoggerConfig.FromConfiguration(configuration));
        }

        [Fact]
        public void AddTargetRefusesSecondTargetOfSameKindAndUndefinedLevel()
        {
            var config = IonLoggerConfig.CreateDefaultProductionConfig("Manager");

            // AddTarget returns null when it refuses: first a second text-file target, as the
            // default production config already has one at Information, then a console target at
            // level 17, which EventLevel does not define.
            Assert.Null(config.AddTarget(IonLoggerConfig.CreateTxtFileTarget(EventLevel.Verbose)));
            Assert.Null(config.AddTarget(new LogTarget(LogTargets.Console, (EventLevel)17)));
            Assert.Equal(EventLevel.Information, config.GetActiveTarget(LogTargets.TxtFile).Level);
            // The active targets stay those of the default production config, text file and
            // compact JSON, in that order.
            Assert.Equal(new[] { LogTargets.TxtFile, LogTargets.CompactJsonFile }, config.GetActiveTargets().Select(t => t.Target).ToArray());
        }

        [Fact]
        public void ThrowExceptionLogsAndThrowsTheReport()
        {
            var logger = Logger.Create(TempConfig(out var folder));
            // The default logger is built first, so that no other thread's first use replaces the one set here.
            Assert.NotNull(ExceptionHandler.Logger.IonLogger);
            ExceptionHandler.Logger.SetIonLogger(logger);

            // ThrowException logs a report and throws it with the class and notes in its message;
            // with throwIt false it only logs, and null notes are accepted.
            var thrown = Assert.Throws<Exception>(() => ExceptionHelper.ThrowException("ZipFileInfo", "Save", "disk full"));
            ExceptionHelper.ThrowException("ZipFileInfo", "Load", null, throwIt: false);
            logger.GetWaitHandle().WaitOne(5000);
            logger.Dispose();

            Assert.Contains("Class: ZipFileInfo", thrown.Message);
            Assert.Contains("Notes: disk full", thrown.Message);
            var text = File.ReadAllText(Directory.GetFiles(folder, "*.txt").Single());
            Assert.Contains("Function Save", text);
            Assert.Contains("Function Load", text);
        }

        /// <summary>
        /// The default logger's console target takes the level set before its first use (in a
        /// domain of its own, as the default logger is built once).
        /// </summary>
        [Fact]
        public void TheDefaultConsoleTargetTakesTheLevelSet()
        {
            var domain = AppDomain.CreateDomain("logger", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The callback runs inside the new domain, so the console target's level leaves it
                // only through SetData; an enum value can cross the domain boundary.
                domain.DoCallBack(() =>
                {
                    ExceptionHandler.Logger.SetConsoleTarget(true);
                    ExceptionHandler.Logger.SetLogLevel("LOG_ERROR");
                    AppDomain.CurrentDomain.SetData("level", ((Logger)ExceptionHandler.Logger.IonLogger).GetLoggerConfig().GetActiveTarget(LogTargets.Console).Level);
                });
                Assert.Equal(EventLevel.Error, domain.GetData("level"));
            }
            finally
            {
                // Unloading discards the new domain's default logger, leaving this domain's logger
                // as it was.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Deletes each recorded folder that exists, recursively; a folder a test never created is
        /// skipped.
        /// </summary>
        public void Dispose()
        {
            foreach (var folder in folders.Where(Directory.Exists))
                Directory.Delete(folder, true);
        }
    }
}
