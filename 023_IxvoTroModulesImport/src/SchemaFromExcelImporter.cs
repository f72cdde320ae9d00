/*
 * Builds an IciProject from a JSON schema and an Excel workbook. ImportTheFile loads the schema
 * through the injected IImportSchemaFactory and creates one structure object per schema tree entry
 * under a master object. It then reads worksheet rows through ParseExcelData and, using
 * CreateStructureObject, hangs one object per row under the tree node that the row schema names as
 * parent. Failures in schema loading, tree linking and spreadsheet parsing come back as
 * ParsingError results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GemBox.Spreadsheet;
using Ion.Sdk.Ici.Communication.Standard.Helpers;
using Ion.Sdk.Ici.Data.Common;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Sdk.Ici.Data.StructureObjects;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using IxvoTro.Modules.Import.Models.Schema;
using IxvoTro.Modules.Import.Models.Schema.Interfaces;

namespace IxvoTro.Modules.Import
{
    internal class SchemaFromExcelImporter : ISchemaImporter
    {
        private readonly IIonLogger logger;
        private readonly IImportSchemaFactory schemaFactory;

        public SchemaFromExcelImporter(
            IIonLogger logger,
            IImportSchemaFactory schemaFactory)
        {
            this.logger = logger;
            this.schemaFactory = schemaFactory;
        }

        public Result<IciProject> ImportTheFile(FileInfo excelFileIn, FileInfo schemaFile)
        {
            var schemaResult = schemaFactory.CreateSchemaFromJson(schemaFile);

            // Every schema failure, whether a missing file or bad JSON, is reported with this one
            // message; the factory has already logged the detail.
            if (schemaResult.IsFailed)
            {
                return Result.Fail(
                    new Error.ParsingError().WithMessage($"Schema is NULL"));
            }

            // Maps each schema GuId to the object built for it, so the linking pass and the row
            // parent lookup can find nodes by GuId.
            var tmpCreated = new Dictionary<string, IciStructureObject>();

            // Master object with SoId 0. Entries without a ParentGuId are attached to it, and it
            // is the only object added directly to the project.
            var masterSetForCreation =
                new IciStructureObject(0, RandomGenerator.Generate(24, true))
                {
                    Name = "Set-Name"
                };

            try
            {
                // The first pass only creates objects and a second pass links them, so a parent
                // may appear after its children in the list. A repeated GuId makes Dictionary.Add
                // throw, and the catch below handles it.
                foreach (var schemaTreeObject in schemaResult.Value.TreeSchemaObjects)
                {
                    var tmpSetForCreation =
                        new IciStructureObject(
                            schemaTreeObject.SoId,
                            RandomGenerator.Generate(24, true))
                        {
                            Name = "Set-Name"
                        };

                    tmpCreated.Add(schemaTreeObject.GuId, tmpSetForCreation);
                }

                foreach (var soTree in schemaResult.Value.TreeSchemaObjects)
                {
                    // A null or empty ParentGuId marks a top-level entry. An unknown GuId or
                    // ParentGuId throws KeyNotFoundException, which the catch also turns into a
                    // failure.
                    if (string.IsNullOrEmpty(soTree.ParentGuId))
                    {
                        var child = tmpCreated[soTree.GuId];
                        child.Parent = masterSetForCreation;
                        masterSetForCreation.Children.Add(child);
                    }
                    else
                    {
                        var child = tmpCreated[soTree.GuId];
                        var parentOfTheChild = tmpCreated[soTree.ParentGuId];

                        parentOfTheChild.Children.Add(child);
                        child.Parent = parentOfTheChild;
                    }
                }
            }
            catch (Exception e)
            {
                var message = $"Error Connection objects in ImportTheFile";
                logger.Error(e, message);

                return Result.Fail(
                    new Error.ParsingError().WithMessage(message));
            }

            var projectResult = new IciProject
            {
                InRegion = new IciRegion
                {
                    RegionId = (uint)schemaResult.Value.GeneralSettings.MasterRegion,
                    ChildRegionId = (uint)schemaResult.Value.GeneralSettings.ChildRegion
                }
            };

            projectResult.StructureObjects.Add(masterSetForCreation);

            // Rows need an existing tree node as their parent. A RowStructureObject whose
            // ParentGuId matches no StructureObjects entry stops the import here, before the
            // workbook is opened.
            if (!tmpCreated.ContainsKey(schemaResult.Value.RowObject.ParentGuId))
            {
                var message = $"Error Connection objects in ImportTheFile";

                return Result.Fail(
                    new Error.ParsingError().WithMessage(message));
            }

            var creatinRootRow =
                tmpCreated[schemaResult.Value.RowObject.ParentGuId];

            // Each column is read once, even when several parameter links share it: links on A, B
            // and A give the list A, B.
            List<string> columnNames =
                schemaResult
                    .Value
                    .RowObject
                    .SchemaParameters
                    .Select(e => e.ColumnLetter)
                    .Distinct()
                    .ToList();

            List<Dictionary<string, string>> parsedData = default;

            try
            {
                // Exceptions from ParseExcelData are caught here. These include the one raised
                // when LoadExcelFile could not open the workbook and returned null.
                parsedData = ParseExcelData(
                    excelFileIn,
                    schemaResult.Value.GeneralSettings.NumberOfLinesSkipFromTop,
                    columnNames);
            }
            catch (Exception e)
            {
                logger.Error(
                    e,
                    $"Error in PatFromExcelImporter::ImportTheFile! Parsing Excel File");
                return Result.Fail(
                    new Error.ParsingError().WithMessage("Parsing Excel File"));
            }

            // Row objects go under the chosen tree node, which in turn reaches the master object
            // through the links built above.
            foreach (var parsedRow in parsedData)
            {
                var createdStructureObject = CreateStructureObject(parsedRow, schemaResult.Value);
                creatinRootRow.Children.Add(createdStructureObject);
                createdStructureObject.Parent = creatinRootRow;
            }

            return Result.Ok(projectResult);
        }

        /// <summary>
        /// Creates one parameter per parameter link, in schema order, on an object with the row
        /// schema's SoId. The lookup by ColumnLetter always finds its key, because ParseExcelData
        /// filled each row with every distinct letter from these same links.
        /// </summary>
        private IciStructureObject CreateStructureObject(Dictionary<string, string> data, SchemaEntity schema)
        {
            var cso = new IciStructureObject(
                schema.RowObject.SoId,
                RandomGenerator.Generate(24, true));

            foreach (var schemaParameter in schema.RowObject.SchemaParameters)
            {
                var stringValue = data[schemaParameter.ColumnLetter];

                // Only DateAndTime columns are converted. Text values, including null from empty
                // cells, pass through unchanged.
                if (schemaParameter.ColumnType == SchemaColumnType.DateAndTime)
                {
                    stringValue = ParseDateTimeFromString(stringValue);
                }

                cso.Parameters
                    .Add(
                        new IciBaseParameterWithGeneralValue(
                            schemaParameter.ParameterId,
                            stringValue));
            }

            return cso;
        }

        /// <summary>
        /// Normalizes cell text to dd.MM.yyyy HH:mm:ss. Blank or whitespace input gives null, and
        /// text that neither parse accepts is returned as it came.
        /// </summary>
        private string ParseDateTimeFromString(string dataIn)
        {
            if (string.IsNullOrEmpty(dataIn)
                || string.IsNullOrWhiteSpace(dataIn))
            {
                return null;
            }

            // TryParse uses the current culture, so which inputs succeed here depends on the
            // machine's settings.
            if (DateTime.TryParse(dataIn, out var dateFirstResult))
            {
                return dateFirstResult.ToString("dd.MM.yyyy HH:mm:ss");
            }

            var format = "";

            // Fallback for month-first text with an AM/PM marker. It is parsed with the invariant
            // culture, whatever the current culture is.
            format = "M/dd/yyyy h:mm:ss tt";

            if (DateTime.TryParseExact(
                dataIn,
                format,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var secondDateResult))
            {
                return secondDateResult.ToString("dd.MM.yyyy HH:mm:ss");
            }

            return dataIn;
        }

        /// <summary>
        /// Returns one dictionary per worksheet row, from fromLine to the last used row, keyed by
        /// column letter; an empty cell becomes null. Row indexes are zero-based, so fromLine 2
        /// with a last used row index of 5 reads indexes 2, 3, 4 and 5 and skips the top two rows.
        /// </summary>
        private List<Dictionary<string, string>> ParseExcelData(
            FileInfo fileIn,
            int fromLine,
            List<string> parsingColumns)
        {
            // The license is set before any workbook is loaded, and it is set again on every call.
            SpreadsheetInfo.SetLicense(
                "YOUR-GEMBOX-SPREADSHEET-LICENSE-KEY");

            // Only the first worksheet is read. If LoadExcelFile returns null, this line throws
            // and the caller reports a parsing failure.
            var worksheet = LoadExcelFile(fileIn).Worksheets[0];

            int lastRowIndex = worksheet.GetUsedCellRange(true).LastRowIndex;

            var parsedList = new List<Dictionary<string, string>>();

            for (var rowIterator = fromLine; rowIterator <= lastRowIndex; rowIterator++)
            {
                var parsedRow = new Dictionary<string, string>();

                var row = worksheet.Rows[rowIterator];

                foreach (var columnNameIteration in parsingColumns)
                {
                    // Columns are looked up by their letter name, such as A, and the cell at that
                    // column's index is read from the current row.
                    var column = worksheet.Columns[columnNameIteration];
                    
                    parsedRow
                        .Add(
                            key: columnNameIteration,
                            value: row.Cells[column.Index].Value != null
                                ? row.Cells[column.Index].Value.ToString()
                                : null);
                }

                parsedList.Add(parsedRow);
            }

            return parsedList;
        }

        /// <summary>
        /// Tries the format the extension suggests first and the other format second, discarding
        /// each load exception; for example, a .xlsx that fails as XLSX is retried as XLS. A
        /// missing file, any other extension, or two failed loads yield null.
        /// </summary>
        private static ExcelFile LoadExcelFile(string fileName)
        {
            ExcelFile result = null;

            var fileInfo = new FileInfo(fileName);

            if (!fileInfo.Exists)
            {
                return result;
            }

            // ToUpper makes the extension check ignore case.
            if (fileInfo.Extension.ToUpper() == ".XLS")
            {
                try
                {
                    result = ExcelFile.Load(fileName, LoadOptions.XlsDefault);
                }
                catch (Exception)
                {
                }

                if (result == null)
                {
                    try
                    {
                        result = ExcelFile.Load(fileName, LoadOptions.XlsxDefault);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            else if (fileInfo.Extension.ToUpper() == ".XLSX")
            {
                try
                {
                    result = ExcelFile.Load(fileName, LoadOptions.XlsxDefault);
                }
                catch (Exception)
                {
                }

                if (result == null)
                {
                    try
                    {
                        result = ExcelFile.Load(fileName, LoadOptions.XlsDefault);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A null FileInfo gives null; otherwise the file is loaded by its full path.
        /// </summary>
        static private ExcelFile LoadExcelFile(FileInfo fileInfo)
        {
            if (fileInfo == null)
            {
                return null;
            }

            return LoadExcelFile(fileInfo.FullName);
        }
    }
}
