using System;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Manager.IOUtils
{
    /// <summary>
    /// Writes a DataSet to an Excel workbook (.xlsx) for the exports: one sheet for each table,
    /// named after it, with the column names in the first row and one row for each data row.
    /// </summary>
    public static class CreateExcelFile
    {
        /// <summary>
        /// Numbers and booleans keep their type, empty values leave the cell out and everything
        /// else is written as text. Returns false when the file can't be written, for example
        /// while another program holds it open.
        /// </summary>
        public static bool CreateExcelDocument(DataSet ds, string excelFilename)
        {
            IWorkbook workbook = new XSSFWorkbook();
            foreach (DataTable table in ds.Tables)
            {
                ISheet sheet = workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(table.TableName));
                IRow header = sheet.CreateRow(0);
                for (int column = 0; column < table.Columns.Count; column++)
                {
                    header.CreateCell(column).SetCellValue(table.Columns[column].ColumnName);
                }
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    IRow excelRow = sheet.CreateRow(row + 1);
                    for (int column = 0; column < table.Columns.Count; column++)
                    {
                        object value = table.Rows[row][column];
                        if (value == null || value == DBNull.Value)
                            continue;
                        ICell cell = excelRow.CreateCell(column);
                        switch (Type.GetTypeCode(value.GetType()))
                        {
                            case TypeCode.Byte:
                            case TypeCode.SByte:
                            case TypeCode.Int16:
                            case TypeCode.UInt16:
                            case TypeCode.Int32:
                            case TypeCode.UInt32:
                            case TypeCode.Int64:
                            case TypeCode.UInt64:
                            case TypeCode.Single:
                            case TypeCode.Double:
                            case TypeCode.Decimal:
                                cell.SetCellValue(Convert.ToDouble(value));
                                break;
                            case TypeCode.Boolean:
                                cell.SetCellValue((bool)value);
                                break;
                            default:
                                cell.SetCellValue(value.ToString());
                                break;
                        }
                    }
                }
            }

            try
            {
                using (FileStream stream = new FileStream(excelFilename, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    workbook.Write(stream);
                }
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }
    }
}
