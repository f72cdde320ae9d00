using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.Models.StorageBlocks;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.Tests.Instruments;
using Manager.Util;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class SdkInstrumentAggregatorTests
    {
        /// <summary>
        /// Returns the raw .padf text, since the CRC check runs over the text itself.
        /// </summary>
        private static string ReadPadf(string solrerel)
        {
            using (var zip = ZipFile.OpenRead(solrerel))
            using (var reader = new StreamReader(zip.Entries.Single(e => e.FullName.EndsWith(".padf")).Open()))
                return reader.ReadToEnd();
        }

        [Fact]
        public void InstrumentInfoAndProjectDownloadOverTcp()
        {
            using (var instrument = StandIn.StartTcp())
            using (var sdk = new SdkInstrumentAggregatorFactory(new EthernetPhyConnection { HostName = "127.0.0.1", Port = instrument.Port }, false))
            {
                sdk.OpenConnection();

                var state = sdk.IsInstrumentOnLineAndCompatible();
                Assert.True(state.IsSuccess, state.ToString());
                Assert.Equal(InstrumentState.OnLineAndCompatible, state.Value.InstState);
                Assert.Equal("ABAA", state.Value.ProfileCode);

                var info = sdk.GetConnectedInstrument();
                Assert.True(info.IsSuccess, info.ToString());
                Assert.Equal("12130592", info.Value.SerialNumber);
                Assert.Equal("MI 3102", info.Value.MiName);

                var blocks = sdk.GetProjectsAndBackupFilesFromInstrument();
                Assert.True(blocks.IsSuccess, blocks.ToString());
                var project = Assert.Single(blocks.Value.OfType<ProjectStorageBlock>());
                // The instrument holds exactly one project block, and it is marked as opened.
                Assert.True(project.IsOpened);

                var target = new FileInfo(Path.GetTempFileName() + ".solrerel");
                var file = sdk.DownloadProject(1, project, target);
                Assert.True(file.IsSuccess, file.ToString());

                // The program opens the file: its checksum holds and the tree is there.
                var text = ReadPadf(file.Value.FullName);
                var crc = new CRCheck();
                var doc = XDocument.Parse(text);
                // The root's Id attribute is passed as the expected value for the content that
                // CRCheck extracts from the raw text.
                Assert.True(crc.CheckContentWithCrc(doc.Root.Attribute("Id").Value, crc.getContentForElsalixCrcChecking(text)));
                // The SO elements sit flat under Data, in the order Site A, Kitchen, Kettle,
                // Drill.
                Assert.Equal(new[] { "Site A", "Kitchen", "Kettle", "Drill" }, doc.Root.Element("Data").Elements("SO").Select(e => e.Element("N").Value));
                Assert.Equal("12130592", doc.Root.Element("Is").Element("I").Element("ISer").Value);
                // The owner the instrument's file names is kept, so the program's owner check sees it.
                Assert.Equal("CA", doc.Root.Element("Header").Element("FileOwner").Value);
            }
        }
    
        [Fact]
        public void ProjectAndAutotestGoBackToTheInstrument()
        {
            using (var instrument = StandIn.StartTcp())
            using (var sdk = new SdkInstrumentAggregatorFactory(new EthernetPhyConnection { HostName = "127.0.0.1", Port = instrument.Port }, false))
            {
                sdk.OpenConnection();
                var blocks = sdk.GetProjectsAndBackupFilesFromInstrument().Value;

                // The project download result is not checked here; its value is uploaded below.
                var project = sdk.DownloadProject(1, blocks.OfType<ProjectStorageBlock>().Single(), new FileInfo(Path.GetTempFileName() + ".solrerel"));
                var autotest = sdk.DownloadAutoSequence(blocks.OfType<AutoSequenceStorageBlock>().Single(), new FileInfo(Path.GetTempFileName() + ".atmpx"));
                Assert.True(autotest.IsSuccess, autotest.ToString());
                Assert.Equal(File.ReadAllBytes(Path.Combine(StandIn.DataFolder(), "Files", "__MOS__", "AUTOTESTS", "Default.atmpx")), File.ReadAllBytes(autotest.Value.FullName));

                // The async uploads are waited on through Result.
                Assert.True(sdk.UploadProjectAsync(project.Value).Result.IsSuccess);
                Assert.True(sdk.UploadAutoSequenceAsync(autotest.Value).Result.IsSuccess);

                var written = instrument.Data.WrittenFiles;
                // WrittenFiles is keyed by path, with each extension expected once. The auto
                // sequence must come back unchanged, while the project is compared by the tree of
                // names in its .padf.
                Assert.Equal(File.ReadAllBytes(autotest.Value.FullName), written.Single(f => f.Key.EndsWith(".atmpx")).Value);
                var uploaded = Path.GetTempFileName();
                File.WriteAllBytes(uploaded, written.Single(f => f.Key.EndsWith(".solrerel")).Value);
                Assert.Equal(new[] { "Site A", "Kitchen", "Kettle", "Drill" }, XDocument.Parse(ReadPadf(uploaded)).Root.Element("Data").Elements("SO").Select(e => e.Element("N").Value));
            }
        }

        [Fact]
        public void ProjectTheInstrumentDoesNotHoldFailsToDownload()
        {
            using (var instrument = StandIn.StartTcp())
            using (var sdk = new SdkInstrumentAggregatorFactory(new EthernetPhyConnection { HostName = "127.0.0.1", Port = instrument.Port }, false))
            {
                sdk.OpenConnection();

                var file = sdk.DownloadProject(1, new ProjectStorageBlock(@".\__MOS__\PROJECTS\Missing.solrerel"), new FileInfo(Path.GetTempFileName()));

                Assert.True(file.HasError<Ion.Tools.Results.Error.FileSaveLocalFailed>());
            }
        }
    }
}
