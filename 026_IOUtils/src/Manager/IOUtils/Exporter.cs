/*
 * Builds a DataSet with two tables, "Measurements" then "Inspections", from tree-view data, and
 * writes it as an Excel workbook or an XML file. The constructor that takes ListTreeViewData fills
 * the DataSet once. ToExcel and ToXML then remove every column that is null in all rows before
 * writing, which changes the shared DataSet in place. The measurement table gets one column for
 * each result, limit and parameter definition known to IntLayer. Values read from each
 * measurement's XML are placed into those columns by the same prefixed names. With the
 * parameterless constructor, the DataSet property must be set before either export runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using InterLayer.BaseClasses;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using ResourceDealer.Properties;

namespace Manager.IOUtils
{
    public class Exporter
    {
        DataSet dataSet;
        /// <summary>
        /// Prefixes keep the generated columns apart from each other and from the fixed ones. For
        /// example, a result key "Temp" becomes "R_Temp" and a parameter key "Temp" becomes
        /// "P_Temp".
        /// </summary>
        private readonly string resultPrefix = "R_";
        private readonly string limitPrefix = "L_";
        private readonly string parameterPrefix = "P_";

        /// <summary>
        /// These strings are used both as DataColumn names and as row indexers, so a column and
        /// every write to it depend on the same value.
        /// </summary>
        private readonly string StructurePath = "StructurePath";
        private readonly string MeasurementName = "MeasurementName";
        private readonly string InspectionName = "InspectionName";
        private readonly string ValueName = "ValueName";
        private readonly string StatusName = "StatusName";

        /// <summary>
        /// The three instrument columns close both tables and are filled per row from the node's
        /// instrument list.
        /// </summary>
        private readonly string colNameSerial = "Serial";
        private readonly string colNameInstrumentName = "InstrumentName";
        private readonly string colNameFwVersion = "FwVersion";

        public Exporter() { }


        public Exporter(ListTreeViewData data)
        {
            this.dataSet = createDataTable(data);
        }


        public DataSet DataSet
        { get { return dataSet; } set { dataSet = value; } }





        /// <summary>
        /// Errors while pruning or writing are wrapped with the original as the inner exception. A
        /// failure to open the finished file is ignored, so the export still counts as done.
        /// </summary>
        public void ToExcel(string filepath)
        {
            try
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    // ToArray takes a snapshot of the columns, because removing a column while
                    // enumerating table.Columns directly would throw.
                    foreach (var column in table.Columns.Cast<DataColumn>().ToArray())
                    {
                        // All returns true on an empty sequence, so a table with no rows loses
                        // every column before it is written.
                        if (table.AsEnumerable().All(dr => dr.IsNull(column)))
                        {
                            table.Columns.Remove(column);
                        }
                    }
                }

                CreateExcelFile.CreateExcelDocument(dataSet, filepath);
            }
            catch (Exception ex) { throw new Exception("Error on creating exxcel file", ex); }
            try
            {
                // Passing a file path to Process.Start opens it with the application associated
                // with its extension.
                System.Diagnostics.Process.Start(filepath);
            }
            catch { }

        }

        /// <summary>
        /// Opens fileName with its associated application and swallows any failure, the same as the
        /// final step of ToExcel.
        /// </summary>
        private void ExcelDocViewer(string fileName)
        {
            try
            {
                System.Diagnostics.Process.Start(fileName);
            }
            catch
            { }
        }
        /// <summary>
        /// Uses the same pruning as ToExcel. WriteXml with only a path writes data without schema,
        /// so column names become element names and captions are not written.
        /// </summary>
        public void ToXML(string filepath)
        {
            try
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    foreach (var column in table.Columns.Cast<DataColumn>().ToArray())
                    {
                        if (table.AsEnumerable().All(dr => dr.IsNull(column)))
                        {
                            table.Columns.Remove(column);
                        }
                    }
                }
                dataSet.WriteXml(filepath);
            }
            catch (Exception ex) { throw new Exception("Error on creating xml file", ex); }
        }

        /// <summary>
        /// The Measurements table is added before the Inspections table, which fixes their order in
        /// the output.
        /// </summary>
        private DataSet createDataTable(ListTreeViewData datasource)
        {
            var dataSet = new DataSet()
            {
                Tables =
    {

        createMeasurementTable(datasource),
        createInspectionTable(datasource)
    }
            };
            return dataSet;
        }

        /// <summary>
        /// Adds one row per value of each inspection node, not one row per node.
        /// </summary>
        private DataTable createInspectionTable(ListTreeViewData datasource)
        {
            DataTable datatable = new DataTable();
            DataRow _row = null;

            try
            {
                datatable.TableName = "Inspections";
                datatable.BeginInit();

                DataColumn colStructurePath = new DataColumn(StructurePath);
                // The column name stays a fixed key for row access, while the caption carries the
                // localized header text.
                colStructurePath.Caption = Resources.StructurePath;

                DataColumn colInspectionName = new DataColumn(InspectionName);
                colInspectionName.Caption = Resources.InspectionName;

                DataColumn colValueName = new DataColumn(ValueName);
                colValueName.Caption = Resources.Value;

                datatable.Columns.Add(colStructurePath);
                datatable.Columns.Add(colInspectionName);
                datatable.Columns.Add(colValueName);

                DataColumn colInstrumentName = new DataColumn(colNameInstrumentName);
                colInstrumentName.Caption = Resources.Name;
                datatable.Columns.Add(colInstrumentName);

                DataColumn colSerial = new DataColumn(colNameSerial);
                colSerial.Caption = Resources.Serial;
                

                datatable.Columns.Add(colSerial);

                DataColumn colFWV = new DataColumn(colNameFwVersion);
                colFWV.Caption = Resources.FWVersion;

                datatable.Columns.Add(colFWV);



                var inspections = datasource.Where(x => x is TVDInspection).Cast<TVDInspection>();
                datatable.BeginLoadData();
                foreach (var treeViewInsp in inspections)
                {
                    // Custom inspections take a separate path that builds rows from their row
                    // objects. These rows also get the value name appended to the structure path,
                    // so a path "Site" and value "Depth" give "Site//Depth".
                    if (treeViewInsp is TVDCustomInspection)
                    {
                        CustomInspectionBaseObject ce = new CustomInspectionBaseObject(treeViewInsp);
                        foreach (var cie in ce.Values)
                        {
                            // A value that is not a CIDRowObject throws InvalidCastException,
                            // which leaves the method through the catch below.
                            var value = (CIDRowObject) cie;
                            _row = datatable.NewRow();

                            _row[StructurePath] =
                                datasource.GetStructurePath(treeViewInsp.Id, false) + "//" + value.Name;
                            _row[InspectionName] =
                                ce.CustomInspectionDefinition.Name + "//" + value.Name;
                            _row[ValueName] = value.Value;

                            AddInstrumentDataToeRow(treeViewInsp, _row);

                            datatable.Rows.Add(_row);
                        }
                    }
                    else
                    {
                        InspectionViewObject ii = new InspectionViewObject(treeViewInsp);
                        foreach (InspectionViewObject inspIl in ii.Values)
                        {
                            _row = datatable.NewRow();

                            _row[StructurePath] = datasource.GetStructurePath(treeViewInsp.Id, false);
                            // The inspection name joins the parent caption and the child caption
                            // with "//", so each child value gets its own row that can be told
                            // apart.
                            _row[InspectionName] = ii.BaseInterlayerObjectDefinition.Caption + "//" +
                                                   inspIl.BaseInterlayerObjectDefinition.Caption;
                            _row[ValueName] = inspIl.Value;

                            AddInstrumentDataToeRow(treeViewInsp, _row);

                            datatable.Rows.Add(_row);
                        }
                    }
                }


                // Closes the BeginInit and BeginLoadData calls above. BeginLoadData suspends
                // notifications, index upkeep and constraints while rows are added.
                datatable.EndInit();
                datatable.EndLoadData();


            }
            catch (Exception _ex)
            {
                throw _ex;
            }
            return datatable;
        }

        /// <summary>
        /// Collects only instruments with a non-empty GuId and appends one line per instrument to
        /// each of the three cells. This keeps the nth line of the serial, name and firmware cells
        /// describing the same instrument.
        /// </summary>
        private void AddInstrumentDataToeRow(ITreeViewData insp, DataRow row)
        {
            StringBuilder insts = new StringBuilder();
            StringBuilder MIName = new StringBuilder();
            StringBuilder FWVersion = new StringBuilder();

            var instrumentinfo = insp.GetInstrumentInfo();
            foreach (Instrument instrument in instrumentinfo)
            {
                if (!string.IsNullOrEmpty(instrument.GuId))
                {
                    insts.AppendLine(instrument.Serial);
                    MIName.AppendLine(instrument.MIName);
                    FWVersion.AppendLine(instrument.FWVersion);
                }
            }

            row[colNameSerial] = insts;
            row[colNameInstrumentName] = MIName;
            row[colNameFwVersion] = FWVersion;
        }

        /// <summary>
        /// Columns are ordered as follows: the three fixed columns, then results, limits and
        /// parameters in IntLayer's order, then the three instrument columns.
        /// </summary>
        private DataTable createMeasurementTable(ListTreeViewData datasource)
        {
            DataTable datatable = new DataTable();

            try
            {
                datatable.TableName = "Measurements";
                datatable.BeginInit();
                DataColumn colStructurePath = new DataColumn(StructurePath);
                colStructurePath.Caption = Resources.StructurePath;

                DataColumn colMeasurementName = new DataColumn(MeasurementName);
                colMeasurementName.Caption = Resources.MeasurementName;

                DataColumn colStatusName = new DataColumn(StatusName);
                colStatusName.Caption = Resources.Status;

                datatable.Columns.Add(colStructurePath);
                datatable.Columns.Add(colMeasurementName);
                datatable.Columns.Add(colStatusName);



                // A column is created for every known definition, even if no measurement fills it.
                // The exports drop such all-null columns later.
                foreach (var result in InterLayer.InterLayer.IntLayer.MeasurementResults)
                {
                    var _colResult = new DataColumn(resultPrefix + result.KeyStringName);
                    _colResult.Caption = result.Caption;

                    datatable.Columns.Add(_colResult);
                }
                foreach (var result in InterLayer.InterLayer.IntLayer.MeasurementResultLimits)
                {
                    // Limit names include the Id as well as the key, so Id 7 with key "Max" gives
                    // "L_7_Max" and two limits sharing a key stay separate. Result and parameter
                    // names use only the key.
                    var _colLimit = new DataColumn(limitPrefix +
                                                   result.Id.ToString() + "_" + result.KeyStringName);
                    _colLimit.Caption = result.Caption;
                    datatable.Columns.Add(_colLimit);
                }
                foreach (var result in InterLayer.InterLayer.IntLayer.MeasurementParameters)
                {
                    var _colPara = new DataColumn(parameterPrefix + result.KeyStringName);
                    _colPara.Caption = result.Caption;
                    datatable.Columns.Add(_colPara);
                }
                DataColumn colInstrumentName = new DataColumn(colNameInstrumentName);
                colInstrumentName.Caption = Resources.Name;
                datatable.Columns.Add(colInstrumentName);

                DataColumn colSerial = new DataColumn(colNameSerial);
                colSerial.Caption = Resources.Serial;

                datatable.Columns.Add(colSerial);

                DataColumn colFWV = new DataColumn(colNameFwVersion);
                colFWV.Caption = Resources.FWVersion;

                datatable.Columns.Add(colFWV);


                // Every measurement-type node gets a row with path, name and status. Only
                // TVDMeasurement nodes get result, limit, parameter and instrument values.
                var measurements = datasource.Where(x => x.IsMeasurementType);
                datatable.BeginLoadData();
                foreach (var t in measurements)
                {
                    var row = datatable.NewRow();

                    row[StructurePath] = datasource.GetStructurePath(t.Id, false);
                    row[MeasurementName] = t.Name;
                    row[StatusName] = t.Status.Caption;
                    if (t is TVDMeasurement) //only record these values if its a measurement
                    {
                        // Each helper returns tuples whose first item is a definition id, resolved
                        // with GetById, and whose second is the text value.
                        var resultTuples = TreeViewDataHelper.GetResultsFromMeasurementsXML((TVDMeasurement)t);
                        var limitTuples = TreeViewDataHelper.GetLimitsFromMeasurementsXML((TVDMeasurement)t);
                        var parameterTuples = TreeViewDataHelper.GetParametersFromMeasurementsXML((TVDMeasurement)t);

                        foreach (var tuple in resultTuples)
                        {
                            // Null or empty values are skipped, so the cell stays DBNull and the
                            // pruning in the exports can treat it as empty.
                            if (!string.IsNullOrEmpty(tuple.Item2))
                            {
                                row[resultPrefix + InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(tuple.Item1).KeyStringName] = tuple.Item2;
                            }
                        }
                        MeasurementResultLimit limit = null;

                        foreach (var tuple in limitTuples)
                        {
                            // The limit definition is looked up before the empty check, unlike
                            // results and parameters, but it is only used when a value is present.
                            limit = InterLayer.InterLayer.IntLayer.MeasurementResultLimits.GetById(tuple.Item1);
                            if (!string.IsNullOrEmpty(tuple.Item2))
                            {
                                
                                row[limitPrefix + limit.Id.ToString() + "_" + limit.KeyStringName] = tuple.Item2;
                            }
                        }
                        foreach (var tuple in parameterTuples)
                        {
                            if (!string.IsNullOrEmpty(tuple.Item2))
                            {
                                row[parameterPrefix + InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(tuple.Item1).KeyStringName] = tuple.Item2;
                            }
                        }
                        // Builds the instrument cells inline, the same way as
                        // AddInstrumentDataToeRow does for inspections.
                        var insts = new StringBuilder();
                        var MIName = new StringBuilder();
                        var FWVersion = new StringBuilder();

                        var instrumentinfo = t.GetInstrumentInfo();
                        foreach (Instrument instrument in instrumentinfo)
                        {
                            if (!string.IsNullOrEmpty(instrument.GuId))
                            {
                                insts.AppendLine(instrument.Serial);
                                MIName.AppendLine(instrument.MIName);
                                FWVersion.AppendLine(instrument.FWVersion);
                            }
                        }

                        // The row is indexed by the DataColumn objects created above rather than
                        // by name, and both refer to the same columns.
                        row[colSerial] = insts;
                        row[colInstrumentName] = MIName;
                        row[colFWV] = FWVersion;



                    }
                    // Nodes that are not TVDMeasurement are still added, with only path, name and
                    // status set.
                    datatable.Rows.Add(row);
                }


                datatable.EndInit();
                datatable.EndLoadData();

            }
            catch (Exception _ex)
            {
                throw _ex;
            }
            return datatable;
        }
    }

}
