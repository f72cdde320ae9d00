using System;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Manager.IOUtils
{
    /// <summary>
    /// Writes a DataSet to an Excel (xlsx) file: one worksheet per table, named after the table,
    /// with the column names in the first row and one row per data row below. The Open XML SDK
    /// does the writing.
    /// </summary>
    public static class CreateExcelFile
    {
        /// <summary>
        /// Returns false when the file can't be written because another program holds it.
        /// </summary>
        public static bool CreateExcelDocument(DataSet dataSet, string excelFilename)
        {
            try
            {
                using (var document = SpreadsheetDocument.Create(excelFilename, SpreadsheetDocumentType.Workbook))
                {
                    WriteExcelFile(dataSet, document);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private static void WriteExcelFile(DataSet dataSet, SpreadsheetDocument document)
        {
            var workbookPart = document.AddWorkbookPart();
            workbookPart.Workbook = new Workbook();
            var sheets = workbookPart.Workbook.AppendChild(new Sheets());

            uint sheetId = 1;
            foreach (DataTable table in dataSet.Tables)
            {
                var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                var sheetData = new SheetData();
                worksheetPart.Worksheet = new Worksheet(sheetData);

                var header = new Row();
                foreach (DataColumn column in table.Columns)
                {
                    header.AppendChild(TextCell(column.ColumnName));
                }
                sheetData.AppendChild(header);

                foreach (DataRow dataRow in table.Rows)
                {
                    var row = new Row();
                    foreach (DataColumn column in table.Columns)
                    {
                        row.AppendChild(ValueCell(dataRow[column]));
                    }
                    sheetData.AppendChild(row);
                }

                // Excel allows 31 characters in a sheet name.
                var name = string.IsNullOrEmpty(table.TableName) ? "Sheet" + sheetId : table.TableName;
                sheets.AppendChild(new Sheet
                {
                    Id = workbookPart.GetIdOfPart(worksheetPart),
                    SheetId = sheetId++,
                    Name = name.Length > 31 ? name.Substring(0, 31) : name
                });
            }
            workbookPart.Workbook.Save();
        }

        private static Cell TextCell(string text)
        {
            return new Cell
            {
                DataType = CellValues.InlineString,
                InlineString = new InlineString(new Text(text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve })
            };
        }

        private static Cell ValueCell(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return new Cell();
            }
            if (value is int || value is long || value is short || value is double || value is float || value is decimal)
            {
                return new Cell
                {
                    DataType = CellValues.Number,
                    CellValue = new CellValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture))
                };
            }
            // Strip characters that XML does not allow (control characters from instrument text).
            var text = new string(value.ToString().Where(c => c == '\t' || c == '\n' || c == '\r' || c >= ' ').ToArray());
            return TextCell(text);
        }
    }
}
