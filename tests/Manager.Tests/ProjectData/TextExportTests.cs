/*
 * Builds a one-site project in memory, saves it the way the program stores projects and opens it
 * again as a ListTreeViewData. It then checks two things read from that data: the text-structure
 * export and the export preview table. A separate test checks the locked flag of an
 * InspectionHolder in its text output. Each test removes its temporary files in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Instruments;
using InterLayer.Overloaders;
using Ionic.Zip;
using IOUtils;
using IOUtils.Export;
using Manager.Database.GUIDataHelper;
using Manager.Tests.InterLayer;
using Manager.Util;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class TextExportTests
    {
        /// <summary>
        /// One root site (OID 0, PID -1) holds one measurement of type 12 with status 1 and a
        /// single result valued "0.12 Ohm".
        /// </summary>
        private const string Project =
            "<Database><Header><RegionId>1</RegionId><ChildRegionId>1</ChildRegionId><FileCreator>PC</FileCreator><FileOwner>CA</FileOwner></Header>" +
            "<Data><SO Id=\"k1\"><OID>0</OID><N>Site</N><PID>-1</PID><Ms>" +
            "<M Id=\"k2\"><MID>12</MID><S>1</S><Rs><R Id=\"1\"><V>0.12 Ohm</V></R></Rs></M>" +
            "</Ms></SO></Data><Is /><Us /></Database>";

        /// <summary>
        /// Writes the project as the program saves it (checksum in Id, DataSource.padf in a zip)
        /// and opens it again.
        /// </summary>
        private static ListTreeViewData OpenProject(string path)
        {
            var xdoc = XDocument.Parse(Project);
            var crc = new CRCheck();
            // The checksum is taken over the root's text before it has an Id attribute, and the
            // result is then stored as that attribute.
            xdoc.Root.SetAttributeValue("Id", crc.ComputeCRC(crc.getContentForElsalixCrcChecking(xdoc.Root.ToString())));
            var sw = new Utf8StringWriter();
            xdoc.Save(sw, SaveOptions.None);
            using (var zip = new ZipFile())
            {
                zip.AddEntry("DataSource.padf", sw.ToString());
                zip.Save(path);
            }
            var list = new ListTreeViewData(new ZipFileInfo(new FileInfo(path)));
            // The archive is closed here so that the tests can delete the file afterwards.
            list.FileArchiveInfo.ZipArchive.Dispose();
            return list;
        }

        [Fact]
        public void ProjectIsWrittenAsTextStructure()
        {
            Assert.NotNull(Catalogues.IntLayer);
            // The text export is written beside the project under the same name with a .txt
            // extension.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".solrerel");
            var text = Path.ChangeExtension(path, ".txt");
            try
            {
                new TextExporter(OpenProject(path)).ExportTo(text);
                var lines = File.ReadAllLines(text);

                // Ids are zero-padded to four digits: OID 0 gives 0000, MID 12 gives 0012 and
                // result Id 1 gives 0001.
                Assert.Equal("SO[Id=0000]", lines[0]);
                Assert.Contains("SO[Id=0000].M[Id=0012].Id=[k2]", lines);
                // Only the start is compared, so whatever follows the number is not checked.
                Assert.Contains(lines, l => l.StartsWith("SO[Id=0000].M[Id=0012].MR[Id=0001].V=[0.12"));
                // The stored status 1 is written out as Pass.
                Assert.Contains("SO[Id=0000].M[Id=0012].S=[Pass]", lines);
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup works even if the
                // export never ran.
                File.Delete(path);
                File.Delete(text);
            }
        }

        [Fact]
        public void ExportPreviewHasOneRowPerMeasurementUnderItsPath()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".solrerel");
            try
            {
                var list = OpenProject(path);
                var table = new DataTable("ExportTable");
                using (var rtvd = new RecursiveTreeViewData())
                using (var collection = rtvd.FlatObjectsToRecursiveParentObjects(list.ToList()))
                {
                    // The flat list becomes a parent-linked collection, and RowCreator turns each
                    // measurement in it into a table row.
                    new RowCreator(table, collection).FillTableWithData();
                }

                var row = Assert.Single(table.Rows.Cast<DataRow>());
                Assert.Equal("Site", row["PATH_NAME"]);
                Assert.Equal("Installation", row["PATH_TYPE"]);
                // The expected name is read from the opened list, not written as a literal.
                Assert.Equal(list.Single(x => x.Id == "k2").Name, row["MEAS_NAME"]);
                Assert.StartsWith("0.12", (string)row["R1"]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void InspectionHolderIsMarkedLockedOnlyWhenItIs()
        {
            var holder = new InspectionHolder(Catalogues.IntLayer.Inspections.GetById(4));

            // Without the lock, the text has no IsLockedForEditing entry at all.
            Assert.DoesNotContain("IsLockedForEditing", holder.ToTextStructure());
            holder.IsLockedForUpdate = true;
            // With the lock set, the output starts with it, and inspection Id 4 is padded to three
            // digits as 004.
            Assert.StartsWith(".Insp[Id=004].IsLockedForEditing=[True]", holder.ToTextStructure(false));
        }
    }
}
