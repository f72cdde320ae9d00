/*
 * Wraps a DataTable with an id and reports every row change as a PropertyChanged for "Table". The
 * XML constructor adds an auto-increment Indexer primary key and creates one column per Column
 * element, typed by its DataType attribute. It then fills the rows column by column from the Value
 * elements. Copying uses DataTable.Copy, and Dispose disposes the table.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Xml.Linq;
using Manager.Util;

namespace WData
{
    public class WizardTable:INotifyPropertyChanged,IDisposable
    {
        public int TableId { get; set; }

        private DataTable table;
        public DataTable Table
        {
            get
            {
                // The table is created lazily, so reading Table never returns null. A table
                // created here is not subscribed to RowChanged, because only the setter
                // subscribes.
                if (table == null)
                    table = new DataTable();

                return table;
            }
            set
            {
                // Unsubscribing first keeps a replaced table from still raising "Table" changes on
                // this object.
                if (table != null)
                    table.RowChanged -= Table_RowChanged;

                table = value;
                table.RowChanged += Table_RowChanged;
            }
        }

        private void Table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            this.OnPropertyChanged("Table");
        }

        public WizardTable()
        {
        }

        public WizardTable(int tableid)
        {
            this.TableId = tableid;
        }

        public WizardTable(WizardTable table)
        {
            this.Table = table.Table.Copy();
            this.TableId = table.TableId;
        }

        public WizardTable(XElement xTable)
        {
            bool isFirst = true;
            DataRow newRow = null;
            int rowIndex = 0;

            if (xTable != null)
            {
                try
                {
                    this.TableId = int.Parse(xTable.Attribute("TableId").Value);

                    DataColumn dc = null;
                    // Indexer is added first, so it is column 0. The fill loop also visits it,
                    // finds no matching Column element and skips it, and its values come from
                    // auto-increment as rows are added.
                    addAutoIncrementColumn(this.Table);
                    foreach (XElement xeColumn in xTable.Element("Columns").Elements("Column"))
                    {
                        dc = new DataColumn(xeColumn.Attribute("Id").Value, System.Type.GetType(xeColumn.Attribute("DataType").Value));
                        this.Table.Columns.Add(dc);
                    }

                    XElement xColumn = null;

                    foreach (DataColumn col in this.Table.Columns)
                    {
                        rowIndex = 0;
                        xColumn = xTable.Element("Columns").Elements("Column").Where(c => c.Attribute("Id").Value.Equals(col.ColumnName)).FirstOrDefault();
                        if (xColumn != null)
                        {
                            foreach (XElement xValue in xColumn.Elements("Value"))
                            {
                                // The first column that has values creates the rows, one per
                                // Value, and later columns write into the existing row at the same
                                // index. For example, a first column with 3 values adds rows 0 to
                                // 2, and a later column's second value fills row 1. A later column
                                // with more values than the first indexes past the last row and
                                // throws, and the catch below handles that.
                                if (isFirst)
                                {
                                    newRow = this.Table.NewRow();
                                    this.Table.Rows.Add(newRow);
                                }
                                else
                                {
                                    newRow = this.Table.Rows[rowIndex];
                                }
                                // An empty value leaves the cell DBNull. Any other value is
                                // converted to the column type with Convert.ChangeType under the
                                // current culture.
                                if (!string.IsNullOrEmpty(xValue.Value))
                                {
                                    newRow[xColumn.Attribute("Id").Value] = Convert.ChangeType(xValue.Value, col.DataType);
                                }
                                rowIndex += 1;
                            }
                            isFirst = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and swallowed, so the table keeps whatever columns and
                    // rows were built before the error.
                    MLogger.WriteError("Error on creating Table", ex, true);
                }
            }
        }

        public static void addAutoIncrementColumn(DataTable table)
        {
            DataColumn dc = new DataColumn("Indexer", typeof(int));
            dc.AutoIncrement = true;
            dc.AutoIncrementStep = 1L;
            dc.AutoIncrementSeed = 0L;
            table.Columns.Add(dc);
            table.PrimaryKey = new DataColumn[] { dc };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            this.Table.Dispose();
        }
    }
}
