/*
 * Holds a wizard object's stored parameter values and its data tables, loads them from XML, writes
 * the tables back to XML, and merges an older object's values into a new one. Loading goes through
 * the XElement constructor, which chains to the parameterless one so that the stored-data list
 * exists before AddRange fills it. CreateWizardTables writes each table column by column and
 * leaves out the Indexer column. MergeStructureObject fills gaps in the new object's stored data,
 * carries over tables with ids above 100, then marks rows that hold data as modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using WData.Interfaces;

namespace WData
{
    public class WizardObjectDataClass : IWizardObjectDataClass, INotifyPropertyChanged
    {
        private BindingListStoredData wizardStoredData;

        /// <summary>
        /// Old values only fill gaps: a parameter missing from the new object is added as the same
        /// instance and flagged IsModified, and an existing one is overwritten only when its value
        /// is null or empty.
        /// </summary>
        public IWizardObject MergeStructureObject(IWizardObject newStructureObject, IWizardObject oldObject, bool recreatingFromTemplate = false)
        {
            try
            {
                // merge stored data
                foreach (StoredData storedData in oldObject.WizardObjectData.WizardStoredData)
                {
                    StoredData sd = newStructureObject.WizardObjectData.WizardStoredData.FirstOrDefault(x => x.WizardParameterId == storedData.WizardParameterId);
                    if (sd == null)
                    {
                        storedData.IsModified = true;
                        newStructureObject.WizardObjectData.WizardStoredData.Add(storedData);
                    }
                    else if (string.IsNullOrEmpty(sd.Value))
                    {
                        sd.Value = storedData.Value;
                    }
                }

                // Only tables with an id above 100 are carried over; a missing one is created from
                // a Clone of the old table, which copies the columns but no rows, and Merge then
                // brings in the rows.
                foreach (WizardTable table in oldObject.WizardObjectData.WizardTables.Where(x => x.TableId > 100))
                {
                    WizardTable t = newStructureObject.WizardObjectData.WizardTables.FirstOrDefault(y => y.TableId == table.TableId);
                    if (t == null)
                    {
                        t = new WizardTable(table.TableId);
                        t.Table = table.Table.Clone();
                        newStructureObject.WizardObjectData.WizardTables.Add(t);
                    }

                    t.Table.Merge(table.Table);
                    // AcceptChanges sets every row to Unchanged, which the SetModified call in the
                    // next loop needs, since SetModified works only on unchanged rows.
                    t.Table.AcceptChanges();
                }


                foreach (WizardTable table in oldObject.WizardObjectData.WizardTables.Where(x => x.TableId > 100))
                {
                    WizardTable t = newStructureObject.WizardObjectData.WizardTables.FirstOrDefault(y => y.TableId == table.TableId);


                    foreach (DataRow row in t.Table.Rows)
                    {
                        // The first column is ignored, so a row ("a", "", "3") is marked modified,
                        // while ("a", "", "") stays Unchanged.
                        if (row.ItemArray.Skip(1).Any(x => !string.IsNullOrEmpty(x.ToString())))
                        {
                            row.SetModified();
                        }

                    }
                }

                return newStructureObject;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        public XElement CreateWizardTables(IWizardObjectDataClass wizardObjectData)
        {
            XElement wizardTables = new XElement("WizardTables");
            foreach (WizardTable table in wizardObjectData.WizardTables)
            {
                wizardTables.Add(createXTable(table));
            }

            return wizardTables;
        }

        private XElement createXTable(WizardTable table)
        {
            XElement wizardTable = new XElement("WizardTable");
            wizardTable.SetAttributeValue("TableId", table.TableId);
            XElement columns = new XElement("Columns");
            XElement column = null;

            // Output is column-major: a table with 2 kept columns and 3 rows yields 2 Column
            // elements holding 3 Value elements each, in row order.
            foreach (DataColumn col in table.Table.Columns)
            {
                if (!col.ColumnName.Equals("Indexer"))
                {
                    column = createXColumn(col);
                    foreach (DataRow row in table.Table.Rows)
                    {
                        column.Add(createValueRow(row[col]));
                    }
                    columns.Add(column);
                }
            }
            wizardTable.Add(columns);

            return wizardTable;
        }

        private XElement createValueRow(object value)
        {
            return new XElement("Value", value);
        }

        private XElement createXColumn(DataColumn column)
        {
            XElement wizardColumn = new XElement("Column");
            wizardColumn.SetAttributeValue("Id", column.ColumnName);
            // DataType holds the full type name, for example System.String, so each column's type
            // is recorded next to its values.
            wizardColumn.SetAttributeValue("DataType", column.DataType.ToString());
            return wizardColumn;
        }



        private WizardTableList wizardTables = new WizardTableList();


        public event PropertyChangedEventHandler PropertyChanged;
        public BindingListStoredData WizardStoredData
        {
            get { return wizardStoredData; }
            set
            {
                wizardStoredData = value;
                OnPropertyChanged("WizardStoredData");
            }
        }

        public WizardTableList WizardTables
        {
            get { return wizardTables; }
            set { wizardTables = value; }
        }

        /// <summary>
        /// Descendants matches StoredData and WizardTable elements at any depth below their
        /// section, and AddRange goes through BindingListStoredData.Add, so for a repeated
        /// parameter id the first non-empty value wins.
        /// </summary>
        public WizardObjectDataClass(XElement xElement) : this()
        {
            if (xElement != null)
            {
                if (xElement.Element("WizardStoredData") != null)
                {
                    WizardStoredData.AddRange(xElement.Element("WizardStoredData").
                    Descendants("StoredData").Select(s => new StoredData(s)));
                }
                if (xElement.Element("WizardTables") != null)
                {
                    this.wizardTables.AddRange(xElement.Element("WizardTables").
                    Descendants("WizardTable").Select(t => new WizardTable(t)));
                }
            }
        }

        public WizardObjectDataClass()
        {
            if (this.WizardStoredData == null)
            {
                this.WizardStoredData = new BindingListStoredData();
            }
        }

        /// <summary>
        /// The stored entries are the same instances as in the source, since AddRange adds each
        /// object without copying it; ToList takes a snapshot of the source before adding.
        /// </summary>
        public WizardObjectDataClass(IWizardObjectDataClass wizardObjectDataClass)
        {
            this.WizardStoredData = new BindingListStoredData();
            this.WizardStoredData.AddRange(wizardObjectDataClass.WizardStoredData.ToList());
            this.WizardTables = new WizardTableList();
            this.WizardTables.Copy(wizardObjectDataClass.WizardTables.ToList());
        }


        /// <summary>
        /// Only the WizardStoredData setter raises this event; replacing WizardTables notifies no
        /// one.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
