/*
 * Opens the one demo archive in the common documents DemoFiles folder and reads its first .padf
 * entry as text. It then checks three things the shipped file must meet: the root Id matches the
 * checksum of the text, the header owner is the value the build accepts, and the document passes
 * XmlValidator.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ionic.Zip;
using IOUtils;
using Manager.AppUtility;
using Manager.Util;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class DemoFileTests
    {
        [Fact]
        public void ShippedDemoProjectIsFoundAndPassesTheChecks()
        {
            // The welcome page lists the project files in DemoFiles.
            var file = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"))
                .Single(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION));

            string text;
            using (var zip = ZipFile.Read(file))
            using (var reader = new StreamReader(zip.Entries.First(x => x.FileName.EndsWith(".padf")).OpenReader()))
            {
                text = reader.ReadToEnd();
            }
            // Line info is kept so a validator error can name the line it refers to.
            var doc = XDocument.Parse(text, LoadOptions.SetLineInfo);
            var crc = new CRCheck();

            // The checksum is checked against the raw text, not the parsed document, as Opens in
            // ChecksumTests does.
            Assert.True(crc.CheckContentWithCrc(doc.Root.Attribute("Id").Value, crc.getContentForElsalixCrcChecking(text)));
            // The owner that the CA build (DealerSpecificProperties.OEMVersion) accepts.
            Assert.Equal("CA", doc.Root.Element("Header").Element("FileOwner").Value);
            using (var validator = new XmlValidator(doc))
            {
                Assert.True(validator.ValidateXML(), validator.Error.ToString());
            }
        }
    }
}
