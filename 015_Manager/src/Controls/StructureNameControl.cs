/*
 * Shows a grid of structure objects with their picture, caption and an editable custom name.
 * SetDataSource collects the objects that have parents in the current region, adds those parents'
 * base objects, and binds one row per distinct supported object. An edit in the custom column is
 * saved straight away by Id through CStructureNames. In old regions the editor cuts typed names to
 * 20 characters and shows a hint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using InterLayer.DBParameters.DataSets.StructureObjects;
using Manager.AppUtility;
using Manager.Database;
using Manager.Helpers;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.Controls
{
	public class StructureNameControl : XtraUserControl
	{
		private IContainer components;
		private GridView gridViewDefNames;
		private GridColumn colPicture;
		private RepositoryItemPictureEdit repositoryItemPictureEdit1;
		private GridColumn colCaption;
		private GridColumn colCustom;
		public GridControl gridControlDefNames;
		private ToolTipController toolTipController1;
		private RepositoryItemTextEdit repositoryItemTextEdit1;

        DealerSpecificPropertiesBase DealerSpecificProperties { get; } = DealerSpecificPropertiesBase.Current;

		public StructureNameControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Each committed edit is stored at once, keyed by the Id of the edited row, so no separate
        /// save step is needed.
        /// </summary>
        private void gridViewDefNames_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			CStructureNames.SetCustomName(((sender as GridView).GetRow(e.RowHandle) as DefaultNameClass).Id,
				e.Value.ToString());
		}

		private void gridViewDefNames_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
		}

		/// <summary>
		/// Rebuilds the whole list on every call, so edits are shown from CStructureNames.GetName
		/// rather than from the previous rows.
		/// </summary>
		internal void SetDataSource()
		{
			BindingList<DefaultNameClass> bindingList = new BindingList<DefaultNameClass>();
			using (new WaitCursor())
			{
				SuspendLayout();
				List<StructureObject> list = new List<StructureObject>();
				foreach (StructureObject structureObject in InterLayer.InterLayer.IntLayer.StructureObjects)
				{
					// Only objects with at least one parent for the current region are kept, and
					// the Nadstandard flag is passed negated.
					if (structureObject.Parents.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count !=
					    0)
					{
						list.Add(structureObject);
						// Parent base objects join the list too, so a shared parent can appear
						// many times until Distinct removes the repeats below.
						list.AddRange(from parent in
							structureObject.Parents.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard)
							select parent.BaseObject);
					}
				}

				// Objects that the dealer settings mark as unsupported are dropped after
				// deduplication.
				foreach (StructureObject structureObject in from el in list.Distinct()
					where !DealerSpecificProperties.IsUnsupportedStructureObject(el.Id)
					select el)
				{
					bindingList.Add(new DefaultNameClass(structureObject.Id, structureObject.Caption,
						CStructureNames.GetName(structureObject.Id),
						StructureImageHelper.GetImage(typeof(TVDStructureObject), structureObject.Id)));
				}

				// Binding a new list replaces all rows at once.
				gridControlDefNames.DataSource = bindingList;
				ResumeLayout();
			}
		}

		/// <summary>
		/// Same as SetDataSource.
		/// </summary>
		internal void RefreshDataSource()
		{
			SetDataSource();
		}

		private void repositoryItemTextEdit1_EditValueChanging(object sender, ChangingEventArgs e)
		{
			var te = sender as TextEdit;
			// In old regions a value is capped at 20 characters: typing a 25-character name keeps
			// the first 20 and shows the MaxLength hint.
			if (Constants.OldRegions.Contains(Constants.CurrentRegion.Id) &&
			    e.NewValue.ToString().Length > 20)
			{
				// The hint is placed at the editor's location, converted through this control's
				// PointToScreen.
				toolTipController1.ShowHint(string.Format(Messages.MaxLength, 20),
					PointToScreen(te.Location));
				e.NewValue = e.NewValue.ToString().Substring(0, 20);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(StructureNameControl));
			gridControlDefNames = new GridControl();
			gridViewDefNames = new GridView();
			colPicture = new GridColumn();
			repositoryItemPictureEdit1 = new RepositoryItemPictureEdit();
			colCaption = new GridColumn();
			colCustom = new GridColumn();
			repositoryItemTextEdit1 = new RepositoryItemTextEdit();
			toolTipController1 = new ToolTipController(components);
			((ISupportInitialize)gridControlDefNames).BeginInit();
			((ISupportInitialize)gridViewDefNames).BeginInit();
			((ISupportInitialize)repositoryItemPictureEdit1).BeginInit();
			((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
			SuspendLayout();
			// 
			// gridControlDefNames
			// 
			gridControlDefNames.Cursor = Cursors.Default;
			resources.ApplyResources(gridControlDefNames, "gridControlDefNames");
			gridControlDefNames.MainView = gridViewDefNames;
			gridControlDefNames.Name = "gridControlDefNames";
			gridControlDefNames.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemPictureEdit1, repositoryItemTextEdit1 });
			gridControlDefNames.ViewCollection.AddRange(new BaseView[] { gridViewDefNames });
			// 
			// gridViewDefNames
			// 
			gridViewDefNames.Columns.AddRange(new GridColumn[] { colPicture, colCaption, colCustom });
			gridViewDefNames.GridControl = gridControlDefNames;
			gridViewDefNames.Name = "gridViewDefNames";
			gridViewDefNames.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
			gridViewDefNames.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
			gridViewDefNames.OptionsBehavior.AllowFixedGroups = DefaultBoolean.False;
			gridViewDefNames.OptionsBehavior.AllowIncrementalSearch = true;
			gridViewDefNames.OptionsCustomization.AllowColumnMoving = false;
			gridViewDefNames.OptionsCustomization.AllowFilter = false;
			gridViewDefNames.OptionsCustomization.AllowGroup = false;
			gridViewDefNames.OptionsCustomization.AllowQuickHideColumns = false;
			gridViewDefNames.OptionsCustomization.AllowSort = false;
			gridViewDefNames.OptionsFilter.AllowFilterEditor = false;
			gridViewDefNames.OptionsFind.AllowFindPanel = false;
			gridViewDefNames.OptionsMenu.EnableColumnMenu = false;
			gridViewDefNames.OptionsMenu.EnableGroupPanelMenu = false;
			gridViewDefNames.OptionsMenu.ShowGroupSortSummaryItems = false;
			gridViewDefNames.OptionsMenu.ShowSplitItem = false;
			gridViewDefNames.OptionsSelection.EnableAppearanceFocusedCell = false;
			gridViewDefNames.OptionsSelection.EnableAppearanceHideSelection = false;
			gridViewDefNames.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			gridViewDefNames.OptionsView.ShowGroupPanel = false;
			gridViewDefNames.CellValueChanged += new CellValueChangedEventHandler(gridViewDefNames_CellValueChanged);
			gridViewDefNames.CellValueChanging += new CellValueChangedEventHandler(gridViewDefNames_CellValueChanging);
			// 
			// colPicture
			// 
			resources.ApplyResources(colPicture, "colPicture");
			colPicture.ColumnEdit = repositoryItemPictureEdit1;
			colPicture.FieldName = "Picture";
			colPicture.Name = "colPicture";
			colPicture.OptionsColumn.AllowEdit = false;
			colPicture.OptionsColumn.AllowFocus = false;
			colPicture.OptionsColumn.AllowSize = false;
			colPicture.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemPictureEdit1
			// 
			repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
			// 
			// colCaption
			// 
			resources.ApplyResources(colCaption, "colCaption");
			colCaption.FieldName = "Caption";
			colCaption.Name = "colCaption";
			colCaption.OptionsColumn.AllowEdit = false;
			colCaption.OptionsColumn.AllowFocus = false;
			colCaption.OptionsColumn.AllowGroup = DefaultBoolean.False;
			colCaption.OptionsColumn.AllowMerge = DefaultBoolean.False;
			colCaption.OptionsColumn.AllowShowHide = false;
			colCaption.OptionsColumn.ReadOnly = true;
			colCaption.OptionsColumn.ShowInCustomizationForm = false;
			colCaption.OptionsColumn.ShowInExpressionEditor = false;
			colCaption.OptionsFilter.AllowFilter = false;
			colCaption.OptionsFilter.ShowBlanksFilterItems = DefaultBoolean.False;
			// 
			// colCustom
			// 
			resources.ApplyResources(colCustom, "colCustom");
			colCustom.ColumnEdit = repositoryItemTextEdit1;
			colCustom.FieldName = "CustomCaption";
			colCustom.Name = "colCustom";
			colCustom.OptionsColumn.AllowMove = false;
			colCustom.OptionsColumn.AllowShowHide = false;
			colCustom.OptionsColumn.AllowSort = DefaultBoolean.False;
			colCustom.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemTextEdit1
			// 
			resources.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
			repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			repositoryItemTextEdit1.EditValueChanging += new ChangingEventHandler(repositoryItemTextEdit1_EditValueChanging);
			// 
			// StructureNameControl
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(gridControlDefNames);
			Name = "StructureNameControl";
			((ISupportInitialize)gridControlDefNames).EndInit();
			((ISupportInitialize)gridViewDefNames).EndInit();
			((ISupportInitialize)repositoryItemPictureEdit1).EndInit();
			((ISupportInitialize)repositoryItemTextEdit1).EndInit();
			ResumeLayout(false);
		}
	}
}
