/*
 * Runs XmlValidator over hand-written project documents. One is laid out as a saved project and
 * must pass. Four break the layout, and each must fail with an error that names a line.
 */
using System.Xml.Linq;
using IOUtils;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class SchemaTests
    {
        [Fact]
        public void SavedProjectLayoutIsValid()
        {
            var doc = XDocument.Parse(
                "<Database Id=\"0A1B2C3D\"><Header><FileCreator>PC</FileCreator></Header><Meta-Datas />" +
                "<Data><SO Id=\"k1\"><N>Root</N><PID>-1</PID><Ms><M Id=\"k2\"><MID>12</MID></M></Ms></SO></Data>" +
                "<Is><I><ICode /></I></Is><Us /></Database>");
            using (var validator = new XmlValidator(doc))
            {
                Assert.True(validator.ValidateXML(), validator.Error.ToString());
            }
        }

        /// <summary>
        /// Each row differs from the valid layout: no root Id; no Data; an SO without its Id and
        /// child elements; Header and Data swapped.
        /// </summary>
        [Theory]
        [InlineData("<Database><Header /><Data /></Database>")]
        [InlineData("<Database Id=\"1\"><Header /></Database>")]
        [InlineData("<Database Id=\"1\"><Header /><Data><SO><N /></SO></Data></Database>")]
        [InlineData("<Database Id=\"1\"><Data /><Header /></Database>")]
        public void BrokenLayoutIsReported(string xml)
        {
            // SetLineInfo lets the error carry the "Line:" position the test looks for.
            using (var validator = new XmlValidator(XDocument.Parse(xml, LoadOptions.SetLineInfo)))
            {
                Assert.False(validator.ValidateXML());
                Assert.Contains("Line:", validator.Error.ToString());
            }
        }
    }
}
