using System.Linq;

namespace Export
{
    /// <summary>
    /// Contract the host relies on to list, check and run exports; ExportPlugin supplies defaults
    /// for the optional members.
    /// </summary>
    public interface IExporter
    {
        #region Properties
        /// <summary>
        /// To dertermine filer name [note: do not include space]
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Text shown to the user for this export.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// To dertermine if this export allows exporting to Excel.
        /// </summary>
        bool AllowExcelExport { get; }

		/// <summary>
		/// To dertermine if this plugin needs license check 
		/// </summary>
		bool IsLicenseCheckNeeded { get; }

		/// <summary>
		/// To dertermine if this export allows exporting to XML.
		/// </summary>
		bool AllowXMLExport { get; }

		/// <summary>
		/// To dertermine if this report is allow user to filter the data.
		/// </summary>
        bool NeedFilter { get; }

        #endregion

        #region Methods
        /// <summary>
        /// Exports the data to an Excel file at the given path.
        /// </summary>
        void ToExcel(string filepath);

        /// <summary>
        /// Exports the data to an XML file at the given path.
        /// </summary>
        void ToXML(string filepath);

        /// <summary>
        /// Builds the export data from the given tree view data.
        /// </summary>
        void CreateDataSource(Manager.Database.GUIDataHelper.ListTreeViewData datasource);

        #endregion
    }
}
