using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Export;
using Manager.Database.GUIDataHelper;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The export plug-ins that the build puts into ExportDlls\, loaded as the export plug-in
    /// manager loads them, fed with a project's tree and written out.
    /// </summary>
    public class ExportPluginTests
    {
        private static IExporter Plugin(string file)
        {
            var folder = Path.GetDirectoryName(new Uri(typeof(ExportPlugin).Assembly.CodeBase).LocalPath);
            var assembly = Assembly.LoadFrom(Path.Combine(folder, "ExportDlls", file));
            return (IExporter)Activator.CreateInstance(assembly.GetTypes().Single(t => t.GetInterface(typeof(IExporter).Name, true) != null));
        }

        /// <summary>
        /// A site with one appliance that holds an R low measurement (R PE, its test date and test current).
        /// </summary>
        internal static ListTreeViewData Project()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var list = new ListTreeViewData();
            var site = list.Add(XElement.Parse("<SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>"), null);
            var appliance = list.Add(XElement.Parse("<SO Id=\"a1\"><OID>40</OID><N>Kettle</N><PID>s1</PID><C>Blue handle</C></SO>"), site);
            list.Add(XElement.Parse("<M Id=\"m1\"><MID>12</MID><S>1</S><C>After repair</C>" +
                                    "<Rs><R Id=\"1\"><V>0.12 Ohm</V></R></Rs><MPs><MP Id=\"1\"><V>01.03.2024 10:00:00</V></MP><MP Id=\"2\"><V>10 A</V></MP></MPs></M>"), appliance);
            return list;
        }

        [Theory]
        [InlineData("ExportBasicExport.dll", "BasicExport")]
        [InlineData("ExportPATExport.dll", "PATExport")]
        public void ExportPluginWritesTheProjectsMeasurementsAsXml(string file, string name)
        {
            var exporter = Plugin(file);
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                exporter.CreateDataSource(Project());
                exporter.ToXML(path);

                var written = new DataSet();
                written.ReadXml(path);
                var measurement = written.Tables["Measurements"].Rows.Cast<DataRow>().Single();
                Assert.Equal(name, exporter.Name);
                Assert.Equal("0.12 Ohm", measurement["R_R_PE"]);
                Assert.Equal("10 A", measurement["P_Test_current"]);
                // The test date column takes parameter 1, its caption and its value.
                Assert.Equal("01.03.2024 10:00:00", measurement["P_DateTime"]);
                Assert.Equal("Test date", ((ExportPlugin)exporter).DataSet.Tables["Measurements"].Columns["P_DateTime"].Caption);
                Assert.Equal("Workshop", measurement["StructurePath"].ToString().Split('/')[0]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// An appliance with a sub-inspection on its own (no rows of its own) before a visual
        /// inspection: each inspection's comment goes to its own rows only.
        /// </summary>
        [Fact]
        public void BasicExportPutsEachInspectionsCommentOnItsOwnRows()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var list = new ListTreeViewData();
            var site = list.Add(XElement.Parse("<SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>"), null);
            var appliance = list.Add(XElement.Parse("<SO Id=\"a1\"><OID>40</OID><N>Kettle</N><PID>s1</PID><C>Blue handle</C></SO>"), site);
            list.Add(XElement.Parse("<IT Id=\"i1\"><Type>0</Type><IID>5</IID><S>2</S><C>Loose plug</C></IT>"), appliance);
            list.Add(XElement.Parse("<IT Id=\"i2\"><Type>0</Type><IID>4</IID><S>2</S><C>Checked</C><IBs><IB Id=\"5\"><V>2</V></IB></IBs></IT>"), appliance);
            var exporter = Plugin("ExportBasicExport.dll");

            exporter.CreateDataSource(list);

            var row = ((ExportPlugin)exporter).DataSet.Tables["Inspections"].Rows.Cast<DataRow>().Single();
            Assert.Equal("Checked", row["InspectionComment"]);
            Assert.Equal("Blue handle", row["StructureComment"]);
        }
    }
}
