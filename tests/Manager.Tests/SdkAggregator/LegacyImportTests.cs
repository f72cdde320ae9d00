/*
 * Tests the legacy imports of SdkLegacyAggregatorFactory: an aPAT export, a full EUL file and a
 * PatLinkPro export. The aPAT fixture is zipped again with its firmware version replaced, so one
 * set of files covers both accepted and refused versions. Results are checked through their errors
 * and through the .padf database read from the project file they write.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.Tests.Instruments;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class LegacyImportTests
    {
        public LegacyImportTests()
        {
            // The factories load the data display catalogues, which the tests take from a copy.
            _ = Manager.Tests.InterLayer.Catalogues.Folder;
        }

        private static string DataFolder(string name)
        {
            return Path.Combine(Path.GetDirectoryName(StandIn.DataFolder()), "..", "SdkAggregator", "Data", name);
        }

        private static XElement ReadDatabase(FileInfo solrerel)
        {
            // The project file is a zip, and its single entry ending in .padf holds the XML
            // database; Single fails the test if there is none or more than one.
            using (var zip = ZipFile.OpenRead(solrerel.FullName))
            using (var reader = new StreamReader(zip.Entries.Single(e => e.FullName.EndsWith(".padf")).Open()))
                return XDocument.Parse(reader.ReadToEnd()).Root;
        }

        /// <summary>
        /// The aPAT export, zipped as the app writes it, with the instrument's firmware version set.
        /// </summary>
        private static FileInfo APatFile(string swVersion)
        {
            // Each fixture file is copied into a fresh temp folder with every 1.1.80 replaced by
            // the given version, so passing 1.1.80 leaves the files as they are.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            foreach (var file in Directory.GetFiles(DataFolder("aPat")))
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(file)), File.ReadAllText(file).Replace("1.1.80", swVersion));
            var zip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".apat");
            // The folder's contents are zipped into a temp file named with the .apat extension.
            ZipFile.CreateFromDirectory(folder, zip);
            return new FileInfo(zip);
        }

        [Fact]
        public void APatExportBecomesAProjectFile()
        {
            var target = new FileInfo(Path.GetTempFileName() + ".solrerel");
            using (var sdk = new SdkLegacyAggregatorFactory())
            {
                var result = sdk.ParseAPatFromFile(APatFile("1.1.80"), target).Result;

                Assert.True(result.IsSuccess, result.ToString());
                var database = ReadDatabase(result.Value);
                Assert.Equal(new[] { "Workshop", "Drill" }, database.Element("Data").Elements("SO").Select(e => e.Element("N").Value));
                Assert.Equal("12130592", database.Element("Is").Element("I").Element("ISer").Value);
                // The measurement line has no mapping to a data display measurement: a warning.
                Assert.True(result.HasError<Error.MeasurementNotCompatible>());
            }
        }

        [Theory]
        [InlineData("1.1.74")]
        [InlineData("v1")]
        public void APatFromFirmwareBefore1175IsRefused(string swVersion)
        {
            using (var sdk = new SdkLegacyAggregatorFactory())
            {
                var result = sdk.ParseAPatFromFile(APatFile(swVersion)).Result;

                // Both an older dotted version, 1.1.74, and a version text that is not a dotted
                // number give InstrumentFwVersionMismatch.
                Assert.True(result.HasError<Error.InstrumentFwVersionMismatch>());
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("AB")]
        [InlineData("    ")]
        public void FullEulImportNeedsAFourCharacterProfileCode(string profileCode)
        {
            using (var sdk = new SdkLegacyAggregatorFactory())
            {
                // The file is an empty temp file, so only the profile code varies here: null, two
                // characters and four spaces all give ValueMismatch.
                Assert.True(sdk.ParseFullEulFile(new FileInfo(Path.GetTempFileName()), profileCode).HasError<Error.ValueMismatch>());
            }
        }

        [Fact]
        public void PatLinkProExportIsReadAndItsUntranslatedFunctionsReported()
        {
            var target = new FileInfo(Path.GetTempFileName() + ".solrerel");
            using (var sdk = new SdkLegacyAggregatorFactory())
            {
                var result = sdk.ParsePatLinkProFile(new FileInfo(Path.Combine(StandIn.DataFolder(), "PatLinkPro", "export.xml")), target);

                Assert.True(result.IsSuccess, result.ToString());
                // The export converts successfully but carries reasons for the functions it did
                // not translate; the tree holds a single object named Node.
                Assert.NotEmpty(result.Reasons);
                Assert.Equal("Node", ReadDatabase(result.Value).Element("Data").Elements("SO").Single().Element("N").Value);
            }
        }
    }
}
