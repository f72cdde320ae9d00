/*
 * Builds PV modules from a DataRow shaped like the module database table and checks their GuId and
 * their XML round trip. Row makes a one-row table with string, double and long columns, leaving
 * Noct and SerialResistance as DBNull, and CreatePvModule.CreateFromDataRow reads it. The tests
 * show the stored GuId kept until a value is assigned, then rebuilt from datasheet values
 * regardless of short name or culture, and PvModuleFactory.ToPvModule reading XML that has an
 * extra value or lacks most values.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using CommonControls.Communication;
using Ion.PvDb.Core.Logic;
using Ion.PvDb.Core.Models;
using Manager.Util;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class PvModuleTests
    {
        /// <summary>
        /// The guId argument is what the stored GuId column holds, so two rows can differ only in
        /// their stored id.
        /// </summary>
        private static DataRow Row(string guId)
        {
            var table = new DataTable();
            foreach (var name in new[] { "ShortName", "GuId", "Supplier", "ModuleType", "CellType" })
                table.Columns.Add(name, typeof(string));
            foreach (var name in new[] { "NominalPower", "Vmpp", "Impp", "Voc", "Isc", "Noct", "CurrentCoefficient", "VoltageCoefficient",
                         "PowerCoefficient", "SerialResistance", "PosPowerTolerance", "NegPowerTolerance", "MaxSystemVoltageEu" })
                table.Columns.Add(name, typeof(double));
            table.Columns.Add("NumberOfCells", typeof(long));

            // NewRow only gives the table's schema; the row is added to the table at the end so it
            // is attached when returned.
            var row = table.NewRow();
            row["ShortName"] = "SP-300";
            row["GuId"] = guId;
            row["Supplier"] = "Sun";
            row["ModuleType"] = "Mono 300";
            row["CellType"] = "mono";
            row["NominalPower"] = 300.0;
            row["Vmpp"] = 32.5;
            row["Impp"] = 9.23;
            row["Voc"] = 39.8;
            row["Isc"] = 9.75;
            // Noct and SerialResistance stay DBNull so the tests can check that a missing number
            // reads as null.
            row["Noct"] = DBNull.Value;
            row["CurrentCoefficient"] = 0.05;
            row["VoltageCoefficient"] = -0.29;
            row["PowerCoefficient"] = -0.39;
            row["SerialResistance"] = DBNull.Value;
            row["PosPowerTolerance"] = 5.0;
            row["NegPowerTolerance"] = 0.0;
            row["MaxSystemVoltageEu"] = 1000.0;
            row["NumberOfCells"] = 60L;
            table.Rows.Add(row);
            return row;
        }

        [Fact]
        public void ModuleFromDatabaseRowKeepsItsStoredGuIdUntilAValueChanges()
        {
            var module = CreatePvModule.CreateFromDataRow(Row("Pstored"));

            Assert.Equal("Pstored", module.GuId);
            Assert.Null(module.Noct.Value);
            Assert.Equal(60L, module.NumberOfCells.Value);

            // Assigning a value replaces the stored id with a computed one: "P" followed by 32
            // characters, 33 in total.
            module.Voc.Value = 40.1;
            Assert.StartsWith("P", module.GuId);
            Assert.Equal(33, module.GuId.Length);
        }

        [Fact]
        public void GuIdFollowsDatasheetValuesButNotTheShortName()
        {
            var first = CreatePvModule.CreateFromDataRow(Row("P1"));
            var second = CreatePvModule.CreateFromDataRow(Row("P2"));
            // Assigning Voc, even its current 39.8, makes both modules compute their ids from
            // identical values, so the differing stored ids no longer matter.
            first.Voc.Value = 39.8;
            second.Voc.Value = 39.8;
            Assert.Equal(first.GuId, second.GuId);

            second.ShortName.Value = "renamed";
            Assert.Equal(first.GuId, second.GuId);

            // Flipping the sign of the voltage coefficient from -0.29 to 0.29 is a datasheet
            // change, so the ids differ.
            second.VoltageCoefficient.Value = 0.29;
            Assert.NotEqual(first.GuId, second.GuId);
        }

        [Fact]
        public void ModuleParameterWithAFieldOutsideTheIdTableIsStillRead()
        {
            var xml = PvModuleFactory.ToXML(CreatePvModule.CreateFromDataRow(Row("P1")), PvModuleParameterType.StructureObject);
            // A Value element with attribute id 9999 is added, an id outside the parameter id
            // table; reading must skip it and keep the known values.
            xml.Element(MStructure.GenericValue.StringValue).Add(
                new XElement(MStructure.Value.StringValue, new XAttribute(MStructure.AttributeID.StringValue, "9999"), "extra"));

            var module = PvModuleFactory.ToPvModule(xml);

            Assert.Equal("SP-300", module.ModuleShortName);
            Assert.Equal("Sun", module.SupplierName);
        }

        [Fact]
        public void ModuleParameterWithoutItsElectricalValuesIsStillRead()
        {
            var xml = PvModuleFactory.ToXML(CreatePvModule.CreateFromDataRow(Row("P1")), PvModuleParameterType.Measurement);
            var ids = new PvModuleParameterIds();
            // Every value except the short name is removed from the measurement XML; NominalPower
            // then reads as 0 and Noct as null.
            xml.Element(MStructure.GenericValue.StringValue).Elements()
                .Where(v => v.Attribute(MStructure.AttributeID.StringValue).Value != ids.ParametersForMeasurement["ShortName"].ToString())
                .Remove();

            var module = PvModuleFactory.ToPvModule(xml);

            Assert.Equal("SP-300", module.ModuleShortName);
            Assert.Equal(0, module.NominalPower.Value);
            Assert.Null(module.Noct.Value);
        }

        [Fact]
        public void GuIdIsTheSameWhateverTheDecimalSeparatorOfTheCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // en-US writes 39.8 with a point and de-DE with a comma, so equal ids mean the
                // value text used is culture-independent.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                var point = CreatePvModule.CreateFromDataRow(Row("P1"));
                point.Voc.Value = 39.8;
                var pointGuId = point.GuId;

                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                var comma = CreatePvModule.CreateFromDataRow(Row("P2"));
                comma.Voc.Value = 39.8;

                Assert.Equal(pointGuId, comma.GuId);
            }
            finally
            {
                // The culture belongs to the thread, so it is restored for any later test that
                // runs on the same thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
