/*
 * Flattens a tree of RecursiveTreeViewData nodes into one DataTable, with one row per
 * measurement-type node, and adds columns to the table as new keys appear. FillTableWithData walks
 * the top-level list, and AddRows recurses through every child. For each measurement-type node it
 * builds a row from four sources: the structure path, the parameters of structure-object
 * ancestors, the node's own results or inspection values, and a fixed set of extra columns. It
 * then appends the row. Most values go through CreateColumns, CreateGraphColumns or
 * CreateInspectionColumns, which add a column on first use and, for single-cell values, write only
 * into an empty cell.
 */
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureObjects;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Graphs;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Graphs;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Util;
using System;
using System.Linq;
using System.Data;
using Manager.AppUtility;

namespace IOUtils.Export
{
    /// <summary>
    /// Holds the target table and the source tree for one export. The table passed in is modified
    /// in place and may already hold columns, which are reused by name rather than added again.
    /// </summary>
    public class RowCreator
    {
        private DataTable table;
        private RecursiveTreeViewdataCollection recursiveColl;
        /// <summary>
        /// Scratch field that each column-creating method reuses for the column it is about to add;
        /// it carries nothing between calls.
        /// </summary>
        private DataColumn col;

        public RowCreator(DataTable table, RecursiveTreeViewdataCollection recursiveColl)
        {
            this.table = table;
            this.recursiveColl = recursiveColl;

        }

        /// <summary>
        /// Adds one row for each measurement, inspection and custom inspection in the collection,
        /// at any depth: its structure path, the parameters of the structure objects above it (the
        /// nearest object's value wins where two hold the same parameter), its values and the
        /// additional columns.
        /// </summary>
        public void FillTableWithData()
        {
            // A null collection or a null list leaves the table unchanged.
            if (recursiveColl?.List == null)
                return;

            foreach (RecursiveTreeViewData item in recursiveColl.List)
            {
                AddRows(item);
            }
        }

        /// <summary>
        /// Walks the tree depth first. A node gets a row only if it is measurement-type, but its
        /// children are visited either way, so measurements nested under structure objects or other
        /// nodes are exported too. The row is appended only after every helper has returned, so an
        /// exception from one of them leaves no half-filled row in the table, although any columns
        /// it already created remain.
        /// </summary>
        private void AddRows(RecursiveTreeViewData item)
        {
            if (item.iTVD.IsMeasurementType)
            {
                DataRow row = table.NewRow();
                AddPathName(table, row, item);
                // Ancestors that are not structure objects, such as an autotest parent, add no
                // parameters to the row.
                foreach (RecursiveTreeViewData parent in item.Parents.Where(x => x.iTVD is TVDStructureObject))
                {
                    // The mask is not disposed: its Dispose would dispose the project's own record.
                    AddStructureObjectsParameters(table, row, parent, new TreeViewDataMask(parent.iTVD));
                }
                AddResultsToTable(table, row, item);
                AddAdditionalColumns(table, row, item);
                table.Rows.Add(row);
            }

            foreach (RecursiveTreeViewData child in item.Children)
            {
                AddRows(child);
            }
        }

        /// <summary>
        /// Each parameter goes to a column keyed by P plus its definition id. For example,
        /// definition 42 gives P42, or P42_pref, P42_val and P42_unit when the value type id is 7
        /// or 18.
        /// </summary>
        private void AddStructureObjectsParameters(System.Data.DataTable table, System.Data.DataRow row, RecursiveTreeViewData value, TreeViewDataMask mask)
        {
            foreach (PropertyParameter par in mask.GetParameterCollection())
            {
                string key = "P" + par.ParameterDefinition.Id.ToString();

                CreateColumns(table, row, value, par.ParameterDefinition.ValueDataType.Id, par, key);
            }
        }

        /// <summary>
        /// Columns are created on first use, so rows added before a column existed hold DBNull in
        /// it. Every field except the comment and the status comes from TVDMeasurementWithUserData;
        /// for other node types the cast yields null and the whole chain short-circuits.
        /// </summary>
        private void AddAdditionalColumns(System.Data.DataTable table, System.Data.DataRow row, RecursiveTreeViewData value)
        {
            if (table.Columns["MP_Comment"] == null)
            {
                col = new System.Data.DataColumn("MP_Comment");
                table.Columns.Add(col);
            }
            row["MP_Comment"] = value.iTVD.Comment;

            if (table.Columns["DateTime"] == null)
            {
                col = new System.Data.DataColumn("DateTime");
                table.Columns.Add(col);
            }
            row["DateTime"] = (value.iTVD as TVDMeasurementWithUserData)?.TestDate;

            if (table.Columns["M_Status"] == null)
            {
                col = new System.Data.DataColumn("M_Status");
                table.Columns.Add(col);
            }
            row["M_Status"] = value.iTVD?.Status?.Caption;

            if (table.Columns["User"] == null)
            {
                col = new System.Data.DataColumn("User");
                table.Columns.Add(col);
            }
            row["User"] = (value.iTVD as TVDMeasurementWithUserData)?.User?.Name;

            if (table.Columns["Serial"] == null)
            {
                col = new System.Data.DataColumn("Serial");
                table.Columns.Add(col);
            }
            // Serial, firmware version and calibration date are all taken from the first
            // instrument only.
            row["Serial"] = (value.iTVD as TVDMeasurementWithUserData)?.Instruments.GetFirst()?.Serial;

            if (table.Columns["FWver"] == null)
            {
                col = new System.Data.DataColumn("FWver");
                table.Columns.Add(col);
            }
            row["FWver"] = (value.iTVD as TVDMeasurementWithUserData)?.Instruments.GetFirst()?.FWVersion;

            if (table.Columns["CalDate"] == null)
            {
                col = new System.Data.DataColumn("CalDate");
                table.Columns.Add(col);
            }
            row["CalDate"] = MDateTime.GetSolrerelFormatDate((value.iTVD as TVDMeasurementWithUserData)?.Instruments.GetFirst()?.CalibrationDate);
        }

        private void AddPathName(System.Data.DataTable table, System.Data.DataRow row, RecursiveTreeViewData value)
        {
            if (table.Columns["PATH_NAME"] == null)
            {
                col = new System.Data.DataColumn("PATH_NAME");
                col.ColumnName = "PATH_NAME";
                table.Columns.Add(col);
            }
            // Parents is reversed so the path reads root first: with structure ancestors Plant
            // above Line1 the cell holds Plant/Line1. Ancestors that are not structure objects are
            // left out.
            row["PATH_NAME"] = String.Join("/", value.Parents.Reverse().Where(y => (y.iTVD is TVDStructureObject)).Select(x => x.iTVD.Name));

            if (table.Columns["PATH_TYPE"] == null)
            {
                col = new System.Data.DataColumn("PATH_TYPE");
                col.ColumnName = "PATH_TYPE";
                table.Columns.Add(col);
            }
            // Uses the same ancestors in the same order, but each segment is the caption of the
            // structure-object definition found by ObjectID, not the node's name.
            row["PATH_TYPE"] = String.Join("/", value.Parents.Reverse().Where(y => (y.iTVD is TVDStructureObject)).Select(x => IntLayer.StructureObjects.GetById(x.iTVD.ObjectID).Caption));
        }

        private void AddResultsToTable(System.Data.DataTable table, System.Data.DataRow row, RecursiveTreeViewData item)
        {
            // AS_NAME is filled only when the immediate parent is an autotest; other rows leave
            // that cell empty.
            if ((item.Parent?.iTVD as TVDAutotest) != null)
            {
                if (table.Columns["AS_NAME"] == null)
                {
                    col = new System.Data.DataColumn("AS_NAME");
                    col.ColumnName = "AS_NAME";
                    table.Columns.Add(col);
                }
                row["AS_NAME"] = item.Parent.iTVD.Name;
            }

            if (table.Columns["MEAS_NAME"] == null)
            {
                col = new System.Data.DataColumn("MEAS_NAME");
                col.ColumnName = "MEAS_NAME";
                table.Columns.Add(col);
            }
            row["MEAS_NAME"] = item.iTVD.Name;

            // The three node kinds are tried in this order, and only the first match writes
            // values. A node matching none of them gets just the path, name and additional
            // columns.
            if ((item.iTVD as TVDMeasurement) != null)
            {
                MeasurementInterlayerObject interTable = new MeasurementInterlayerObject(item.iTVD as TVDMeasurement);

                // Only visible results, parameters and limits are exported. Each is keyed by a
                // prefix plus its ObjectId (R, MP and L respectively), so ObjectId 5 yields R5,
                // MP5 and L5 as three distinct columns.
                foreach (var item1 in interTable.RowDataSets.Results.Where(x => x.Visible))
                {
                    string key = "R" + item1.ObjectId.ToString();

                    CreateColumns(table, row, item, item1.ValueType, DatasourceHelper.ValueToCaption(item1.Value), key);
                }
                foreach (var item1 in interTable.RowDataSets.Parameters.Where(x => x.Visible))
                {
                    string key = "MP" + item1.ObjectId.ToString();

                    CreateColumns(table, row, item, item1.ValueType, DatasourceHelper.ValueToCaption(item1.Value), key);
                }
                foreach (var item1 in interTable.RowDataSets.Limits.Where(x => x.Visible))
                {
                    string key = "L" + item1.ObjectId.ToString();

                    CreateColumns(table, row, item, item1.ValueType, DatasourceHelper.ValueToCaption(item1.Value), key);
                }
                // Each axis of each stream in each graph becomes one column set, with its values
                // joined by slashes, for example 1.0/2.5/3.0. An axis for which
                // GetAsociatedPresenter returns no key is skipped, and its out value is passed on
                // as the type id.
                foreach (var item1 in (interTable.RowDataSets.Graphs))
                {
                    Graph tempGraph = new Graph(item1.Xml, true);

                    foreach (GStream gstream in tempGraph.GraphStreams)
                    {
                        foreach (var chValue in gstream.StreamDefinition.StreamAxes)
                        {
                            int key1 = 0;

                            string key = GraphHelper.GetAsociatedPresenter(chValue, out key1);
                            string grValues = String.Join("/", gstream.Values.GetColumnValues(chValue.Id));

                            if (key != null)
                            {
                                string gr_Unit = MUnitAndPrefixes.GetDispalyUnitAndPrefixes(GraphHelper.GetAsociatedDefaultUnitAndPrefix(chValue));
                                CreateGraphColumns(table, row, item, key1, gr_Unit, grValues, key);
                            }
                        }
                    }
                }
            }
            else if ((item.iTVD as TVDCustomInspection) != null)
            {
                CustomInspectionBaseObject table1 = new CustomInspectionBaseObject(item.iTVD as TVDCustomInspection);
                string key = null;

                // The test date is written only when present, so an inspection without one leaves
                // MP1 empty in its row.
                key = "MP1";
                if (table1.TestDate != null)
                {
                    CreateInspectionColumns(table, row, item, 0, MDateTime.GetSolrerelFormat(table1.TestDate), key);
                }

                // Custom inspection columns are keyed by name with spaces removed, so Visual Check
                // becomes CIVisualCheck. Two names that differ only in spaces share one column,
                // and the first value written to it stays.
                key = "CI" + table1.Name;
                key = key.Replace(" ", "");
                CreateInspectionColumns(table, row, item, 0, table1.Status.Caption, key);

                foreach (IRowObject value in table1.Values)
                {
                    key = "CI" + (value as CIDRowObject).Name;
                    key = key.Replace(" ", "");
                    CreateInspectionColumns(table, row, item, 0, (value as CIDRowObject).Value.Caption, key);
                }
            }
            else if ((item.iTVD as TVDInspection) != null)
            {
                InspectionViewObject table1 = new InspectionViewObject(item.iTVD as TVDInspection);
                string key = null;

                key = "MP1";
                if (table1.TestDate != null)
                {
                    CreateInspectionColumns(table, row, item, 0, MDateTime.GetSolrerelFormat(table1.TestDate), key);
                }

                key = "I" + table1.BaseInterlayerObjectDefinition.Id.ToString();
                key = key.Replace(" ", "");
                CreateInspectionColumns(table, row, item, 0, table1.Status.Caption, key);

                foreach (var value in table1.Values.OfType<InspectionRowObject>())
                {
                    key = "I" + value.InspectionDefinition.Id.ToString();
                    CreateInspectionColumns(table, row, item, 0, value.Value?.Caption, key);
                }
            }
        }

        //for numeric, string,parameter, 
        private void CreateColumns(System.Data.DataTable table, System.Data.DataRow row, RecursiveTreeViewData item, int typeId, string value, string presenter)
        {
            // For type ids 7 and 18 the value is parsed into a StoredValue and split across three
            // suffixed columns. These cells are assigned on every call, so a later call with the
            // same presenter replaces them. Other types use a single column that is written only
            // while the cell is empty or DBNull (which casts to null), so the first value for a
            // key in a row stays.
            try
            {
                if (typeId == 7 || typeId == 18)
                {
                    StoredValue sValue = new StoredValue(value);

                    createColumn(table, row, presenter, "_pref");
                    row[presenter + "_pref"] = sValue?.Symbol;

                    createColumn(table, row, presenter, "_val");
                    row[presenter + "_val"] = sValue?.ToStringWithoutSymbolPrefUnit();

                    createColumn(table, row, presenter, "_unit");
                    row[presenter + "_unit"] = sValue?.UnitPrefix?.UnitPrefixStr;
                }
                else
                {
                    if (table.Columns[presenter] == null)
                    {
                        col = new System.Data.DataColumn(presenter);
                        col.ColumnName = presenter;
                        table.Columns.Add(col);
                    }

                    if (row[presenter] as string == string.Empty || row[presenter] as string == null)
                        row[presenter] = value;
                }
            }
            catch (Exception EX)
            {
                // The exception is logged to the console and rethrown, so it still reaches the
                // caller of FillTableWithData.
                Console.WriteLine(EX);
                throw;
            }

        }

        private void CreateColumns(DataTable table, DataRow row, RecursiveTreeViewData item, int typeId, PropertyParameter parameter, string presenter)
        {
            // An array value is serialized as a comma-separated list, for example 1,2,3. Type id
            // 10 is then passed on unchanged, so the list lands in a single column. An array
            // parameter without an XML element writes nothing and creates no column.
            if (typeId == 10) //Array
            {
                if (parameter.XMLElement != null)
                {
                    GenericValueParameter array = GenericValueParameter.CreateGenereicValueParameter(parameter);
                    string serilizedarray = string.Join(",", array.Values.Select(x => x.Value));
                    CreateColumns(table, row, item, typeId, serilizedarray, presenter);
                }
            }
            else
            {
                // Other types use the parameter's display caption as the cell value.
                CreateColumns(table, row, item, typeId, parameter.ValueCaption, presenter);
            }

        }

        //for graphs
        private void CreateGraphColumns(System.Data.DataTable table, System.Data.DataRow row, RecursiveTreeViewData item, int typeId, string unit, string value, string presenter)
        {
            try
            {
                // For type ids 7 and 18 the _pref column is created but left empty, and the unit
                // arrives already formatted from the axis rather than parsed from the value.
                if (typeId == 7 || typeId == 18)
                {
                    createColumn(table, row, presenter, "_pref");

                    createColumn(table, row, presenter, "_val");
                    row[presenter + "_val"] = value;

                    createColumn(table, row, presenter, "_unit");
                    row[presenter + "_unit"] = unit;
                }
                else
                {
                    if (table.Columns[presenter] == null)
                    {
                        col = new System.Data.DataColumn(presenter);
                        col.ColumnName = presenter;
                        table.Columns.Add(col);
                    }

                    if (row[presenter] as string == string.Empty || row[presenter] as string == null)
                        row[presenter] = value;
                }
            }
            catch (Exception EX)
            {
                Console.WriteLine(EX);
                throw;
            }

        }

        //for inspections
        private void CreateInspectionColumns(System.Data.DataTable table, System.Data.DataRow row, RecursiveTreeViewData item, int typeId, string status, string presenter)
        {
            try
            {
                // Inspection values always use a single column, under the same first-value-wins
                // rule as the single-column branch of CreateColumns.
                if (table.Columns[presenter] == null)
                {
                    col = new System.Data.DataColumn(presenter);
                    col.ColumnName = presenter;
                    table.Columns.Add(col);
                }

                if (row[presenter] as string == string.Empty || row[presenter] as string == null)
                    row[presenter] = status;
            }
            catch (Exception EX)
            {
                Console.WriteLine(EX);
                throw;
            }

        }

        /// <summary>
        /// Adds the suffixed column only if it is missing; the caller writes the cell.
        /// </summary>
        private void createColumn(System.Data.DataTable table, System.Data.DataRow row, string presenter, string suffix)
        {
            try
            {
                if (table.Columns[presenter + "" + suffix] == null)
                {
                    col = new System.Data.DataColumn(presenter + "" + suffix);
                    table.Columns.Add(col);
                }
            }
            catch (Exception EX)
            {
                Console.WriteLine(EX);
                throw;
            }
        }
    }
}
