/*
 * Writes a small two-table DataSet to a temporary xlsx with CreateExcelFile.CreateExcelDocument
 * and reads it back with the Open XML SDK to check sheet names, the header row and cell texts. It
 * then checks that writing to a file held open without sharing returns false. The file is removed
 * in finally either way.
 */
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Manager.IOUtils;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The xlsx writer that PATExport, BasicExport and Exporter hand their DataSet to.
    /// </summary>
    public class ExcelExportTests
    {
        [Fact]
        public void DataSetBecomesOneSheetPerTable()
        {
            // The GUID keeps parallel runs from writing to the same file.
            var path = Path.Combine(Path.GetTempPath(), "report-export-" + System.Guid.NewGuid() + ".xlsx");
            var dataSet = new DataSet();
            var measurements = dataSet.Tables.Add("Measurements");
            measurements.Columns.Add("ApplianceID");
            measurements.Columns.Add("R_Riso", typeof(double));
            measurements.Rows.Add("A-1", 2.5);
            // A null ApplianceID still has to produce a cell, with empty text, so that the row
            // keeps two cells.
            measurements.Rows.Add(null, 0.25);
            // A table with a column but no rows still becomes its own sheet, in table order.
            dataSet.Tables.Add("Inspections").Columns.Add("InspectionName");
            try
            {
                Assert.True(CreateExcelFile.CreateExcelDocument(dataSet, path));

                using (var document = SpreadsheetDocument.Open(path, false))
                {
                    var sheets = document.WorkbookPart.Workbook.Sheets.Elements<Sheet>().ToList();
                    Assert.Equal(new[] { "Measurements", "Inspections" }, sheets.Select(s => s.Name.Value));
                    // The first sheet's part is found through its relationship Id; three rows are
                    // the header plus the two data rows.
                    var rows = ((WorksheetPart)document.WorkbookPart.GetPartById(sheets[0].Id)).Worksheet.Descendants<Row>().ToList();
                    Assert.Equal(3, rows.Count);
                    Assert.Equal(new[] { "ApplianceID", "R_Riso" }, rows[0].Elements<Cell>().Select(c => c.InnerText));
                    Assert.Equal(new[] { "A-1", "2.5" }, rows[1].Elements<Cell>().Select(c => c.InnerText));
                    Assert.Equal(new[] { "", "0.25" }, rows[2].Elements<Cell>().Select(c => c.InnerText));
                }

                // A file that another program holds open is reported with false.
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    // FileShare.None makes the writer's open fail, and CreateExcelDocument has to
                    // report that with false, not throw.
                    Assert.False(CreateExcelFile.CreateExcelDocument(dataSet, path));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
