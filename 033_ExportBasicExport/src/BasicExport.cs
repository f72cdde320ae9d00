/*
 * Turns a ListTreeViewData selection into a DataSet with two tables and writes that DataSet to an
 * Excel or XML file. CreateDataSource must run first. It replaces DataSet with a "Measurements"
 * table and an "Inspections" table. The Measurements table has one row per item whose
 * IsMeasurementType is true, with columns built from the result, limit and parameter definitions
 * in InterLayer.InterLayer.IntLayer. The Inspections table has one row per value of each
 * TVDInspection. Both builders fill the same comment columns from the item and its owners. ToExcel
 * and ToXML then remove every column that is null in all rows of its table, changing the shared
 * DataSet in place before writing it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using InterLayer.Measurements.DataSets.Limits;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.IOUtils;
using Manager.Util;
using Manager.Util.Exceptions;
using ResourceDealer.Properties;

namespace Export.BasicExport
{
    /// <summary>
    /// Export plugin that fills the inherited DataSet in CreateDataSource and exports it through
    /// the ToExcel and ToXML overrides.
    /// </summary>
    public class BasicExport : Export.ExportPlugin
    {
        public override string Name => "BasicExport";
        public override string Caption => ResourceDealer.Properties.Export.BasicExport;
        /// <summary>
        /// The three prefixes keep the dynamic column names apart. For example, a result and a
        /// parameter that both have the key "Voltage" become the separate columns "R_Voltage" and
        /// "P_Voltage".
        /// </summary>
        private readonly string resultPrefix = "R_";
        private readonly string limitPrefix = "L_";
        private readonly string parameterPrefix = "P_";
        private readonly string StructurePath = "StructurePath";
        private readonly string MeasurementName = "MeasurementName";
        private readonly string InspectionName = "InspectionName";
        private readonly string ValueName = "ValueName";
        private readonly string StatusName = "StatusName";
        private readonly string colNameSerial = "Serial";
        private readonly string colNameInstrumentName = "InstrumentName";
        private readonly string colNameFwVersion = "FwVersion";
        /// <summary>
        /// This name carries the parameter prefix. The parameter loop in createMeasurementTable
        /// checks whether a name is already present, so a parameter whose KeyStringName is
        /// "DateTime" shares this column instead of adding a second one.
        /// </summary>
        private readonly string colTestDate = "P_DateTime";
        /// <summary>
        /// These strings are the column names written to the output. Changing one changes the
        /// exported Excel header and the XML element name.
        /// </summary>
        private readonly string colMeasurementComment = "MeasurmentComment";
        private readonly string colInspectionComment = "InspectionComment";
        private readonly string colStructureComment = "StructureComment";
        private readonly string colSequenceComment = "SequenceComment";

        public override bool IsLicenseCheckNeeded => false;
        public BasicExport() : base() { }

        public override void ToExcel(string filepath)
        {
            try
            {
                // ToArray takes a snapshot of the columns, so removing a column inside the loop
                // does not change the collection being iterated. A table with no rows passes All
                // for every column and loses all of its columns.
                foreach (DataTable tbl in DataSet.Tables)
                    foreach (DataColumn col in tbl.Columns.Cast<DataColumn>().ToArray())
                        if (tbl.AsEnumerable().All(dr => dr.IsNull(col)))
                            tbl.Columns.Remove(col);
                // A false return is reported to the user as the file being in use.
                bool createResult = CreateExcelFile.CreateExcelDocument(DataSet, filepath);
                if (!createResult)
                    throw new MessageBoxException(ResourceDealer.Properties.Messages.FileIsInUse);
            }
            catch (MessageBoxException ex)
            {
                // MessageBoxException is caught first so the user message reaches the caller
                // without being logged or wrapped by the general handler below.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and then wrapped, with the original kept as the
                // inner exception.
                MLogger.WriteError(ex.Message, true);
                throw new Exception("Error on creating exxcel file", ex);
            }
            try
            {
                // Opens the finished file with its associated program. Any failure here is ignored
                // because the file has already been written.
                System.Diagnostics.Process.Start(filepath);
            }
            catch
            {
            }
        }

        public override void ToXML(string filepath)
        {
            try
            {
                // Same pruning as in ToExcel. Calling both exports on one DataSet works on the
                // already pruned tables.
                foreach (DataTable tbl in DataSet.Tables)
                    foreach (DataColumn col in tbl.Columns.Cast<DataColumn>().ToArray())
                        if (tbl.AsEnumerable().All(dr => dr.IsNull(col)))
                            tbl.Columns.Remove(col);

                // Unlike ToExcel, the catch below wraps every exception, this MessageBoxException
                // included, in a plain Exception.
                if (MFile.IsFileinUse(new FileInfo(filepath)))
                    throw new MessageBoxException(ResourceDealer.Properties.Messages.FileIsInUse);

                // WriteXml writes every table of the DataSet into a single file, using the table
                // and column names as element names.
                DataSet.WriteXml(filepath);
            }
            catch (Exception ex)
            {
                throw new Exception("Error on creating xml file", ex);
            }
        }
        /// <summary>
        /// Must run before ToExcel or ToXML, because both methods read the DataSet built here. The
        /// previous DataSet is discarded, and Measurements is added first, so it comes before
        /// Inspections in the output.
        /// </summary>
        public override void CreateDataSource(ListTreeViewData datasource)
        {
            DataSet = new DataSet();
            this.DataSet.Tables.Add(createMeasurementTable(datasource));
            this.DataSet.Tables.Add(createInspectionTable(datasource));
        }
        /// <summary>
        /// Builds the Inspections table with one row per value of each TVDInspection in the source.
        /// Inspections with no values add no rows.
        /// </summary>
        private DataTable createInspectionTable(ListTreeViewData datasource)
        {
            DataTable tbl = new DataTable();
            DataRow row = null;
            try
            {
                tbl.TableName = "Inspections";
                tbl.BeginInit();
                DataColumn colStructurePath = new DataColumn(StructurePath);
                colStructurePath.Caption = ResourceDealer.Properties.Resources.StructurePath;
                DataColumn colStructureComment = new DataColumn(this.colStructureComment);
                colStructureComment.Caption = ResourceDealer.Properties.Resources.StructureComment;
                DataColumn colSequenceComment = new DataColumn(this.colSequenceComment);
                colSequenceComment.Caption = ResourceDealer.Properties.Resources.SequenceComment;
                DataColumn colMeasurementName = new DataColumn(InspectionName);
                colMeasurementName.Caption = ResourceDealer.Properties.Resources.InspectionName;
                DataColumn colInspectioncomment = new DataColumn(this.colInspectionComment);
                colInspectioncomment.Caption = ResourceDealer.Properties.Resources.InspectionComment;
                DataColumn colValue = new DataColumn(ValueName);
                colValue.Caption = ResourceDealer.Properties.Resources.Value;

                tbl.Columns.Add(colStructurePath);
                tbl.Columns.Add(colStructureComment);
                tbl.Columns.Add(colSequenceComment);
                tbl.Columns.Add(colMeasurementName);
                tbl.Columns.Add(colInspectioncomment);
                tbl.Columns.Add(colValue);

                #region Instrumente
                DataColumn colInstrumentName = new DataColumn(colNameInstrumentName);
                colInstrumentName.Caption = ResourceDealer.Properties.Resources.Name;
                tbl.Columns.Add(colInstrumentName);

                DataColumn colSerial = new DataColumn(colNameSerial);
                colSerial.Caption = ResourceDealer.Properties.Resources.Serial;
                tbl.Columns.Add(colSerial);

                DataColumn colFWVersion = new DataColumn(colNameFwVersion);
                colFWVersion.Caption = ResourceDealer.Properties.Resources.FWVersion;
                tbl.Columns.Add(colFWVersion);
                #endregion

                // Only TVDInspection items are used. Those that are also TVDCustomInspection take
                // the custom branch below.
                IEnumerable<TVDInspection> insps = datasource.Where(x => x is TVDInspection).Cast<TVDInspection>();

                tbl.BeginLoadData();
                foreach (TVDInspection tVDInspection in insps)
                {
                    // Records where this inspection's rows start, so the comment loop below
                    // touches only rows added in this pass.
                    int firstRow = tbl.Rows.Count;
                    if (tVDInspection is TVDCustomInspection)
                    {
                        CustomInspectionBaseObject inspObj = new CustomInspectionBaseObject(tVDInspection);

                        foreach (CIDRowObject cidRow in inspObj.Values)
                        {
                            row = tbl.NewRow();

                            // Custom rows add the value name after "//" to both the path and the
                            // name. For example, definition "Check" and value "Length" give the
                            // InspectionName "Check//Length", and the path likewise ends in
                            // "//Length".
                            row[StructurePath] = datasource.GetStructurePath(tVDInspection.Id, false) + "//" + cidRow.Name;
                            row[InspectionName] = inspObj.CustomInspectionDefinition.Name + "//" + cidRow.Name;
                            row[ValueName] = cidRow.Value;
                            AddInstrumentDataToeRow(tVDInspection, row);
                            tbl.Rows.Add(row);
                        }
                    }
                    else
                    {
                        InspectionViewObject inspObj = new InspectionViewObject(tVDInspection);

                        // OfType skips any value that is not an InspectionRowObject, so such
                        // values produce no row.
                        foreach (InspectionRowObject cidRow in inspObj.Values.OfType<InspectionRowObject>())
                        {
                            row = tbl.NewRow();

                            // Standard rows share the plain structure path. They are told apart by
                            // InspectionName, which joins the object definition caption and the
                            // row definition caption with "//".
                            row[StructurePath] = datasource.GetStructurePath(tVDInspection.Id, false);
                            row[InspectionName] = inspObj.BaseInterlayerObjectDefinition.Caption + "//" + cidRow.InspectionDefinition.Caption;
                            row[ValueName] = cidRow.Value;
                            AddInstrumentDataToeRow(tVDInspection, row);
                            tbl.Rows.Add(row);
                        }
                    }
                    // Runs after the row loop and writes the comments to every row added for this
                    // inspection. If Values is empty, no row is written.
                    for (int i = firstRow; i < tbl.Rows.Count; i++)
                    {
                        row = tbl.Rows[i];
                        row[colInspectioncomment] = tVDInspection.Comment;
                        // Under a TVDAutotest, the direct owner supplies the sequence comment and
                        // its owner supplies the structure comment. Otherwise the direct owner is
                        // treated as the structure, and the sequence cell stays null.
                        if (tVDInspection.ObjectOwner is TVDAutotest)
                        {
                            row[colSequenceComment] = tVDInspection.ObjectOwner.Comment;
                            row[colStructureComment] = tVDInspection.ObjectOwner.ObjectOwner.Comment;
                        }
                        else
                        {
                            row[colStructureComment] = tVDInspection.ObjectOwner.Comment;
                        }
                    }
                }
                tbl.EndInit();
                tbl.EndLoadData();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tbl;
        }

        /// <summary>
        /// Writes one line per instrument into each of the three instrument cells. Instruments with
        /// a null or empty GuId are skipped. Every kept instrument appends to all three builders,
        /// so line n of the serial, name and firmware cells belongs to the same instrument.
        /// </summary>
        private void AddInstrumentDataToeRow(ITreeViewData insp, DataRow row)
        {
            StringBuilder sbSNr = new StringBuilder();
            StringBuilder sbName = new StringBuilder();
            StringBuilder sbFw = new StringBuilder();

            foreach (Instrument instrument in insp.GetInstrumentInfo())
            {
                if (!string.IsNullOrEmpty(instrument.GuId))
                {
                    sbSNr.AppendLine(instrument.Serial);
                    sbName.AppendLine(instrument.MIName);
                    sbFw.AppendLine(instrument.FWVersion);
                }
            }

            row[colNameSerial] = sbSNr;
            row[colNameInstrumentName] = sbName;
            row[colNameFwVersion] = sbFw;
        }

        /// <summary>
        /// Builds the Measurements table with one row per measurement-type item. It has fixed
        /// columns, a test date column, and one column per result, limit and parameter definition.
        /// </summary>
        private DataTable createMeasurementTable(ListTreeViewData datasource)
        {
            DataTable tbl = new DataTable();

            try
            {
                tbl.TableName = "Measurements";
                tbl.BeginInit();
                DataColumn colStructurePath = new DataColumn(StructurePath);
                colStructurePath.Caption = ResourceDealer.Properties.Resources.StructurePath;
                DataColumn colStructureComment = new DataColumn(this.colStructureComment);
                colStructureComment.Caption = ResourceDealer.Properties.Resources.StructureComment;
                DataColumn colSequenceComment = new DataColumn(this.colSequenceComment);
                colSequenceComment.Caption = ResourceDealer.Properties.Resources.SequenceComment;
                DataColumn colMeasurementName = new DataColumn(MeasurementName);
                colMeasurementName.Caption = ResourceDealer.Properties.Resources.MeasurementName;
                DataColumn colMeasurmentcomment = new DataColumn(this.colMeasurementComment);
                colMeasurmentcomment.Caption = ResourceDealer.Properties.Resources.MeasurementComment;
                DataColumn colStatus = new DataColumn(StatusName);
                colStatus.Caption = ResourceDealer.Properties.Resources.Status;

                tbl.Columns.Add(colStructurePath);
                tbl.Columns.Add(colStructureComment);
                tbl.Columns.Add(colSequenceComment);
                tbl.Columns.Add(colMeasurementName);
                tbl.Columns.Add(colMeasurmentcomment);
                tbl.Columns.Add(colStatus);

                #region Results
                DataColumn colTestDate = new DataColumn(this.colTestDate);
                // The caption comes from the measurement parameter with id 1.
                colTestDate.Caption = InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(1).Caption;
                if (!tbl.Columns.Contains(this.colTestDate))
                    tbl.Columns.Add(colTestDate);

                // Adds one column per result definition, named with the R_ prefix and the
                // KeyStringName. Two definitions with the same key would make Columns.Add throw a
                // DuplicateNameException.
                foreach (var item in InterLayer.InterLayer.IntLayer.MeasurementResults)
                {
                    DataColumn colResults = new DataColumn(resultPrefix + item.KeyStringName);
                    colResults.Caption = item.Caption;
                    tbl.Columns.Add(colResults);
                }
                #endregion

                #region Limits
                foreach (var item in InterLayer.InterLayer.IntLayer.MeasurementResultLimits)
                {
                    // Limit names also include the Id. For example, Id 7 with key "Max" gives
                    // "L_7_Max", so two limits that share a key still get separate columns.
                    DataColumn colLimits = new DataColumn(limitPrefix + item.Id.ToString() + "_" + item.KeyStringName);
                    colLimits.Caption = item.Caption;
                    tbl.Columns.Add(colLimits);
                }
                #endregion

                #region Parameter
                foreach (var item in InterLayer.InterLayer.IntLayer.MeasurementParameters)
                {
                    DataColumn colParameter = new DataColumn(parameterPrefix + item.KeyStringName);
                    colParameter.Caption = item.Caption;
                    // Parameters whose prefixed name already exists, such as P_DateTime added
                    // above, are not added again, and their values go into the existing column.
                    if (!tbl.Columns.Contains(parameterPrefix + item.KeyStringName))
                        tbl.Columns.Add(colParameter);
                }
                #endregion

                #region Instrumente
                DataColumn colInstrumentName = new DataColumn(colNameInstrumentName);
                colInstrumentName.Caption = ResourceDealer.Properties.Resources.Name;
                tbl.Columns.Add(colInstrumentName);

                DataColumn colSerial = new DataColumn(colNameSerial);
                colSerial.Caption = ResourceDealer.Properties.Resources.Serial;
                tbl.Columns.Add(colSerial);

                DataColumn colFWVersion = new DataColumn(colNameFwVersion);
                colFWVersion.Caption = ResourceDealer.Properties.Resources.FWVersion;
                tbl.Columns.Add(colFWVersion);
                #endregion


                // Branches by type. TVDCustomInspection is tested before TVDInspection, so an item
                // that matches both takes the custom branch. Only TVDMeasurement items get result,
                // limit, parameter and instrument values.
                IEnumerable<ITreeViewData> measurements = datasource.Where(x => x.IsMeasurementType);

                tbl.BeginLoadData();
                foreach (ITreeViewData tVDmea in measurements)
                {
                    DataRow row = tbl.NewRow();

                    row[StructurePath] = datasource.GetStructurePath(tVDmea.Id, false);
                    row[MeasurementName] = tVDmea.Name;
                    row[StatusName] = tVDmea.Status.Caption;

                    if (tVDmea is TVDCustomInspection)
                    {
                        CustomInspectionBaseObject inspObj = new CustomInspectionBaseObject(tVDmea);
                        // A missing test date is written as an empty string, so the column is not
                        // all-null for this row.
                        row[this.colTestDate] = inspObj.TestDate.HasValue ? MDateTime.GetSolrerelFormat(inspObj.TestDate) : "";
                    }
                    else if (tVDmea is TVDInspection)
                    {
                        InspectionViewObject customInspectionObject = new InspectionViewObject(tVDmea);

                        row[this.colTestDate] = customInspectionObject.TestDate.HasValue ? MDateTime.GetSolrerelFormat(customInspectionObject.TestDate) : "";
                    }
                    else if (tVDmea is TVDMeasurement)
                    {
                        // Each helper returns (definition id, value) pairs read from the
                        // measurement.
                        IEnumerable<Tuple<int, string>> results = TreeViewDataHelper.GetResultsFromMeasurementsXML(tVDmea as TVDMeasurement);
                        IEnumerable<Tuple<int, string>> limites = TreeViewDataHelper.GetLimitsFromMeasurementsXML(tVDmea as TVDMeasurement);
                        IEnumerable<Tuple<int, string>> parameter = TreeViewDataHelper.GetParametersFromMeasurementsXML(tVDmea as TVDMeasurement);

                        foreach (var item in results)
                        {
                            // A pair is written only when its value is non-empty and its id
                            // resolves to a result definition. Pairs with an unknown id are
                            // dropped instead of adding a column.
                            if (!string.IsNullOrEmpty(item.Item2) && InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(item.Item1) != null)
                                row[resultPrefix + InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(item.Item1).KeyStringName] = item.Item2;
                        }

                        MeasurementResultLimit mrl = null;
                        // Works like the result loop. The column name is rebuilt from the limit's
                        // Id and key, so it matches the name created while the table was built.
                        foreach (var item in limites)
                        {
                            mrl = InterLayer.InterLayer.IntLayer.MeasurementResultLimits.GetById(item.Item1);
                            if (!string.IsNullOrEmpty(item.Item2) && InterLayer.InterLayer.IntLayer.MeasurementResultLimits.GetById(item.Item1) != null)
                                row[limitPrefix + mrl.Id.ToString() + "_" + mrl.KeyStringName] = item.Item2;
                        }

                        foreach (var item in parameter)
                        {
                            if (!string.IsNullOrEmpty(item.Item2) && InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(item.Item1) != null)
                                row[parameterPrefix + InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(item.Item1).KeyStringName] = item.Item2;
                        }

                        // Same instrument logic as AddInstrumentDataToeRow, applied only here.
                        // Inspection-type rows in this table leave the instrument columns null.
                        StringBuilder sbSNr = new StringBuilder();
                        StringBuilder sbName = new StringBuilder();
                        StringBuilder sbFw = new StringBuilder();

                        foreach (Instrument instrument in tVDmea.GetInstrumentInfo())
                        {
                            if (!string.IsNullOrEmpty(instrument.GuId))
                            {
                                sbSNr.AppendLine(instrument.Serial);
                                sbName.AppendLine(instrument.MIName);
                                sbFw.AppendLine(instrument.FWVersion);
                            }
                        }

                        row[colNameSerial] = sbSNr;
                        row[colNameInstrumentName] = sbName;
                        row[colNameFwVersion] = sbFw;
                    }
                    // Comments are set for every item type after the type-specific branches. The
                    // owner rule is the same as in createInspectionTable.
                    row[this.colMeasurementComment] = tVDmea.Comment;
                    if (tVDmea.ObjectOwner is Manager.Database.TVDAutotest)
                    {
                        row[this.colSequenceComment] = tVDmea.ObjectOwner.Comment;
                        row[this.colStructureComment] = tVDmea.ObjectOwner.ObjectOwner.Comment;
                    }
                    else
                    {
                        row[this.colStructureComment] = tVDmea.ObjectOwner.Comment;
                    }
                    // Each row is added only after all its cells are set. An exception part-way
                    // through leaves that row out and propagates out of the method.
                    tbl.Rows.Add(row);
                }
                tbl.EndInit();
                tbl.EndLoadData();
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return tbl;
        }

    }
}
