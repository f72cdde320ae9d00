/*
 * Builds Header objects from the demo project's header element after overwriting its RegionId. One
 * run uses a region the loaded catalogue knows and one uses a region it lacks. The first test
 * expects the region to resolve and ToXML to restamp creator and owner while keeping the region.
 * The second expects the constructor to throw.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ionic.Zip;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class HeaderTests
    {
        /// <summary>
        /// Reads the header from the first .padf entry; the element stays usable after the zip is
        /// disposed because XDocument.Load has already read the whole stream into memory.
        /// </summary>
        private static XElement DemoHeader()
        {
            var file = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"))
                .Single(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION));
            using (var zip = ZipFile.Read(file))
            using (var stream = zip.Entries.First(x => x.FileName.EndsWith(".padf")).OpenReader())
            {
                return XDocument.Load(stream).Root.Element("Header");
            }
        }

        [Fact]
        public void ProjectHeaderKeepsItsRegionAndIsStampedByThisProgramOnSave()
        {
            // Fails early if the catalogue is unavailable, before any Header is built.
            Assert.NotNull(Catalogues.IntLayer);
            var xHeader = DemoHeader();
            xHeader.SetElementValue("RegionId", 1);
            var header = new Header(xHeader);

            Assert.NotNull(header.DatabaseRegion);
            var saved = header.ToXML();
            Assert.Equal("PC", saved.Element("FileCreator").Value);
            // The owner written is this build's OEM version text, whatever owner the demo file
            // carried.
            Assert.Equal(DealerSpecificPropertiesBase.Current.OEMVersion.ToString(), saved.Element("FileOwner").Value);
            Assert.Equal("1", saved.Element("RegionId").Value);
        }

        [Fact]
        public void HeaderOfARegionTheCatalogueLacksIsRefused()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var xHeader = DemoHeader();
            xHeader.SetElementValue("RegionId", 987654);

            // Assert.Throws requires exactly System.Exception, not a subclass of it.
            Assert.Throws<Exception>(() => new Header(xHeader));
        }
    }
}
