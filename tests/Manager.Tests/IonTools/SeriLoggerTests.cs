/*
 * Runs the SeriLogger README example end to end. A default production config, with its log path
 * redirected to a temp folder, is saved as JSON, loaded back and used to create a logger. After
 * disposal, the message must appear rendered in the text file and as a structured Version property
 * in the compact JSON file, and then both temp paths are deleted.
 */
using System;
using System.IO;
using System.Linq;
using Ion.Tools.SeriLogger;
using Ion.Tools.SeriLogger.Config;
using Xunit;

namespace Manager.Tests.IonTools
{
    public class SeriLoggerTests
    {
        /// <summary>
        /// The README's example, with its log folder in the temp folder: what it logged is in both
        /// files once the logger is disposed.
        /// </summary>
        [Fact]
        public void ReadmeExampleLeavesItsMessageInTheTextAndJsonFiles()
        {
            var folder = Path.Combine(Path.GetTempPath(), "serilog-" + Guid.NewGuid().ToString("N"));
            var json = new FileInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json"));
            var config = IonLoggerConfig.CreateDefaultProductionConfig("MyTool");
            config.Overrides.FullLogPathOverride = folder;
            config.SaveConfigToFile(json);
            IIonSeriLogger log = IonSeriLogger.CreateLogger(IonLoggerConfig.LoadFromJson(json));
            log.Information("Started {Version}", "1.0");
            ((IDisposable)log).Dispose();

            Assert.Contains("[INF] Started 1.0", File.ReadAllText(Directory.GetFiles(folder, "*.txt").Single()));
            Assert.Contains("\"Version\":\"1.0\"", File.ReadAllText(Directory.GetFiles(folder, "*-cjs-*.json").Single()));
            Directory.Delete(folder, true);
            json.Delete();
        }
    }
}
