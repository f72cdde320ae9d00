/*
 * Checks the CRCheck round trip that project files rely on. Save stamps the root Id with the
 * checksum of the root element's text, then serializes with a declaration. Opens reads that Id
 * back and checks it against the whole saved text, so both paths must reduce their different
 * inputs to the same content. The tamper rows change one piece of content and expect failure. The
 * last two tests show the demo checksum leaves out the header, and the report checksum covers only
 * a named child element.
 */
using System.IO;
using System.Xml.Linq;
using Manager.Util;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class ChecksumTests
    {
        /// <summary>
        /// Small project with one root SO item; its header owner is the value the demo test later
        /// swaps.
        /// </summary>
        private const string Project =
            "<Database><Header><FileCreator>PC</FileCreator><FileOwner>CA</FileOwner></Header>" +
            "<Data><SO Id=\"k1\"><OID>0</OID><N>Root</N><PID>-1</PID><Ms /></SO></Data><Is /><Us /></Database>";

        /// <summary>
        /// Saves as DatasourceHelper does (checksum of the root text, then Id, then the document
        /// with its declaration) and returns the text that opening reads from the zip entry.
        /// </summary>
        private static string Save(string xml)
        {
            var xdoc = XDocument.Parse(xml);
            var crc = new CRCheck();
            // The checksum is taken before the root has an Id, while Opens checks text that
            // contains it, so the first test passes only if the root's own Id doesn't affect the
            // content.
            xdoc.Root.SetAttributeValue("Id", crc.ComputeCRC(crc.getContentForElsalixCrcChecking(xdoc.Root.ToString())));
            // The writer's Encoding decides which encoding Save names in the declaration it
            // writes.
            var sw = new Utf8StringWriter();
            xdoc.Save(sw, SaveOptions.None);
            return sw.ToString();
        }

        private static bool Opens(string fileContent)
        {
            var crc = new CRCheck();
            // The stored checksum comes from the root's Id and is checked against the full file
            // text, declaration included.
            var id = XDocument.Parse(fileContent).Root.Attribute("Id").Value;
            return crc.CheckContentWithCrc(id, crc.getContentForElsalixCrcChecking(fileContent));
        }

        [Fact]
        public void SavedProjectPassesTheCheckOnOpen()
        {
            Assert.True(Opens(Save(Project)));
        }

        [Theory]
        [InlineData("<N>Root</N>", "<N>Rooted</N>")]
        [InlineData("<PID>-1</PID>", "<PID>k7</PID>")]
        [InlineData("<SO Id=\"k1\">", "<SO Id=\"k2\">")]
        public void ChangedContentIsRefused(string before, string after)
        {
            var saved = Save(Project);
            // Each row edits one spot (an item name, a parent link, or an item's own Id), which
            // shows child Id attributes are covered even though the root Id is not.
            Assert.False(Opens(saved.Replace(before, after)));
        }

        [Fact]
        public void DemoChecksumCoversAllButTheHeader()
        {
            var crc = new CRCheck();
            var id = crc.ComputeCRC(crc.getContentForDemoCrcChecking(Project));
            // Only the header's owner changes, so the same checksum must still match; renaming
            // Root afterwards changes data and must fail.
            var restamped = Project.Replace("<FileOwner>CA</FileOwner>", "<FileOwner>ELSALIX</FileOwner>");

            Assert.True(crc.CheckContentWithCrc(id, crc.getContentForDemoCrcChecking(restamped)));
            Assert.False(crc.CheckContentWithCrc(id, crc.getContentForDemoCrcChecking(restamped.Replace("Root", "Other"))));
        }

        [Fact]
        public void ReportListChecksumCoversItsReportsElement()
        {
            // MlReports writes the checksum of the Reports child onto the MlReports root.
            var crc = new CRCheck();
            var doc = XDocument.Parse("<MlReports><Reports><Report><Id>43</Id></Report></Reports></MlReports>");
            // The extra "Reports" argument picks the child whose content is checksummed; the check
            // below reads that same child from the full text.
            doc.Root.SetAttributeValue("Id", crc.ComputeCRC(crc.getContentForElsalixCrcChecking(doc.Root.ToString(), "Reports")));
            var text = doc.ToString();

            Assert.True(crc.CheckContentWithCrc(doc.Root.Attribute("Id").Value, crc.getContentForElsalixCrcChecking(text, "Reports")));
            // Changing a report id from 43 to 44 inside Reports must break the match.
            Assert.False(crc.CheckContentWithCrc(doc.Root.Attribute("Id").Value, crc.getContentForElsalixCrcChecking(text.Replace("43", "44"), "Reports")));
        }
    }
}
