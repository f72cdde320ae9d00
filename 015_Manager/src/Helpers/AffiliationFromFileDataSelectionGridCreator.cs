/*
 * Builds a read-only DevExpress grid that shows the values of one structure parameter as rows with
 * a checkbox each, so the user can pick values. The grid is bound to a DataTable named after the
 * parameter id, with Selected, Id and Name columns. Selected starts true for every value already
 * stored in the application settings' AffiliationFromFileAttributes list, keyed by table id and
 * value id. GridView_SelectionChanged writes check and uncheck changes back to that same list,
 * using the table name to recover the parameter id.
 */
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using InterLayer;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureParameters;
using Manager.AppUtility;
using Manager.Util;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Manager.Helpers
{
    public class AffiliationFromFileDataSelectionGridCreator : IDisposable
    {
		private GridControl gridControl;
		private bool disposedValue;

		public GridControl GridControl => gridControl;

		/// <summary>
		/// The data table must exist before the grid, because the columns are generated from it by
		/// PopulateColumns further down.
		/// </summary>
		public AffiliationFromFileDataSelectionGridCreator(StructureParameter p)
		{
			object dataSource = CreateDataTable(p.Id);
			gridControl = new GridControl { Width = 170, BindingContext = new BindingContext(), DataSource = dataSource };
			GridView gridView = new GridView(gridControl) { Name = "gridView" };
			gridControl.MainView = gridView;
			gridView.Appearance.Row.Options.UseFont = true;
			gridView.AppearancePrint.Row.BackColor = System.Drawing.Color.LightSkyBlue;
			gridView.AppearancePrint.Row.Options.UseBackColor = true;
			gridView.DetailHeight = 1000;
			gridView.FocusRectStyle = DrawFocusRectStyle.CellFocus;
			gridView.GridControl = gridControl;
			gridView.HorzScrollStep = 1;
			gridView.HorzScrollVisibility = ScrollVisibility.Never;
			gridView.Name = "gridView1";
			gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			gridView.OptionsBehavior.Editable = false;
			gridView.OptionsBehavior.CacheValuesOnRowUpdating = CacheRowValuesMode.Disabled;
			gridView.OptionsFilter.AllowColumnMRUFilterList = false;
			gridView.OptionsFilter.AllowFilterEditor = false;
			gridView.OptionsFilter.AllowFilterIncrementalSearch = false;
			gridView.OptionsFilter.AllowMRUFilterList = false;
			gridView.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
			gridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
			gridView.OptionsFind.AllowFindPanel = false;
			gridView.OptionsLayout.Columns.AddNewColumns = false;
			gridView.OptionsMenu.EnableColumnMenu = false;
			gridView.OptionsMenu.EnableFooterMenu = false;
			gridView.OptionsMenu.EnableGroupPanelMenu = false;
			gridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
			gridView.OptionsMenu.ShowAutoFilterRowItem = false;
			gridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
			gridView.OptionsMenu.ShowSplitItem = false;
			gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			gridView.OptionsSelection.MultiSelect = true;
			gridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
			// Binds the checkbox selector to the boolean Selected column, so rows that are already
			// stored in settings show as checked when the grid opens.
			gridView.OptionsSelection.CheckBoxSelectorField = "Selected";
			gridView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
			gridView.OptionsSelection.CheckBoxSelectorColumnWidth = 40;
			gridView.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
			gridView.OptionsView.EnableAppearanceEvenRow = true;
			gridView.OptionsView.EnableAppearanceOddRow = true;
			gridView.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
			gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			gridView.OptionsView.ShowGroupedColumns = true;
			gridView.OptionsView.ShowGroupPanel = false;
			gridView.OptionsView.ShowIndicator = false;
			gridView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
			gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			gridView.VertScrollVisibility = ScrollVisibility.Never;
			// The data source is refreshed before PopulateColumns so the columns are created from
			// the Selected, Id and Name columns of the bound table.
			gridControl.RefreshDataSource();
			gridView.PopulateColumns();
			foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridView.Columns)
			{
				// Every generated column except the Name column is hidden, so the Id and Selected
				// values stay in the data but only the caption text and the checkbox selector are
				// shown.
				column.Visible = column.Name == "colName";
				if (column.Name == "colName")
				{
					column.Caption = p.Caption;
					column.AllowSummaryMenu = false;
					column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
					column.OptionsColumn.AllowShowHide = false;
					column.OptionsFilter.AllowFilter = false;
				}
			}
		}

		/// <summary>
		/// Runs when a row is checked or unchecked and mirrors the change into the settings list.
		/// Any exception is logged through MLogger and not rethrown, so a failed update leaves the
		/// grid and the settings out of step without stopping the UI.
		/// </summary>
		private void GridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				GridView gridView = sender as GridView;
				DataRow row = gridView.GetDataRow(e.ControllerRow);

				DataView dv = gridView.DataSource as DataView;
				// This relies on CreateDataTable naming the table after the parameter id. For
				// example, a table named "42" gives tableId 42.
				int tableId = int.Parse(dv.Table.TableName);

				// Only Add inserts an entry. Every other action takes the removal branch.
				if (e.Action == CollectionChangeAction.Add)
				{
					ApplicationSettings.ApplicationSettingsPoco.AffiliationFromFileAttributes.Add(new AppUtility.AffFromFileAttElement(tableId, (int)row["Id"]));
				}
				else
				{
					// Removes the first entry whose table id and value id both match the row that
					// was unchecked.
					ApplicationSettings.ApplicationSettingsPoco.AffiliationFromFileAttributes.Remove(ApplicationSettings.ApplicationSettingsPoco.AffiliationFromFileAttributes.FirstOrDefault(x => x.TableId == tableId && x.ParameterId == (int)row["Id"]));
				}
			}

			catch (Exception err)
			{
				MLogger.WriteError("Error writing to Settings attribute", err, true);
			}
		}

		/// <summary>
		/// Looks the parameter up again by id and adds one row per value. For example, with
		/// objectid 7 and values 3 and 4, where settings hold only (7, 3), the rows are (true, 3,
		/// caption) and (false, 4, caption).
		/// </summary>
		private object CreateDataTable(int objectid)
		{
			StructureParameter parameter = InterLayer.InterLayer.IntLayer.StructureParameters.GetById(objectid);
			var dataTable = new DataTable(objectid.ToString());
			dataTable.Columns.Add("Selected", typeof(bool));
			dataTable.Columns.Add("Id", typeof(int));
			dataTable.Columns.Add("Name", typeof(string));
			foreach (var item in parameter.Values)
			{
				dataTable.Rows.Add(ApplicationSettings.ApplicationSettingsPoco.AffiliationFromFileAttributes.Any(x => x.TableId == objectid && x.ParameterId == item.Id), item.Id, item.Caption);
			}
			return dataTable;
		}

		/// <summary>
		/// The first call sets disposedValue, and later calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
