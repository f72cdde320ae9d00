using System.Linq;

using Manager.Util;
using Manager.Database;
using System.Data;

namespace Export
{
    /// <summary>
    /// Base class for all Export Plugins.
    /// </summary>
    public abstract class ExportPlugin : IExporter
    {
        /// <summary>
        /// Return true if export needs to verify license
        /// </summary>
        public abstract bool IsLicenseCheckNeeded { get; }

        #region IExporter
        /// <summary>
        /// Exports the data to an Excel file at the given path.
        /// </summary>
        public abstract void ToExcel(string filepath);

        /// <summary>
        /// Exports the data to an XML file at the given path.
        /// </summary>
        public abstract void ToXML(string filepath);
        #endregion

        /// <summary>
        /// Builds the export data from the given tree view data.
        /// </summary>
        /// <param name="datasource"></param>
        public abstract void CreateDataSource(Manager.Database.GUIDataHelper.ListTreeViewData datasource);

        /// <summary>
        /// To dertermine filer name [note: do not include space]
        /// </summary>
        public virtual string Name
        {
            // Used as a file name, so overrides must not contain spaces; the base value applies to
            // any plugin that does not override it.
            get
            {
                return "Interface";
            }
        }

        /// <summary>
        /// Caption shown for this export.
        /// </summary>
        public virtual string Caption
            {
                // Text shown to the user for this export; the base value is the same as Name's.
                get
                {
                    return "Interface";
                }
            }

        /// <summary>
        /// To dertermine if this export allows exporting to Excel.
        /// </summary>
        public virtual bool AllowExcelExport
        {
            // Both formats are allowed by default, so a plugin overrides this only to turn Excel
            // export off.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// To dertermine if this export allows exporting to XML.
        /// </summary>
        public virtual bool AllowXMLExport
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// To dertermine if this report is allow user to filter the data.
        /// </summary>
        public virtual bool NeedFilter
        {
            // Filtering is off unless a plugin opts in by overriding this.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Stays null until set, so an export must not read it before CreateDataSource or the host
        /// assigns it.
        /// </summary>
        private DataSet dataSet;
        /// <summary>
        /// Data to be exported
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                return dataSet;
            }
            set
            {
                dataSet = value;
            }
        }
    }
}
