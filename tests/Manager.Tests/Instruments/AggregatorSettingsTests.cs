/*
 * These tests check AggregatorSettings on a fresh temp folder with an empty second argument. A
 * port name stored by Serialize is read by a later instance, and a second instance can read it
 * while the first is still open. An unreadable settings file leads a new instance to the default
 * port, COM1.
 */
using System.IO;
using IxvoTro.Aggregator;
using Xunit;

namespace Manager.Tests.Instruments
{
    public class AggregatorSettingsTests
    {
        [Fact]
        public void SettingsSavedInAnOverriddenFolderAreReadBackFromIt()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            using (var settings = new AggregatorSettings(folder, string.Empty))
            {
                settings.SavedSerialPortName = "COM7";
                settings.Serialize(null);
            }

            using (var settings = new AggregatorSettings(folder, string.Empty))
            {
                Assert.Equal("COM7", settings.SavedSerialPortName);
            }
        }

        [Fact]
        public void ASecondInstanceReadsTheSettingsWhileTheFirstIsInUse()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            using (var first = new AggregatorSettings(folder, string.Empty))
            {
                first.SavedSerialPortName = "COM7";
                first.Serialize(null);
                // The second instance is created inside the first one's using block, while the
                // first has not yet been disposed.
                using (var second = new AggregatorSettings(folder, string.Empty))
                {
                    Assert.Equal("COM7", second.SavedSerialPortName);
                }
            }
        }

        [Fact]
        public void AFileThatIsNoSettingsIsOverwrittenWithTheDefaults()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // The unclosed root element is not well-formed XML; after one instance has opened the
            // folder, the next reads the default port.
            File.WriteAllText(Path.Combine(folder, @".\AggregatorSettings.xml"), "<AggregatorSettings>");
            using (new AggregatorSettings(folder, string.Empty))
            {
            }

            using (var settings = new AggregatorSettings(folder, string.Empty))
            {
                Assert.Equal("COM1", settings.SavedSerialPortName);
            }
        }
    }
}
