/*
 * Tests SchemaFromExcelImporter. A JSON schema names the regions, a small tree of structure
 * objects and a row object whose parameters come from spreadsheet columns. Each data row of an
 * xlsx sheet becomes one row object under that tree. Schema and sheet are written into a
 * per-instance temp folder that Dispose removes. Unknown parent ids and a schema cut off partway
 * through make the import fail.
 */
using System;
using System.IO;
using System.Linq;
using Ion.Sdk.Ici.Data.Common;
using IxvoTro.Modules.Import;
using IxvoTro.Modules.Import.Factories;
using NPOI.XSSF.UserModel;
using Xunit;
using Logger = Ion.Tools.IonLogger.Logger;

namespace Manager.Tests.SdkAggregator
{
    public class SchemaFromExcelImportTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xlsimport-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Object 2 is placed under the first given id and the row objects under the second; "g1"
        /// and "g2" match the schema's own objects, while "missing" matches none.
        /// </summary>
        private FileInfo Schema(string treeParentOfB, string rowParent)
        {
            var file = new FileInfo(Path.Combine(_folder, "schema.json"));
            // One line is skipped from the top, so the sheet's header row is not imported; columns
            // A and C feed parameters 10 and 11.
            File.WriteAllText(file.FullName,
                "{\"GeneralSettings\":{\"NumberOfLinesSkipFromTop\":1,\"MasterRegion\":2,\"ChildRegion\":4}," +
                "\"StructureObjects\":[{\"SoId\":1,\"GuId\":\"g1\"},{\"SoId\":2,\"GuId\":\"g2\",\"ParentGuId\":\"" + treeParentOfB + "\"}]," +
                "\"RowStructureObject\":{\"SoId\":3,\"ParentGuId\":\"" + rowParent + "\",\"ParameterLinks\":[" +
                "{\"ParameterId\":10,\"ColumnLetter\":\"A\",\"ColumnType\":0},{\"ParameterId\":11,\"ColumnLetter\":\"C\",\"ColumnType\":1}]}}");
            return file;
        }

        private FileInfo Sheet()
        {
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Data");
            // Column B is in no parameter link and is not read; the third column holds a date as
            // text and is empty in the second data row.
            string[][] rows = { new[] { "Name", "Skip", "Tested" }, new[] { "Drill", "x", "3/05/2021 2:07:09 PM" }, new[] { "Kettle", "y", "" } };
            for (var r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (var c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            var file = new FileInfo(Path.Combine(_folder, "data.xlsx"));
            using (var stream = File.Create(file.FullName))
                book.Write(stream);
            return file;
        }

        private static SchemaFromExcelImporter Importer()
        {
            var logger = Logger.Create(new Serilog.LoggerConfiguration().CreateLogger());
            return new SchemaFromExcelImporter(logger, new ImportSchemaFactory(logger));
        }

        [Fact]
        public void SpreadsheetRowsBecomeObjectsUnderTheSchemaTree()
        {
            var result = Importer().ImportTheFile(Sheet(), Schema("g1", "g2"));

            Assert.True(result.IsSuccess, result.ToString());
            // The region id 2 matches the schema's MasterRegion value.
            Assert.Equal(2u, result.Value.InRegion.RegionId);
            var root = result.Value.StructureObjects.Single();
            // The rows hang two levels below the single root, under the object with id 2.
            var b = root.Children.Single().Children.Single();
            Assert.Equal(2, b.StructureObjectId);
            var values = b.Children.Select(o => o.Parameters.Cast<IciBaseParameterWithGeneralValue>().Select(p => p.Value).ToArray()).ToList();
            // "3/05/2021 2:07:09 PM" is read month first and stored day first on a 24-hour clock,
            // as 05.03.2021 14:07:09; the empty cell gives null.
            Assert.Equal(new[] { "Drill", "05.03.2021 14:07:09" }, values[0]);
            Assert.Equal(new[] { "Kettle", null }, values[1]);
        }

        [Theory]
        [InlineData("missing", "g2")]
        [InlineData("g1", "missing")]
        public void UnknownParentFailsTheImport(string treeParentOfB, string rowParent)
        {
            Assert.True(Importer().ImportTheFile(Sheet(), Schema(treeParentOfB, rowParent)).IsFailed);
        }

        [Fact]
        public void MalformedSchemaFailsTheImport()
        {
            var schema = new FileInfo(Path.Combine(_folder, "schema.json"));
            File.WriteAllText(schema.FullName, "{\"GeneralSettings\":{\"NumberOfLinesSkipFromTop\":1,");

            Assert.True(Importer().ImportTheFile(Sheet(), schema).IsFailed);
        }
    }
}
