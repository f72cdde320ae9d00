/*
 * Checks that TrDataValue splits off only a unit it knows, and that a TrStructureObject read from
 * XML is numbered by its position; the constructor touches Catalogues.Folder so the catalogue copy
 * the unit lookup reads exists first.
 */
using System.Xml.Linq;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class TrDataValueTests
    {
        public TrDataValueTests()
        {
            // The unit lookup reads the data display catalogues, which the tests take from a copy.
            _ = Manager.Tests.InterLayer.Catalogues.Folder;
        }

        /// <summary>
        /// "mA" is a known unit, so a space is put before it; "Kitchen" is not a unit, so the text
        /// stays as it is.
        /// </summary>
        [Theory]
        [InlineData("12.5mA", "12.5 mA")]
        [InlineData("Socket 2 Kitchen", "Socket 2 Kitchen")]
        public void OnlyAKnownUnitIsSplitOffTheValue(string value, string expected)
        {
            Assert.Equal(expected, new TrDataValue(value).GetValueWithUnit());
        }

        [Fact]
        public void AnObjectReadFromXmlIsNumberedByItsPosition()
        {
            var structure = new TrStructureObject(XElement.Parse("<SO Id=\"a1\"><OID>35</OID></SO>")) { Possition = 12 };

            // Position 12 is written with three digits, padded as "012".
            Assert.Equal("012", structure.GetNumberingIndex());
        }
    }
}
