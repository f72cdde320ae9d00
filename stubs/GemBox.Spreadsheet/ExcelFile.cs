// Stand-in for GemBox.Spreadsheet (not served here): only the members that 023
// SchemaFromExcelImporter calls. Workbooks are read by NPOI (HSSF for .xls, XSSF for .xlsx);
// SpreadsheetInfo.SetLicense is kept and does nothing.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace GemBox.Spreadsheet
{
    public static class SpreadsheetInfo
    {
        public static void SetLicense(string serialKey)
        {
        }
    }

    public class LoadOptions
    {
        private LoadOptions(bool xlsx)
        {
            IsXlsx = xlsx;
        }

        internal bool IsXlsx { get; }

        public static LoadOptions XlsDefault { get; } = new LoadOptions(false);

        public static LoadOptions XlsxDefault { get; } = new LoadOptions(true);
    }

    public class ExcelFile
    {
        private ExcelFile(IWorkbook workbook)
        {
            var sheets = new List<ExcelWorksheet>();
            for (var i = 0; i < workbook.NumberOfSheets; i++)
                sheets.Add(new ExcelWorksheet(workbook.GetSheetAt(i)));
            Worksheets = sheets;
        }

        public IReadOnlyList<ExcelWorksheet> Worksheets { get; }

        /// <summary>
        /// Throws when the file is not a workbook of the given format.
        /// </summary>
        public static ExcelFile Load(string path, LoadOptions options)
        {
            using (var stream = File.OpenRead(path))
            {
                IWorkbook workbook = options.IsXlsx ? (IWorkbook)new XSSFWorkbook(stream) : new HSSFWorkbook(stream);
                return new ExcelFile(workbook);
            }
        }
    }

    public class ExcelWorksheet
    {
        private readonly ISheet _sheet;

        internal ExcelWorksheet(ISheet sheet)
        {
            _sheet = sheet;
            Rows = new RowCollection(sheet);
            Columns = new ColumnCollection();
        }

        public RowCollection Rows { get; }

        public ColumnCollection Columns { get; }

        /// <summary>
        /// The rows from the first to the last one the sheet holds; NPOI keeps formatted empty
        /// rows too, so both settings of ignoreFormatting give the same range.
        /// </summary>
        public CellRange GetUsedCellRange(bool ignoreFormatting)
        {
            return new CellRange(_sheet.FirstRowNum, _sheet.LastRowNum);
        }
    }

    public class CellRange
    {
        internal CellRange(int firstRowIndex, int lastRowIndex)
        {
            FirstRowIndex = firstRowIndex;
            LastRowIndex = lastRowIndex;
        }

        public int FirstRowIndex { get; }

        public int LastRowIndex { get; }
    }

    public class RowCollection
    {
        private readonly ISheet _sheet;

        internal RowCollection(ISheet sheet)
        {
            _sheet = sheet;
        }

        public ExcelRow this[int index] => new ExcelRow(_sheet.GetRow(index));
    }

    public class ColumnCollection
    {
        /// <summary>
        /// Columns by letter name ("A", "AB"); a name that is no column throws.
        /// </summary>
        public ExcelColumn this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name) || !System.Text.RegularExpressions.Regex.IsMatch(name, "^[A-Za-z]{1,3}$"))
                    throw new ArgumentOutOfRangeException(nameof(name), name, "No column of that name.");
                return new ExcelColumn(CellReference.ConvertColStringToIndex(name.ToUpperInvariant()));
            }
        }
    }

    public class ExcelColumn
    {
        internal ExcelColumn(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    public class ExcelRow
    {
        internal ExcelRow(IRow row)
        {
            Cells = new CellCollection(row);
        }

        public CellCollection Cells { get; }
    }

    public class CellCollection
    {
        private readonly IRow _row;

        internal CellCollection(IRow row)
        {
            _row = row;
        }

        public ExcelCell this[int index] => new ExcelCell(_row?.GetCell(index));
    }

    public class ExcelCell
    {
        private readonly ICell _cell;

        internal ExcelCell(ICell cell)
        {
            _cell = cell;
        }

        /// <summary>
        /// Text, number (double), date (DateTime) or bool; null for an empty cell. A formula
        /// cell gives its cached result.
        /// </summary>
        public object Value
        {
            get
            {
                if (_cell == null)
                    return null;

                var type = _cell.CellType == CellType.Formula ? _cell.CachedFormulaResultType : _cell.CellType;
                switch (type)
                {
                    case CellType.String:
                        return _cell.StringCellValue;
                    case CellType.Numeric:
                        if (DateUtil.IsCellDateFormatted(_cell))
                            return _cell.DateCellValue;
                        return _cell.NumericCellValue;
                    case CellType.Boolean:
                        return _cell.BooleanCellValue;
                    default:
                        return null;
                }
            }
        }
    }
}
