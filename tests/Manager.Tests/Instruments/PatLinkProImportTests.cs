/*
 * Checks how the export parser turns an XML export into instruments and appliance objects. One
 * test reads the unchanged export from the shared test data folder. The others pass it through
 * ParseChanged, which swaps one piece of text and parses a temporary copy. Every parse uses a null
 * constructor argument and the profile code "AZAA".
 */
using System;
using System.IO;
using System.Linq;
using Ion.Translator.PtLiPro;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using Xunit;

namespace Manager.Tests.Instruments
{
    public class PatLinkProImportTests
    {
        /// <summary>
        /// DataFolder walks up from the test's base directory to the first ancestor that holds
        /// tests/Manager.Tests/Instruments/Data.
        /// </summary>
        private static readonly string Export = Path.Combine(StandIn.DataFolder(), "PatLinkPro", "export.xml");

        /// <summary>
        /// A PatLink Pro export: results of one appliance and function join one object, with the
        /// instrument they name and the parameters kept at their tag's position.
        /// </summary>
        [Fact]
        public void ExportGivesTheAppliancesWithTheirFunctionsAndInstrument()
        {
            var data = new PatLinkProDataParser(null).GetObsoleteSoftwareRawData(new FileInfo(Export), "AZAA");

            var instrument = Assert.Single(data.StructureInstruments);
            Assert.Equal("Patlink Delta", instrument.Name);
            Assert.Equal("MI 3309", instrument.MiName);
            Assert.Equal("15400123", instrument.SerialNumber);
            // Assert.Same requires the InstDictionary entry under key 3 to be the very same
            // object, not an equal copy.
            Assert.Same(instrument, data.InstDictionary[3]);

            var appliance = Assert.Single(data.ObjectList);
            Assert.Equal("1-4-2-7-5", appliance.GetGuId());
            Assert.Same(instrument, appliance.Instrument);
            Assert.Null(appliance.Instrument2);
            Assert.Equal(new DateTime(2016, 7, 3), appliance.TestDate);
            Assert.Equal(new DateTime(2017, 7, 3), appliance.RetestDate);
            Assert.Equal(new[] { "12.5 MΩ", "502 V" }, appliance.Functions.Select(f => f.Result));
            // The positions 1 and 3 show that a gap at position 2 is kept rather than closed up.
            Assert.Equal(new[] { 1, 3 }, appliance.Functions[0].ParameterList.Select(p => p.PossId));
            Assert.Equal("Time", appliance.Functions[0].ParameterList[1].Name);
            Assert.Empty(appliance.Functions[1].ParameterList);
        }

        /// <summary>
        /// Parses the export with one piece of its text replaced, from a file of its own.
        /// </summary>
        private static PatLinkData ParseChanged(string oldText, string newText)
        {
            // GetTempFileName creates an empty, uniquely named file. The finally block deletes it
            // even when parsing throws, as it does in the date test.
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, File.ReadAllText(Export).Replace(oldText, newText));
                return new PatLinkProDataParser(null).GetObsoleteSoftwareRawData(new FileInfo(file), "AZAA");
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ResultDateInAnotherFormStopsTheImport()
        {
            // Assert.Throws demands exactly Exception, not a subclass of it.
            Assert.Throws<Exception>(() => ParseChanged("<TestDate>03.07.2016", "<TestDate>2016-07-03"));
        }

        [Fact]
        public void ResultWithoutSomeParameterElementsIsImported()
        {
            // Removing the empty parameter2 elements must leave the same positions 1 and 3 as the
            // unchanged export.
            var appliance = Assert.Single(ParseChanged("<parameter2></parameter2><parameter2Name></parameter2Name>", "").ObjectList);
            Assert.Equal(new[] { 1, 3 }, appliance.Functions[0].ParameterList.Select(p => p.PossId));
        }

        [Fact]
        public void ControlCharacterInTheExportIsLeftOut()
        {
            var appliance = Assert.Single(ParseChanged("<ApplianceName>Kettle", "<ApplianceName>Kettle\u0001").ObjectList);
            Assert.Equal(new[] { "12.5 MΩ", "502 V" }, appliance.Functions.Select(f => f.Result));
        }

        [Fact]
        public void CalibrationDateIsReadDayFirst()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // The culture is forced to en-US and restored in finally. 27.1.2016 must give 27
                // January, whereas a month-first reading would meet month 27.
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                var instrument = Assert.Single(ParseChanged("<CalibrationDate>2015-06-01", "<CalibrationDate>27.1.2016").StructureInstruments);
                Assert.Equal(new DateTime(2016, 1, 27), instrument.CalibrationDate);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
