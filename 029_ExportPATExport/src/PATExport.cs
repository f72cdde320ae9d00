/*
 * Builds a two-table DataSet from a tree-view data list and exports it as an Excel or XML file,
 * acting as an export plugin. CreateDataSource replaces DataSet with a "Measurements" table and an
 * "Inspections" table. The measurement table has one row per measurement-type item, with fixed
 * columns plus R_, L_ and P_ columns taken from the result, limit and parameter definitions in
 * IntLayer. The inspection table has one row per inspection value. ToExcel and ToXML export
 * whatever DataSet holds, first dropping every all-null column except the three appliance columns,
 * and they change the tables in place for later exports.
 */
using Manager.IOUtils;
using Manager.Util;
using Manager.Util.Exceptions;
using ResourceDealer.Properties;
using System;
using Manager.Database;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Manager.Database.GUIDataHelper;
using Manager.Database.DataSets;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using Manager.Database.Interfaces;
using System.Text;

namespace Export.PATExport
{
    /// <summary>
    /// Exposes a fixed plugin name, a caption from the export resources and no license check; the
    /// export work is done by CreateDataSource, ToExcel and ToXML.
    /// </summary>
    public class PATExport : ExportPlugin
    {
        #region Properties

        public override string Name
        {
            get { return "PATExport"; }
        }

        public override string Caption
        {
            get { return ResourceDealer.Properties.Export.PATExport; }
        }

        public override bool IsLicenseCheckNeeded
        {
            get { return false; }
        }
        #endregion

        public PATExport() { }

        #region Private Vars

        //Prefixes for dynamic data
        private readonly string resultPrefix = "R_";
        /// <summary>
        /// Limit columns put the limit id between this prefix and the key, so id 7 with key "Max"
        /// gives the column "L_7_Max".
        /// </summary>
        private readonly string limitPrefix = "L_";
        /// <summary>
        /// Parameter columns share this prefix with colTestDate ("P_DateTime"), which is why the
        /// parameter loop checks for an existing column before adding one.
        /// </summary>
        private readonly string parameterPrefix = "P_";

        //general columns
        private readonly string StructurePath = "StructurePath";
        private readonly string MeasurementName = "MeasurementName";
        private readonly string InspectionName = "InspectionName";
        private readonly string ValueName = "ValueName";
        private readonly string StatusName = "StatusName";

        private readonly string colNameSerial = "Serial";
        private readonly string colNameInstrumentName = "InstrumentName";
        private readonly string colNameFwVersion = "FwVersion";

        /// <summary>
        /// This column is added before the parameter columns, so a parameter whose KeyStringName is
        /// "DateTime" maps onto it instead of creating a second column; its caption comes from the
        /// measurement parameter with id 1.
        /// </summary>
        private readonly string colTestDate = "P_DateTime";
        /// <summary>
        /// Together with ApplianceID and ApplianceName, this name is excluded from the empty-column
        /// removal in ToExcel and ToXML, so the appliance columns survive even when no row has a
        /// value; they exist only in the Measurements table.
        /// </summary>
        private readonly string InventiaryNumber = "InventaryNo";
        private readonly string ApplianceID = "ApplianceID";
        private readonly string ApplianceName = "ApplianceName";

        private readonly string colMeasurementComment = "MeasurementComment";
        private readonly string colStructureComment = "StructureComment";
        private readonly string colSequenceComment = "SequenceComment";
        private readonly string colInspectionComment = "InspectionComment";

        #endregion

        /// <summary>
        /// Saves the data set to an excel file and tries to open it afterwards.
        /// Columns without any value are removed, except the appliance columns.
        /// </summary>
        /// <param name="filepath">Full path of the excel file</param>
        public override void ToExcel(string filepath)
        {
            try
            {
                // The empty-column pass runs over both tables. A table with no rows makes All
                // return true for every column, so only its appliance columns, if any, remain.
                foreach (DataTable table in DataSet.Tables)
                {
                    // ToArray takes a snapshot of the columns first; removing from table.Columns
                    // while enumerating it directly would throw InvalidOperationException.
                    foreach (DataColumn column in table.Columns.Cast<DataColumn>().Where(x => !x.ColumnName.Equals(ApplianceID) && !x.ColumnName.Equals(ApplianceName) && !x.ColumnName.Equals(InventiaryNumber)).ToArray())
                    {
                        // A column is dropped only when every row holds null in it; a single
                        // filled cell keeps the column.
                        if (table.AsEnumerable().All(dr => dr.IsNull(column)))
                        {
                            table.Columns.Remove(column);
                        }
                    }
                }

                // CreateExcelDocument reports failure by returning false, which reaches the user
                // as the file-in-use message.
                if (!CreateExcelFile.CreateExcelDocument(DataSet, filepath))
                {
                    throw new MessageBoxException(Messages.FileIsInUse);
                }
            }
            catch (MessageBoxException ex)
            {
                // MessageBoxException is rethrown unwrapped so the caller can show its message;
                // every other exception is logged and wrapped below.
                throw ex;
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message, true);
                throw new Exception("Error on creating exxcel file", ex);
            }

            try
            {
                // Opening the file with its associated application is best effort: any failure
                // here is swallowed, since the file has already been written.
                System.Diagnostics.Process.Start(filepath);
            }
            catch
            {
                //just try to open
            }
        }

        /// <summary>
        /// Writes the data set to a xml file.
        /// Columns without any value are removed, except the appliance columns.
        /// </summary>
        /// <param name="filepath">Full path of the xml file</param>
        public override void ToXML(string filepath)
        {
            try
            {
                foreach (DataTable table in DataSet.Tables)
                {
                    foreach (DataColumn column in table.Columns.Cast<DataColumn>().Where(x => !x.ColumnName.Equals(ApplianceID) && !x.ColumnName.Equals(ApplianceName) && !x.ColumnName.Equals(InventiaryNumber)).ToArray())
                    {
                        if (table.AsEnumerable().All(dr => dr.IsNull(column)))
                        {
                            table.Columns.Remove(column);
                        }
                    }
                }

                // The in-use check runs after the column pass, so the DataSet has already lost its
                // empty columns when this throws.
                if (MFile.IsFileinUse(new FileInfo(filepath)))
                {
                    throw new MessageBoxException(Messages.FileIsInUse);
                }

                // WriteXml uses the table names and column names, not the captions, for the
                // elements it writes.
                DataSet.WriteXml(filepath);
            }
            catch (Exception ex)
            {
                // Unlike ToExcel, every exception, MessageBoxException included, is wrapped here,
                // so callers receive a plain Exception with the original as InnerException.
                throw new Exception("Error on creating xml file", ex);
            }
        }

        /// <summary>
        /// Replaces any previous DataSet; the Measurements table is added first and the Inspections
        /// table second, which fixes their order in DataSet.Tables.
        /// </summary>
        public override void CreateDataSource(ListTreeViewData datasource)
        {
            DataSet = new DataSet();
            DataSet.Tables.Add(createMeasurementTable(datasource));
            DataSet.Tables.Add(createInspectionTable(datasource));
        }

        /// <summary>
        /// Builds the Inspections table: structure path, comment columns, a combined inspection
        /// name, the value and three instrument columns, with one row per value of each inspection
        /// in the data source. Custom inspections are read through CustomInspectionBaseObject, all
        /// others through InspectionViewObject.
        /// </summary>
        private DataTable createInspectionTable(ListTreeViewData datasource)
        {
            DataTable tableResult = new DataTable();
            DataRow currentRow = null;
            try
            {
                tableResult.TableName = "Inspections";
                tableResult.BeginInit();
                DataColumn colStructurePath = new DataColumn(StructurePath);
                colStructurePath.Caption = Resources.StructurePath;
                DataColumn colStructureComment = new DataColumn(this.colStructureComment);
                colStructureComment.Caption = Resources.StructureComment;
                DataColumn colSequenceComment = new DataColumn(this.colSequenceComment);
                colSequenceComment.Caption = Resources.SequenceComment;
                DataColumn colInspectionName = new DataColumn(InspectionName);
                colInspectionName.Caption = Resources.InspectionName;
                DataColumn colInspectionComment = new DataColumn(this.colInspectionComment);
                colInspectionComment.Caption = Resources.InspectionComment;
                DataColumn colValue = new DataColumn(ValueName);
                colValue.Caption = Resources.Value;

                tableResult.Columns.Add(colStructurePath);
                tableResult.Columns.Add(colStructureComment);
                tableResult.Columns.Add(colSequenceComment);
                tableResult.Columns.Add(colInspectionName);
                tableResult.Columns.Add(colInspectionComment);
                tableResult.Columns.Add(colValue);
                    // Add instrument data
                DataColumn colName = new DataColumn(colNameInstrumentName);
                colName.Caption = Resources.Name;
                tableResult.Columns.Add(colName);
                DataColumn colSerial = new DataColumn(colNameSerial);
                colSerial.Caption = Resources.Serial;
                tableResult.Columns.Add(colSerial);
                DataColumn colFWVersion = new DataColumn(colNameFwVersion);
                colFWVersion.Caption = Resources.FWVersion;
                tableResult.Columns.Add(colFWVersion);

                // Only TVDInspection items are taken; other items in the list produce no row in
                // this table.
                IEnumerable<TVDInspection> inspections = datasource.Where(x => x is TVDInspection).Cast<TVDInspection>();

                tableResult.BeginLoadData();
                foreach (TVDInspection insp in inspections)
                {
                    // Reset per inspection so that an inspection yielding no rows skips the
                    // comment step instead of writing onto the previous inspection's row.
                    currentRow = null;
                    // Custom inspections are checked first and get their own object model; every
                    // other inspection goes through the InspectionViewObject branch.
                    if (insp is TVDCustomInspection)
                    {
                        CustomInspectionBaseObject cibo = new CustomInspectionBaseObject(insp);

                        foreach (IRowObject ro in cibo.Values)
                        {
                            // The cast requires every entry in cibo.Values to be a CIDRowObject;
                            // any other IRowObject throws InvalidCastException and aborts the
                            // whole table.
                            CIDRowObject ciroW = (CIDRowObject)ro;
                            currentRow = tableResult.NewRow();

                            currentRow[StructurePath] = datasource.GetStructurePath(insp.Id, false);
                            // The name joins the definition name, the path returned by
                            // CalculatePath for this row and the row name, with "//" placed before
                            // the row name.
                            currentRow[InspectionName] = cibo.CustomInspectionDefinition.Name + cibo.CalculatePath(ciroW) + "//" + ciroW.Name;
                            currentRow[ValueName] = ciroW.Value;

                            AddInstrumentDataToeRow(insp, currentRow);

                            tableResult.Rows.Add(currentRow);
                        }
                    }
                    else
                    {
                        InspectionViewObject iiobc = new InspectionViewObject(insp);

                        // OfType skips values that are not InspectionRowObject, so such values
                        // produce no row.
                        foreach (InspectionRowObject iiO in iiobc.Values.OfType<InspectionRowObject>())
                        {
                            currentRow = tableResult.NewRow();
                            currentRow[StructurePath] = datasource.GetStructurePath(insp.Id, false);
                            // For example, a definition caption "Visual" and an inspection caption
                            // "Housing" give "Visual//Housing".
                            currentRow[InspectionName] = iiobc.BaseInterlayerObjectDefinition.Caption + "//" + iiO.InspectionDefinition.Caption;
                            currentRow[ValueName] = iiO.Value;

                            AddInstrumentDataToeRow(insp, currentRow);

                            tableResult.Rows.Add(currentRow);
                        }
                    }
                    // currentRow still refers to the last row added for this inspection, so the
                    // comment columns below are written into that row only; earlier rows of the
                    // same inspection keep them null.
                    if (currentRow == null)
                        continue;
                    currentRow[colInspectionComment] = insp.Comment;
                    // When the owner is a TVDAutotest, its comment becomes the sequence comment
                    // and its own owner supplies the structure comment; otherwise the direct owner
                    // supplies the structure comment and the sequence comment stays null.
                    if (insp.ObjectOwner is TVDAutotest)
                    {
                        currentRow[colSequenceComment] = insp.ObjectOwner.Comment;
                        currentRow[colStructureComment] = insp.ObjectOwner.ObjectOwner.Comment;
                    }
                    else
                        currentRow[colStructureComment] = insp.ObjectOwner.Comment;
                }
                tableResult.EndInit();
                tableResult.EndLoadData();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tableResult;
        }

        /// <summary>
        /// Fills the three instrument columns of a row from GetInstrumentInfo. Instruments without
        /// a GuId are skipped; for each remaining one, AppendLine adds its serial, name and
        /// firmware version to the matching builder, so the three cells list the instruments in the
        /// same order, one line each. With no qualifying instruments all three builders stay empty.
        /// </summary>
        private void AddInstrumentDataToeRow(ITreeViewData insp, DataRow row)
        {
            StringBuilder sb_result_1 = new StringBuilder();
            StringBuilder sb_result_2 = new StringBuilder();
            StringBuilder sb_result_3 = new StringBuilder();

            List<Instrument> instruments = insp.GetInstrumentInfo();

            foreach (Instrument item in instruments)
            {
                if (string.IsNullOrEmpty(item.GuId))
                {
                    continue;
                }
                sb_result_1.AppendLine(item.Serial);
                sb_result_2.AppendLine(item.MIName);
                sb_result_3.AppendLine(item.FWVersion);
            }
            row[colNameSerial] = sb_result_1;
            row[colNameInstrumentName] = sb_result_2;
            row[colNameFwVersion] = sb_result_3;
        }

        /// <summary>
        /// Builds the Measurements table. The column set is fixed first: structure and comment
        /// columns, status, appliance columns, the test date, one column per result, limit and
        /// parameter definition in IntLayer, and the instrument columns. Each measurement-type item
        /// then gets one row whose dynamic cells are filled only where its stored value is
        /// non-empty and its id names a known definition.
        /// </summary>
        private DataTable createMeasurementTable(ListTreeViewData datasource)
        {
            DataTable tableResult = new DataTable();
            try
            {
                // The flat list is turned into a recursive collection so each measurement's
                // parents can be searched for its structure object; the using block disposes it
                // once all rows are built.
                using (RecursiveTreeViewdataCollection res = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(datasource, false))
                {
                    tableResult.TableName = "Measurements";

                    tableResult.BeginInit();

                    DataColumn colStructurePath = new DataColumn(StructurePath);
                    colStructurePath.Caption = Resources.StructurePath;
                    DataColumn colStructureComment = new DataColumn(this.colStructureComment);
                    colStructureComment.Caption = Resources.StructureComment;
                    DataColumn colSequenceComment = new DataColumn(this.colSequenceComment);
                    colSequenceComment.Caption = Resources.SequenceComment;
                    DataColumn colMeasurementName = new DataColumn(MeasurementName);
                    colMeasurementName.Caption = Resources.MeasurementName;
                    DataColumn colMeasurementComment = new DataColumn(this.colMeasurementComment);
                    colMeasurementComment.Caption = Resources.MeasurementComment;
                    DataColumn colStatusName = new DataColumn(StatusName);
                    colStatusName.Caption = Resources.Status;
                    DataColumn colApplianceID = new DataColumn(ApplianceID);
                    colApplianceID.Caption = Resources.ApplianceID;
                    DataColumn colApplianceName = new DataColumn(ApplianceName);
                    colApplianceName.Caption = Resources.ApplianceName;
                    DataColumn colInventaryNo = new DataColumn(InventiaryNumber);
                    colInventaryNo.Caption = Resources.InventoryNumber;

                    tableResult.Columns.Add(colStructurePath);
                    tableResult.Columns.Add(colStructureComment);
                    tableResult.Columns.Add(colSequenceComment);
                    tableResult.Columns.Add(colMeasurementName);
                    tableResult.Columns.Add(colMeasurementComment);
                    tableResult.Columns.Add(colStatusName);
                    tableResult.Columns.Add(colApplianceID);
                    tableResult.Columns.Add(colApplianceName);
                    tableResult.Columns.Add(colInventaryNo);

                    DataColumn colCreationDate = new DataColumn(colTestDate);
                    colCreationDate.Caption = IntLayer.MeasurementParameters.GetById(1).Caption;
                    if (!tableResult.Columns.Contains(colTestDate))
                        tableResult.Columns.Add(colCreationDate);

                    // Result columns are named "R_" plus the key. DataColumnCollection.Add throws
                    // DuplicateNameException for an existing name, and neither this loop nor the
                    // limit loop checks Contains first.
                    foreach (MeasurementResult measurementResult in IntLayer.MeasurementResults)
                    {
                        DataColumn colResult = new DataColumn(resultPrefix + measurementResult.KeyStringName);
                        colResult.Caption = measurementResult.Caption;
                        tableResult.Columns.Add(colResult);
                    }
                    foreach (MeasurementResultLimit measurementLimit in IntLayer.MeasurementResultLimits)
                    {
                        DataColumn colLimit = new DataColumn(limitPrefix + measurementLimit.Id.ToString() + "_" + measurementLimit.KeyStringName);
                        colLimit.Caption = measurementLimit.Caption;
                        tableResult.Columns.Add(colLimit);
                    }
                    foreach (MeasurementParameter measurementParameter in IntLayer.MeasurementParameters)
                    {
                        DataColumn colParameter = new DataColumn(parameterPrefix + measurementParameter.KeyStringName);
                        colParameter.Caption = measurementParameter.Caption;
                        // This check keeps a parameter keyed "DateTime" from clashing with the
                        // test date column and skips a repeated key in the parameter list.
                        if (!tableResult.Columns.Contains(parameterPrefix + measurementParameter.KeyStringName))
                            tableResult.Columns.Add(colParameter);
                    }
                    DataColumn colName = new DataColumn(colNameInstrumentName);
                    colName.Caption = Resources.Name;
                    tableResult.Columns.Add(colName);
                    DataColumn colSerial = new DataColumn(colNameSerial);
                    colSerial.Caption = Resources.Serial;
                    tableResult.Columns.Add(colSerial);
                    DataColumn colFWVersion = new DataColumn(colNameFwVersion);
                    colFWVersion.Caption = Resources.FWVersion;
                    tableResult.Columns.Add(colFWVersion);

                    // Every item with IsMeasurementType gets a row; the type checks below decide
                    // which extra cells are filled.
                    IEnumerable<ITreeViewData> measurements = datasource.Where(x => x.IsMeasurementType);

                    tableResult.BeginLoadData();
                    foreach (ITreeViewData meas in measurements)
                    {
                        DataRow currentRow = tableResult.NewRow();

                        currentRow[StructurePath] = datasource.GetStructurePath(meas.Id, false);
                        currentRow[MeasurementName] = meas.Name;
                        currentRow[StatusName] = meas.Status.Caption;

                        //Get Device Infos
                        PropertyParameterCollection co = new TreeViewDataMask(res.FindById(meas.Id).Parents.FirstOrDefault(x => x.iTVD is TVDStructureObject)?.iTVD)?.GetParameterCollection();
                        // Device data comes from the parameter collection of the first parent that
                        // is a TVDStructureObject: parameter definitions 194, 195 and 193 fill the
                        // appliance ID, appliance name and inventory number. When the collection
                        // is null or a parameter is absent, the cell is set to null.
                        currentRow[ApplianceID] = co?.FirstOrDefault(x => x.ParameterDefinition.Id == 194)?.Value;
                        currentRow[ApplianceName] = co?.FirstOrDefault(x => x.ParameterDefinition.Id == 195)?.Value;
                        currentRow[InventiaryNumber] = co?.FirstOrDefault(x => x.ParameterDefinition.Id == 193)?.Value;

                        // Custom inspections and other inspections only contribute the test date,
                        // formatted with MDateTime.GetSolrerelFormat, or an empty string when it
                        // has no value; their result, limit, parameter and instrument cells stay
                        // null.
                        if (meas is TVDCustomInspection)
                        {
                            CustomInspectionBaseObject ciobj = new CustomInspectionBaseObject(meas);
                            currentRow[colTestDate] = ciobj.TestDate.HasValue ? MDateTime.GetSolrerelFormat(ciobj.TestDate) : "";
                        }
                        else if (meas is TVDInspection)
                        {
                            InspectionViewObject ciobj = new InspectionViewObject(meas);
                            currentRow[colTestDate] = ciobj.TestDate.HasValue ? MDateTime.GetSolrerelFormat(ciobj.TestDate) : "";
                        }
                        else if (meas is TVDMeasurement)
                        {
                            // Results, limits and parameters are read from the measurement's XML
                            // as pairs of definition id and value.
                            IEnumerable<Tuple<int, string>> outerresult = TreeViewDataHelper.GetResultsFromMeasurementsXML(meas as TVDMeasurement);
                            IEnumerable<Tuple<int, string>> outerlimit = TreeViewDataHelper.GetLimitsFromMeasurementsXML(meas as TVDMeasurement);
                            IEnumerable<Tuple<int, string>> outerparameter = TreeViewDataHelper.GetParametersFromMeasurementsXML(meas as TVDMeasurement);

                            foreach (Tuple<int, string> item in outerresult)
                            {
                                // Pairs with an empty value or an id unknown to
                                // IntLayer.MeasurementResults are skipped; a known id with value
                                // "230" lands in the column "R_" plus that result's KeyStringName.
                                if (string.IsNullOrEmpty(item.Item2))
                                    continue;
                                if (IntLayer.MeasurementResults.GetById(item.Item1) == null)
                                    continue;
                                currentRow[resultPrefix + IntLayer.MeasurementResults.GetById(item.Item1).KeyStringName] = item.Item2;
                            }
                            MeasurementResultLimit limit = null;

                            foreach (Tuple<int, string> item in outerlimit)
                            {
                                // The limit is looked up once and reused for the column name,
                                // which has to match the "L_" + id + "_" + key pattern used when
                                // the columns were created.
                                limit = IntLayer.MeasurementResultLimits.GetById(item.Item1);
                                if (string.IsNullOrEmpty(item.Item2) || limit == null)
                                    continue;
                                currentRow[limitPrefix + limit.Id.ToString() + "_" + limit.KeyStringName] = item.Item2;
                            }

                            foreach (Tuple<int, string> item in outerparameter)
                            {
                                if (string.IsNullOrEmpty(item.Item2))
                                    continue;
                                if (IntLayer.MeasurementParameters.GetById(item.Item1) == null)
                                    continue;
                                // A parameter keyed "DateTime" writes into the test date column
                                // here, since both names are "P_DateTime".
                                currentRow[parameterPrefix + IntLayer.MeasurementParameters.GetById(item.Item1).KeyStringName] = item.Item2;

                            }

                            // Instrument cells are built the same way as in
                            // AddInstrumentDataToeRow, but in this table only TVDMeasurement items
                            // get them.
                            StringBuilder sb_result_1 = new StringBuilder();
                            StringBuilder sb_result_2 = new StringBuilder();
                            StringBuilder sb_result_3 = new StringBuilder();

                            List<Instrument> instruments = meas.GetInstrumentInfo();

                            foreach (Instrument item in instruments)
                            {
                                if (string.IsNullOrEmpty(item.GuId))
                                {
                                    continue;
                                }
                                sb_result_1.AppendLine(item.Serial);
                                sb_result_2.AppendLine(item.MIName);
                                sb_result_3.AppendLine(item.FWVersion);
                            }
                            currentRow[colNameSerial] = sb_result_1;
                            currentRow[colNameInstrumentName] = sb_result_2;
                            currentRow[colNameFwVersion] = sb_result_3;
                        }
                        // The comment columns follow the same owner rule as in the Inspections
                        // table, but here every row receives them because each measurement
                        // produces exactly one row.
                        currentRow[colMeasurementComment] = meas.Comment;
                        if (meas.ObjectOwner is TVDAutotest)
                        {
                            currentRow[colSequenceComment] = meas.ObjectOwner.Comment;
                            currentRow[colStructureComment] = meas.ObjectOwner.ObjectOwner.Comment;
                        }
                        else
                            currentRow[colStructureComment] = meas.ObjectOwner.Comment;

                        tableResult.Rows.Add(currentRow);
                    }
                    tableResult.EndInit();
                    tableResult.EndLoadData();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tableResult;
        }
    }
}
