/*
 * Lists the report types that apply to the nodes selected in a tree list, and lets the user open,
 * export to PDF or print one, either from a grid row or from an .rtmpl template file. When
 * gridControl1 loads, createCertificateList groups report plugins into ReportPluginGroup rows with
 * ReportPluginItem detail rows. It also fills each item's SelectedReportsInfo with the selected
 * tree objects and the ones that pass the licence check. A row click stores the row in
 * SelectedItem and enables buttons from those counts, and the draw handlers colour and label rows
 * from the same data. The non-template actions call FindIReport to turn SelectedItem into ireport
 * and _selectedReportsItemsInfo, build recursive tree data and hand everything to
 * ReportFormCreator, while last-used cultures per report id live in ApplicationSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using MlReports = Reports.Components.MlReports;
using System.Windows.Forms;
using AppUtility.Licenses;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Database.Reports;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Manager.DevHelper;
using IndependentControls;
using Manager.ReportWizard.HelperClasses;
using Reports;
using Reports.Components;
using Reports.Interfaces;
using ResourceDealer.Properties;
using Manager.Util;
using Manager.Util.Exceptions;
using Manager.WindowsComponents;

namespace Manager.ReportWizard
{
	/// <summary>
	/// Needs a tree list from one of the parameterised constructors before gridControl1 loads,
	/// because createCertificateList and CreateReportFromTemplate read treeList.Selection.
	/// </summary>
	public class MlReportSelection : XtraForm
    {
		/// <summary>
		/// The form to show
		/// </summary>
		public Form FormToShow { get; set; }

		/// <summary>
		/// If the form has already done preparations to show a form
		/// </summary>
		public bool PreparedToShow { get; set; }

		/// <summary>
		/// Read once when the form is created; its LicensingDisabled flag decides whether licence
		/// checks are skipped when items are counted as licensed and when PDF and print buttons are
		/// enabled.
		/// </summary>
		private DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;
        private MyTreeList treeList;
		private GridControl gridControl;

		/// <summary>
		/// Correlation maps a structure object id to the report ids allowed for it; OnlySOReports
		/// lists report ids refused when the selected node carries instrument data.
		/// </summary>
		SOReportsCorrelation cor = new SOReportsCorrelation();
		
		/// <summary>
		/// Static, so all instances share it; FindIReport looks up a group's plugin here, while
		/// createCertificateList and the template methods create their own managers.
		/// </summary>
		private static ReportPluginManager reportPluginManager = new ReportPluginManager();

		/// <summary>
		/// Data behind the grid: one ReportPluginGroup per certificate definition id, built by
		/// createCertificateList. The template PDF and print methods search it by plugin id, so
		/// they rely on the list having been built first.
		/// </summary>
		private List<ReportPluginGroup> reports1 = new List<ReportPluginGroup>();

		/// <summary>
		/// Flat tree data from the caller; each action turns it into recursive data for
		/// ReportFormCreator. Stays null when the form is built with only a tree list.
		/// </summary>
		private ListTreeViewData datasourceTV;

		// license
		private LicenseTable licTable;
		/// <summary>
		/// Rebuilt for each multi-selected structure object from the serial and profile code pairs
		/// of the measurements below it.
		/// </summary>
		private LicenseTable licObjectTable;

		/// <summary>
		/// Moved upward through parent nodes by ViewFurtherSelectedNode.
		/// </summary>
		private TreeListNode checkNode;

		/// <summary>
		/// Tree record of the node being processed in createCertificateList; after the loop it
		/// holds the last selected node.
		/// </summary>
		private ITreeViewData _selectedNode;
		/// <summary>
		/// First TVDStructureObject found by TreeListHelper.FindFirstParentNodeByType for that
		/// node; its ObjectID keys the correlation lookup.
		/// </summary>
		private ITreeViewData _parentItvd;

		/// <summary>
		/// Set to CreateReportFromTemplate by the constructor so outside code can start the same
		/// open-file flow as the template button.
		/// </summary>
		public Action CreateFromTemplate;

		/// <summary>
		/// SelectedColor paints the row that is SelectedItem; AvailableColor paints other rows
		/// whose report has at least one selected object.
		/// </summary>
		private Color SelectedColor = Color.LightSkyBlue;
		private Color AvailableColor = Color.LightSteelBlue;

		/// <summary>
		/// Last clicked row object: a ReportPluginGroup from gridView1 or a ReportPluginItem from
		/// gridView2. FindIReport and both draw handlers read it, and FindIReport does nothing when
		/// it is neither.
		/// </summary>
		private object SelectedItem;

        /// <summary>
        /// Stays true when no plugin matches the region, since createCertificateList then returns
        /// before assigning the data source; it does not count the rows once a source is set.
        /// </summary>
        public bool IsCertificateCollectionEmpty
        {
            get
            {
				return gridControl1.DataSource == null;
			}
        }

		/// <summary>
		/// Plugin chosen by FindIReport; its MlReport is replaced with the chosen language variant
		/// before it is passed to ReportFormCreator.
		/// </summary>
		private IReportPlugin ireport;

		/// <summary>
		/// Selected and licensed objects for the chosen report, set by FindIReport or a template
		/// method and handed to ReportFormCreator.
		/// </summary>
		private SelectedReportsInfo _selectedReportsItemsInfo;

		/// <summary>
		/// With this constructor individual reports not possible
		/// </summary>
		public MlReportSelection()
		{
			InitializeComponent();
			CreateFromTemplate = CreateReportFromTemplate;
		}

		/// <summary>
		/// Runs from gridControl1_Load. Builds reports1, then for every node in the tree selection
		/// adds that node's objects to each matching item's SelectedReportsInfo, so with several
		/// nodes selected the counts add up across nodes.
		/// </summary>
		private void createCertificateList()
		{
			var licensingDisabled = DealerSpecificProperties.LicensingDisabled;

			// GetByRegion gets the current region and the negation of Constants.Nadstandard; an
			// empty result returns early, leaving the grid unbound and PreparedToShow false.
			IEnumerable<IReportPlugin> plugins = new ReportPluginManager().ReportPlugins.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard);

			if (plugins.Count() == 0)
			{
				return;
			}

			
			      // Grid construction
      foreach (IReportPlugin ireport in plugins)
      {
        // Plugins without a CertificateName get no group and no items.
        if (ireport != null) // is it SO/MO/GO certificate?
        {
          if (ireport.CertificateName != null) // yes it is
          {
            // Groups are keyed by certificate definition id, so plugins sharing an id end up in
            // one grid row.
            var CertificateGroup = reports1.FirstOrDefault(x => x.Id.Equals(ireport.CertificateDefinition.Id));

			
            if (CertificateGroup == null)
            {

              CertificateGroup = new ReportPluginGroup(ireport);
              // Items added below come from LazyMlReports: only reports whose file exists and
              // whose Id equals the certificate definition id.
              reports1.Add(CertificateGroup);
            }

            // here all available reports listed
            CertificateGroup.ReportPluginItems.AddRange(MlReports.LazyMlReports.Value
              .Where(x => x.FileInfo.Exists && x.Id == ireport.CertificateDefinition.Id)
              .Select(y => new ReportPluginItem(ireport, y)));
          }
        } // if (ireport != null)
      }

			// licTable, _selectedNode and _parentItvd are overwritten for each node in turn.
			foreach (MyTreeListNode node in this.treeList.Selection)
			{
				// finding licence from all measurements

				var licData = TreeListHelper.GetListTreeViewDataChildreen(node, treeList, true)
					.Where(x => x.IsMeasurementType)
					.Where(x => ((List<Instrument>)x.GetInstrumentInfo()).Count != 0)
					.Select(y => (y.GetInstrumentInfo().GetFirst()?.Serial, y.GetInstrumentInfo().GetFirst()?.ProfilCode))
					.Distinct()
					.ToList();

                // Built from distinct (serial, profile code) pairs, each taken from the first
                // instrument of a measurement below the node; two measurements on the same
                // instrument give one pair.
                licTable = new LicenseTable(licData, FeatureName.ProfileLicense);

				_selectedNode = treeList.GetDataRecordByNode(node) as ITreeViewData;
				_parentItvd = TreeListHelper.FindFirstParentNodeByType(treeList, node, typeof(TVDStructureObject));

			  // An exception while handling a node ends the item loop for that node only; the
			  // outer loop carries on with the next selected node.
			  try
			  {
			    // Items for which SetColorForAvailableReport is false get nothing added for this
			    // node.
			    foreach (var item in reports1.SelectMany(x => x.ReportPluginItems))
			    {
			      if (SetColorForAvailableReport(item.Id, _parentItvd, _selectedNode))
			      {
			        // A multi-selected report selects structure objects below the node, not the
			        // node itself: each one's ObjectID must be in multiReport.ObjectIds, and its
			        // correlation entry must allow this certificate.
			        if (item.MlReport.IReport is IMultiSelectedReport multiReport)
			        {
			          foreach (var it in RecursiveTreeViewData.FlatObjectsToRecursiveObjects(TreeListHelper.GetListTreeViewDataChildreen(node, treeList, true), false).List
			            .Where(x => (x.iTVD is TVDStructureObject) && multiReport.ObjectIds.Contains(x.iTVD.ObjectID) && cor.Correlation[x.iTVD.ObjectID].Contains(item.MlReport.IReport.CertificateDefinition.Id)))
			          {
			            item.SelectedReportsInfo.SelectedItems.Add(it.iTVD);

			            // Same kind of pair list, but only from measurements below this structure
			            // object, so each object is checked against its own instruments.
			            var licData2 = (it).Children.Flatten(x => x.Children)
			                                        .Where(x => x.iTVD.IsMeasurementType && ((List<Instrument>)x.iTVD.GetInstrumentInfo()).Count != 0)
			                                        .Select(y => (y.iTVD.GetInstrumentInfo().GetFirst()?.Serial, y.iTVD.GetInstrumentInfo().GetFirst()?.ProfilCode))
			                                        .Distinct()
			                                        .ToList();

			            licObjectTable = new LicenseTable(licData2, FeatureName.ProfileLicense);

			            // With licensing disabled every selected object also counts as licensed.
			            if (licensingDisabled)
			            {
			              item.SelectedReportsInfo.LicensedItems.Add(it.iTVD);
			            }
			            else
			            {
			              // The culture passed is the ML report's CultureInfo, falling back to the
			              // plugin's CertificateCulture.
			              if (licObjectTable is not null && licObjectTable.PreveriNaborDovoljenjZaReport(item.Id, item.MlReport?.CultureInfo ?? item.MlReport.IReport.CertificateCulture))
			              {
			                item.SelectedReportsInfo.LicensedItems.Add(it.iTVD);
			              }
			            }

			            // Kept so gridView2_RowClick can build a LicenseTable over all objects of
			            // a multi-selected report.
			            item.SelectedReportsInfo.Serials.AddRange(licData2);
			          }
			        }
			        else
			        {
			          // A single report selects the node itself.
			          item.SelectedReportsInfo.SelectedItems.Add(_selectedNode);

			          if (DealerSpecificProperties.LicensingDisabled)
			          {
			            item.SelectedReportsInfo.LicensedItems.Add(_selectedNode);
			          }
			          else
			          {
			            // A failed check skips the item only when the node has instrument pairs or
			            // no pro licence exists. A node with no measurements still counts as
			            // licensed when HasAtLeastOneProLicense is true. A skipped node stays in
			            // SelectedItems but not in LicensedItems.
			            if (licTable is null || !licTable.PreveriNaborDovoljenjZaReport(item.Id, item.MlReport?.CultureInfo ?? item.MlReport.IReport.CertificateCulture))
                        {
							if (licData.Count != 0 || !PomocnikZaDovoljenja.HasAtLeastOneProLicense())
                            {
								continue;
                            }
						}
			            item.SelectedReportsInfo.LicensedItems.Add(_selectedNode);
			          }
			        }
			      }
			    }
			  }
			  catch (Exception)
			  {
			  }
			}

			// PreparedToShow becomes true only when at least one plugin matched. Groups whose
			// plugin IsOld stay in reports1, where the template methods can find them, but are
			// left out of the bound list.
			PreparedToShow = true;

			// gridControl1 contains master grid and gridControl is placed in xtraScrolableControl, so CertificateGroup subgrids is not shown (in master grid rows are placed)
			this.gridControl1.DataSource = reports1.Where(x => !x.IReport.IsOld).ToList();
			// gridView1 groups by the CertificateGroup column (GroupCount is 1), so expanding all
			// groups shows every report row at once.
			this.gridView1.ExpandAllGroups();
		}

		/// <summary>
		/// Returns false when the node has no TreeViewData record, and true in every other case.
		/// When the record is neither a databases nor an instruments object it warns, then climbs
		/// checkNode's parents until the record is one of those two types.
		/// </summary>
		private bool ViewFurtherSelectedNode(TreeListNode node)
		{
			Boolean show = true;
			TreeViewData viewData = treeList.GetDataRecordByNode(node) as TreeViewData;

			if (viewData == null)
			{
				return false;
			}

			// The condition reduces to "neither databases nor instruments", because the trailing
			// test repeats the instruments comparison.
			if (!(viewData.ObjectID == (int)ObjectTypeEnum.Databases
				|| viewData.ObjectID == (int)ObjectTypeEnum.Instruments)
				&& viewData.ObjectID != (int)ObjectTypeEnum.Instruments)
			{
        Prompt.ShowMessageBoxWarning(ResourceDealer.Properties.Messages.WrongSelectionToCreateReport);

        while (!(viewData.ObjectID == (int)ObjectTypeEnum.Databases
					|| viewData.ObjectID == (int)ObjectTypeEnum.Instruments))
				{
					// When called off the UI thread, the focus change and record lookup go through
					// treeList.Invoke.
					if (treeList.InvokeRequired)
					{
						treeList.Invoke((MethodInvoker)(() =>
						{
							treeList.FocusedNode = checkNode = checkNode.ParentNode;
							viewData = treeList.GetDataRecordByNode(checkNode) as TreeViewData;
						}));
					}
					else
					{
						checkNode = checkNode.ParentNode;
						viewData = treeList.GetDataRecordByNode(checkNode) as TreeViewData;
					}
				}
			}

			return show;
		}


		/// <summary>
		///   <para>This function resets scrollable control with added panel with gridcontrol and gridview visible.</para>
		///   <para>This is done in order to be able to scroll up/down when gridcontrol/gridview show bigger area then the scrollable control is</para>
		/// </summary>
		private void ResetScrollableControl()
		{
			try
			{
				// EndUpdate in the finally block pairs with this call, including the early return
				// when the view info is missing.
				gridControl1.BeginUpdate();
				var viewInfo = gridView1.GetViewInfo() as GridViewInfo;
				if (viewInfo == null)
				{
					return;
				}
				// A 100000-pixel-high bounds rectangle lets the view report the full height of its
				// content rather than only the visible part.
				var GridviewRealHeight = viewInfo.CalcRealViewHeight(new Rectangle(gridControl1.Location.X, gridControl1.Location.Y, gridControl1.Width, 100000), true);
				if (GridviewRealHeight < xtraScrollableControl1.Height) // if gridview height is smaller then the control, make it filled with transparent space.
				{
					gridControl1.Height = xtraScrollableControl1.Height - gridControl1.Location.Y; // adding empty space
				}
				else
				{
					// Taller content makes the grid as tall as its rows, so the outer scrollable
					// control does the scrolling instead of the grid.
					gridControl1.Height = GridviewRealHeight;
				}

				// resetting width
				gridControl1.Width = xtraScrollableControl1.Width - 8 - 10;
			}
			catch (Exception ex_bnn)
			{
				MLogger.WriteError("Reset crollable control", ex_bnn);
			}
			finally
			{
				gridControl1.EndUpdate();
			}
		}

      /// <summary>
      /// Expanding a master row changes the content height, so the grid is resized inside its
      /// scrollable host.
      /// </summary>
      private void gridView1_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
      {
				if (sender is not GridView view)
				{
					return;
				}

			try
	    {

        
            ResetScrollableControl();
        
      }
			catch (Exception ex)
			{
				MLogger.WriteError("MasterRowExpanded error", ex);
			}
      }

      /// <summary>
      /// Collapsing shrinks the content, so the same resize runs behind a wait cursor.
      /// </summary>
      private void gridView1_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
	    {
		    using (new WaitCursor())
		    {
				try
				{
					ResetScrollableControl();
				}
				catch (Exception ex)
				{
					MLogger.WriteError("MasterRowCollapsed error", ex);
				}
			}
	    }

	    /// <summary>
	    /// Paints a gridView1 group row. It hides the cell button for groups with at most one item
	    /// and colours the row when the item for the group's last-used culture has selected
	    /// objects. Unless licensing is disabled, it appends licensed and total counts to the name.
	    /// </summary>
	    private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			GridView theView = sender as GridView;
			bool hideCellButton = false;
			ReportPluginGroup reportGroup = theView?.GetRow(e.RowHandle) as ReportPluginGroup;
			// With a single report the group has no alternative items to show, so its cell button
			// rectangle is cleared.
			if (reportGroup != null && reportGroup.ReportPluginItems.Count <= 1)
			{
				hideCellButton = true;
			}
			if (hideCellButton)
			{
				((GridCellInfo)e.Cell).CellButtonRect = Rectangle.Empty;
			}

		  try
		  {
		    // Fallback entry built from the group's current culture or default, used when no
		    // last-used entry exists for the id.
		    var lidAndDefaultCultureInfo = new LastUsedReport(reportGroup.Id, null, reportGroup.ReportPluginItems.GetCurrentCultureOrDefault());

		    LastUsedReport lastUsedReportItem = ApplicationSettings.ApplicationSettingsPOCO.LastUsedReports.GetValueOrDefault(reportGroup.Id, lidAndDefaultCultureInfo);

		    // GetValueOrDefault hands back this same object when the id is missing; the reference
		    // test catches that and stores it, so the first paint of a row records a last-used
		    // entry for it.
		    if(ReferenceEquals(lastUsedReportItem,lidAndDefaultCultureInfo))
        {
          ApplicationSettings.ApplicationSettingsPOCO.LastUsedReports[reportGroup.Id] = lastUsedReportItem;
        }

        ReportPluginItem reportItem = null;
		    // Picks the group's item whose culture matches the last-used entry.
		    reportItem = reportGroup.ReportPluginItems.GetReportName(lastUsedReportItem.CultureInfo);

        // Rows with no selected objects keep the grid's default background.
        if (reportItem?.SelectedReportsInfo.SelectedItems.Count != 0)
        {
          if (ReferenceEquals(reportGroup, SelectedItem))
          {
            e.Appearance.BackColor = SelectedColor;
            e.Appearance.BorderColor = SelectedColor;
          }
          else
          {
            e.Appearance.BackColor = AvailableColor;
            e.Appearance.BorderColor = AvailableColor;
          }
        }
        try
        {
          // For example, with 2 licensed of 5 selected objects the text is the display name, then
          // the Licensed resource with 2 and the All resource with 5.
          if (reportItem?.SelectedReportsInfo.SelectedItems.Count != 0 && !DealerSpecificProperties.LicensingDisabled)
          {
            e.DisplayText = $@"{reportItem.MlReport.DispayName}       {ResourceDealer.Properties.Resources.Licensed}:{reportItem?.SelectedReportsInfo.LicensedItems.Count}  {ResourceDealer.Properties.Resources.All}:{reportItem?.SelectedReportsInfo.SelectedItems.Count}";
          }
          else
          {
            e.DisplayText = reportItem.MlReport.DispayName ?? "";
          }
        }
        catch
        {
          e.DisplayText = reportItem.MlReport.DispayName;
        }
      }
		  catch (Exception e_bnn)
		  {
        MLogger.WriteTrace(e_bnn.Message);
		    MLogger.WriteError("error gridView1_CustomDrawCell");
		  }
		}

		/// <summary>
		/// Decides whether report rowId applies: the parent's ObjectID must have a correlation
		/// entry containing rowId. If seltvd has instrument data, reports in OnlySOReports are
		/// refused. For example, with Correlation[7] = {3, 5} and OnlySOReports = {5}, report 5
		/// passes for a plain node but fails for one with instrument data. Exceptions, including a
		/// null parent, are logged and give false.
		/// </summary>
		private bool SetColorForAvailableReport(Int32 rowId, ITreeViewData parenttvd, ITreeViewData seltvd)
		{
			try
			{
				if (!cor.Correlation.ContainsKey(parenttvd.ObjectID))
				{
					return false;
				}

				if (!cor.Correlation[parenttvd.ObjectID].Contains(rowId))
				{
					return false;
				}

				if (seltvd.HavingInstrumentData)
				{
					if (cor.OnlySOReports.Contains(rowId))
					{
						return false;
					}
				}

				return true;
			}
			catch (Exception ex)
			{
				MLogger.WriteError("Error while setting background color of cell", ex);
				return false;
			}
		}


		private void gridView2_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			var theView = sender as GridView;
			ReportPluginItem reportName = theView?.GetRow(e.RowHandle) as ReportPluginItem;
			string certrificateCaption;
			// The caption comes from the display name, falling back to CertificateCaption. When
			// GetCertificateCaptionFromMLRepFile is set it comes from the template name instead.
			if (!reportName.MlReport.IReport.GetCertificateCaptionFromMLRepFile)
			{
				certrificateCaption = reportName?.MlReport?.DispayName ?? reportName.MlReport.IReport.CertificateCaption;
			}
			else
			{
				certrificateCaption = reportName?.MlReport?.TemplateName;
			}

            // Only items with selected objects are coloured; the one that is SelectedItem gets
            // SelectedColor.
            if (reportName.SelectedReportsInfo.SelectedItems.Count != 0)
            {
				if (ReferenceEquals(reportName, SelectedItem))
                {
					e.Appearance.BackColor = SelectedColor;
                }
				else
                {
					e.Appearance.BackColor = AvailableColor;
                }
            }
			
			try
			{
				// Uses the same count layout as the group rows in gridView1_CustomDrawCell.
				if (reportName.SelectedReportsInfo.SelectedItems.Count != 0 && !DealerSpecificProperties.LicensingDisabled)
                {
					e.DisplayText = $@"{certrificateCaption}       {ResourceDealer.Properties.Resources.Licensed}:{reportName.SelectedReportsInfo.LicensedItems.Count}  {ResourceDealer.Properties.Resources.All}:{reportName.SelectedReportsInfo.SelectedItems.Count}";
                }
				else
                {
					e.DisplayText = certrificateCaption??"";
				}
			}
			catch
			{
				e.DisplayText = certrificateCaption;
			}
		}

		#region PUBLIC FUNCTIONS

		/// <summary>
		/// This constructor is only initial constructor offering for only file based functionallity.
		/// Thats why user options for individual reports are grayed out
		/// </summary>
		public MlReportSelection(MyTreeList treeList)
			: this()
		{
			this.treeList = treeList;
		}

		/// <summary>
		/// datasourceTV is read by every create, PDF and print action.
		/// </summary>
		public MlReportSelection(MyTreeList treeList, ListTreeViewData listTreeViewData)
			: this(treeList)
		{
			this.datasourceTV = listTreeViewData;
		}

		public MlReportSelection(MyTreeList treeList, GridControl gridControl, ListTreeViewData listTreeViewData)
			: this(treeList)
		{
			this.gridControl = gridControl;
			this.datasourceTV = listTreeViewData;
		}

		/// <summary>
		/// The create buttons follow enable, with null counting as false. The PDF and print
		/// buttons, direct and from a template, follow allowPdf only, so a report with selected but
		/// unlicensed objects can be opened but not exported or printed.
		/// </summary>
		private void enableButtons(bool? enable, bool allowPdf = false)
		{
			this.btnCreateDropDown.Enabled = enable ?? false;
			this.btnCreatePDFreport.Enabled = allowPdf;
			this.btnPrintReport.Enabled = allowPdf;
			this.bbiCreateFromTemplate.Enabled = enable ?? false;
			this.btnCreatePDFreportFromTemplate.Enabled = allowPdf;
			this.btnPrintReportFromTemplate.Enabled = allowPdf;
		}

		#endregion

		#region SIMPLE BUTTON EVENTS

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Hit-tests the current cursor position so that only a double click on a row cell calls
		/// createReport with this view.
		/// </summary>
		private void gridView1_DoubleClick(object sender, EventArgs e)
		{
			var grid = sender as GridView;
			var ptView = grid.GridControl.PointToClient(Cursor.Position);
			var info = grid.CalcHitInfo(ptView);
			if (info.InRowCell)
			{
				createReport(grid);
			}
		}

        /// <summary>
        /// Detail rows share the same double-click handling.
        /// </summary>
        private void gridView2_DoubleClick(object sender, EventArgs e)
		{
			gridView1_DoubleClick(sender, e);
		}

		/// <summary>
		/// Builds the list when the grid loads, behind a wait cursor; ForceInitialize makes the
		/// grid set up its views from the new data source right away.
		/// </summary>
		private void gridControl1_Load(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				createCertificateList();
				gridControl1.ForceInitialize();
			}
		}

		private void bbiCreateFromTemplate_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.CreateReportFromTemplate();
		}

		private void ReportSelection_Load(object sender, EventArgs e)
		{
			// Default range is the last three months up to today; AddMonths clamps to the month's
			// last day when that day does not exist.
			this.dateEditFrom.EditValue = DateTime.Today.AddMonths(-3);
			this.dateEditTo.EditValue = DateTime.Today;
		}
		
		private void chkboxIncludeMeasurements_CheckedChanged(object sender, EventArgs e)
		{
			CheckEdit chkbox = sender as CheckEdit;

			// The date range matters only when this box is checked, since each action passes the
			// dates only then.
			this.dateFilterPanel.Visible = chkbox.Checked;
		}

		private void dateEditFrom_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Validation is cancelled while From is later than To, which keeps focus in the
			// editor; equal dates pass.
			if (DateTime.Compare(this.dateEditFrom.DateTime.Date, this.dateEditTo.DateTime.Date) == 1)
			{
				e.Cancel = true;
			}
		}

		private void dateEditTo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (DateTime.Compare(this.dateEditFrom.DateTime.Date, this.dateEditTo.DateTime.Date) == 1)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Supplies the message shown when the validation above is cancelled.
		/// </summary>
		private void dateEditFrom_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
		{
			e.ErrorText = ResourceDealer.Properties.ErrorMessages.DateComparisonError;
		}

		private void dateEditTo_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
		{
			e.ErrorText = ResourceDealer.Properties.ErrorMessages.DateComparisonError;
		}

		/// <summary>
		/// Persists the last-used report entries recorded by gridView1_CustomDrawCell and
		/// FindIReport.
		/// </summary>
		private void MlReportSelection_FormClosed(object sender, FormClosedEventArgs e)
		{
			ApplicationSettings.Serialize();
		}

		private void btnCreateMlXML_Click(object sender, EventArgs e)
		{
			try
			{
				// Exceptions from CreateMultiLanguageXmlFile reach the caller unchanged.
				MlReports.CreateMultiLanguageXmlFile();
			}
			catch (Exception)
			{
				throw;
			}
		}

		#endregion

		/// <summary>
		/// Shared by gridView1 and gridView2. Right expands only groups with more than one item,
		/// matching the hidden cell button. Left collapses the focused master row and marks the key
		/// handled, while Up and Down are left to the grid.
		/// </summary>
		private void gridView1_KeyDown(object sender, KeyEventArgs e)
		{
			GridView gview = sender as GridView;
			switch (e.KeyCode)
			{
				case Keys.Right:
					{
						if ((gview?.GetRow(gview.FocusedRowHandle) is ReportPluginGroup pg ? pg : null)?.ReportPluginItems.Count > 1)
						{
							gview.ExpandMasterRow(gview.FocusedRowHandle);
							e.Handled = true;
						}
						break;
					}

				case Keys.Left:
					{
						gview.CollapseMasterRow(gview.FocusedRowHandle);
						e.Handled = true;
						break;
					}
				case Keys.Up:
					break;
				case Keys.Down:
					break;
			}
		}

		/// <summary>
		/// gridView1 has no RowClick subscription, so a mouse down on a row cell is wrapped in
		/// RowClickEventArgs and passed to gridView_RowClick, which updates the selection as the
		/// button is pressed.
		/// </summary>
		private void gridView1_MouseDown(object sender, MouseEventArgs e)
		{
			var view = sender as GridView;
			GridHitInfo info = view.CalcHitInfo(e.Location);
			if(info.InRowCell)
            {
				gridView_RowClick(sender, new RowClickEventArgs(new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta), info.RowHandle));
			}
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			// Uses the focused row's open detail view when there is one, else gridView1.
			// createReport only checks that this view has a focused row, while the report itself
			// comes from SelectedItem.
			var focusedRowItem = gridView1.GetDetailView(gridView1.FocusedRowHandle, 0) ?? gridView1;

			this.createReport(focusedRowItem as GridView);
		}

		private void btnCreateReport_Click(object sender, ItemClickEventArgs e)
		{
			// The create item in the drop-down reuses the button path; both arguments are unused
			// there.
			this.btnCreate_Click(null, null);
		}

		private void btnCreatePDFreport_ItemClick(object sender, EventArgs e)
		{
			this.CreatePDFreport();
		}

		private void btnPrintReport_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.PrintReport();
		}

		private void btnCreateReportFromTemplate_ItemClick(object sender, EventArgs e)
		{
			this.CreateReportFromTemplate();
		}

		private void btnCreatePDFreportFromTemplate_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.CreatePDFReportFromTempalate();
		}

		private void btnPrintReportFromTemplate_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.PrintReportFromTemplate();
		}

		/// <summary>
		/// CreatePDFreport
		/// </summary>
		private void CreatePDFreport()
		{
			GridView selectedReportIsCertificateOrGroup =
				gridView1.GetDetailView(gridView1.FocusedRowHandle, 0) as GridView
				?? gridView1;

			// A true result means the chosen report has no selected objects, which stops before
			// any folder is requested.
			if (this.FindIReport())
			{
				return;
			}

			string destFolder = string.Empty;

			using (XtraFolderBrowserDialog fbd = new XtraFolderBrowserDialog())
			{
				fbd.DialogStyle = DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.Wide;
				fbd.Title = Descriptions.SelectDestinationFolder;
				fbd.Description = Descriptions.SelectDestinationFolder;
				fbd.SelectedPath = CommonData.GetDefaultFolder();

				if (fbd.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}

				// The form closes once a folder is chosen, before the PDF is written.
				this.Close();

				if (string.IsNullOrEmpty(fbd.SelectedPath))
				{
					return;
				}
				else
				{
					destFolder = fbd.SelectedPath;
				}
			}

			using (new WaitCursor())
			{
				RecursiveTreeViewdataCollection recursiveTVD = null;

				// With the checkbox set, ReportTreeListConverter rebuilds the tree from
				// datasourceTV and the From and To values; otherwise the flat data is converted
				// directly.
				if (this.ireport != null && this.chkboxIncludeMeasurements.Checked)
				{
					ReportTreeListConverter upgradedDeletedMeasurements = new ReportTreeListConverter(this.datasourceTV, this.dateEditFrom.EditValue, this.dateEditTo.EditValue);
					recursiveTVD = upgradedDeletedMeasurements.ConvertedTreeList;
				}
				else
				{
					recursiveTVD = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(this.datasourceTV, true);
				}

				using (var reportWizardCreater = new HelperClasses.ReportFormCreator(_selectedReportsItemsInfo, this.datasourceTV, recursiveTVD,  this.ireport, null))
				{
					// The wait splash form is shown before PrintReportToPDF runs.
					SplashScreenManager.ShowForm(null, typeof(WaitProgressForm), true, true, false);
					reportWizardCreater.PrintReportToPDF(destFolder);
				}

				WindowsComponents.Prompt.ShowMessageBoxInfo(string.Format(Messages.ReportCreatedInFolder, destFolder));
			}
		}

		/// <summary>
		/// Asks for an .rtmpl file, checks it and reads its header to find the plugin. Unlike the
		/// other actions, it recomputes the selection from the current tree selection through
		/// ReportFormCreator.GetSelectedReportsInfo instead of reading reports1, so it needs no
		/// grid row. Any exception is logged and leaves the form open.
		/// </summary>
		private void CreateReportFromTemplate()
		{
			try
			{
                string destFile;
				using (XtraOpenFileDialog ofd = new XtraOpenFileDialog())
				{
					ofd.InitialDirectory = ApplicationSettings.ApplicationSettingsPOCO.DatabasePathFolder;
					ofd.Title = Descriptions.SelectTemplateFile;
					ofd.DefaultExt = ".rtmpl";
					ofd.Filter = "Report Template files (*.rtmpl)|*.rtmpl";
					ofd.Multiselect = false;

					if (ofd.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}
					destFile = ofd.FileName;
				}
				
				Checker.ReportChecking(destFile);
				var wizardData = new WData.WizardData(new FileInfo(destFile));

				var reportPluginManager = new ReportPluginManager();
				IReportPlugin plugin = reportPluginManager.GetReportPlugin(wizardData.Header);

				List<RecursiveTreeViewdataCollection> dataObjects = new List<RecursiveTreeViewdataCollection>();

				// One recursive collection per selected node, built from the node and its
				// children.
				foreach (TreeListNode node in this.treeList.Selection)
				{
				  RecursiveTreeViewdataCollection recursiveTVD = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(TreeListHelper.GetListTreeViewDataChildreen(node, treeList, true), false);
				  dataObjects.Add(recursiveTVD);
				}

				this._selectedReportsItemsInfo = ReportFormCreator.GetSelectedReportsInfo(plugin, dataObjects);

				RecursiveTreeViewdataCollection recursiveTVDs = null;
				if (plugin != null && this.chkboxIncludeMeasurements.Checked)
				{
					ReportTreeListConverter upgradedDeletedMeasurements = new ReportTreeListConverter(this.datasourceTV, this.dateEditFrom.EditValue, this.dateEditTo.EditValue);
					recursiveTVDs = upgradedDeletedMeasurements.ConvertedTreeList;
				}
				else
				{
					recursiveTVDs = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(this.datasourceTV, true);
				}

				using (var reportFormCreater = new HelperClasses.ReportFormCreator(_selectedReportsItemsInfo, this.datasourceTV, recursiveTVDs, plugin, wizardData))
				{
					reportFormCreater.createReportFromTemplate();
				}

				this.Close();
			}
			catch (Exception ex)
			{
				MLogger.WriteError("Error while ceating a report from tempalte", ex);
			}
		}

		private void PrintReport()
		{
			using (new WaitCursor())
		{
				GridView selectedReportIsCertificateOrGroup =
					gridView1.GetDetailView(gridView1.FocusedRowHandle, 0) as GridView
					?? gridView1;

				if (this.FindIReport())
				{
					return;
				}

				RecursiveTreeViewdataCollection recursiveTVD = null;
				if (this.ireport != null && this.chkboxIncludeMeasurements.Checked)
				{
					ReportTreeListConverter upgradedDeletedMeasurements = new ReportTreeListConverter(this.datasourceTV, this.dateEditFrom.EditValue, this.dateEditTo.EditValue);
					recursiveTVD = upgradedDeletedMeasurements.ConvertedTreeList;
				}
				else
				{
					recursiveTVD = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(this.datasourceTV, true);
				}


				using (var reportWizardCreater = new HelperClasses.ReportFormCreator(_selectedReportsItemsInfo, this.datasourceTV, recursiveTVD, this.ireport, null))
				{
					// The form closes from the PrintOk event rather than after PrintReport
					// returns.
					reportWizardCreater.PrintOk += (s, args) => { Close(); };
					reportWizardCreater.PrintReport();
				}
			}
		}

		/// <summary>
		/// Create report
		/// </summary>
		private void createReport(GridView grid)
		{
			if (grid is null)
            {
				return;
            }
			// A negative handle means no data row is focused, as for group rows.
			if (grid.FocusedRowHandle > -1)
			{
				try
				{
					using (new WaitCursor())
					{
						if (this.FindIReport())
						{
							return;
						}

						// The form closes before the wizard form is built; the new form is left in
						// FormToShow for the caller to display.
						this.Close();

						RecursiveTreeViewdataCollection recursiveTVD = null;
						if (this.ireport != null && this.chkboxIncludeMeasurements.Checked)
						{
							ReportTreeListConverter upgradedDeletedMeasurements = new ReportTreeListConverter(this.datasourceTV, this.dateEditFrom.EditValue, this.dateEditTo.EditValue);
							recursiveTVD = upgradedDeletedMeasurements.ConvertedTreeList;
						}
						else
						{
							recursiveTVD = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(this.datasourceTV, true);
						}
						using (var reportWizardCreater = new HelperClasses.ReportFormCreator(_selectedReportsItemsInfo, this.datasourceTV, recursiveTVD, this.ireport, null))
						{
							ReportWizardForm frm = reportWizardCreater.CreateReport();
							frm.Focus();
							this.FormToShow = frm;
						}
					}
				}
				catch (MessageBoxException ex)
				{
					WindowsComponents.Prompt.ShowMessageBoxWarning(ex.Message);
				}
				catch (Exception ex)
				{
					MLogger.WriteError("error on create report - double click", ex);
				}
			}
		}

		/// <summary>
		/// Sets ireport, its MlReport and _selectedReportsItemsInfo from SelectedItem, and returns
		/// true when that report has no selected objects so callers stop. For a group it takes the
		/// plugin by id from the shared manager and the item for the stored last-used entry.
		/// Returns false when SelectedItem is neither kind, leaving the previous ireport in place.
		/// </summary>
		private bool FindIReport()
		{
			using (new WaitCursor())
			{
				object val = this.SelectedItem;

				if (val is ReportPluginGroup reportGroup)
				{
					ireport = reportPluginManager.ReportPlugins.FirstOrDefault(rep => rep.CertificateDefinition.Id.Equals(reportGroup.Id));
					ApplicationSettings.ApplicationSettingsPOCO.LastUsedReports.TryGetValue(reportGroup.Id, out var lastUsedReportItem);

					if (lastUsedReportItem is null)
					{
						// Missing entries are created from the first item's culture, falling back
						// to the plugin's CertificateCulture, and stored.
						lastUsedReportItem = new LastUsedReport(reportGroup.Id, null, reportGroup.ReportPluginItems[0].MlReport?.CultureInfo ?? reportGroup.ReportPluginItems[0].MlReport.IReport.CertificateCulture);
						ApplicationSettings.ApplicationSettingsPOCO.LastUsedReports[reportGroup.Id] = lastUsedReportItem;
					}
					try
					{
						// Any exception in this block switches to the group's first item.
						ireport.MlReport = reportGroup.ReportPluginItems.FindByLastUsedReport(lastUsedReportItem).MlReport;
						_selectedReportsItemsInfo = reportGroup.ReportPluginItems.FindByLastUsedReport(lastUsedReportItem).SelectedReportsInfo;
						if (reportGroup.ReportPluginItems.FindByLastUsedReport(lastUsedReportItem).SelectedReportsInfo.SelectedItems.Count == 0)
						{
							return true;
						}
					}
					catch
					{
						ireport.MlReport = reportGroup.ReportPluginItems.FirstOrDefault()?.MlReport;
						_selectedReportsItemsInfo = reportGroup.ReportPluginItems.FirstOrDefault()?.SelectedReportsInfo;
						if (reportGroup.ReportPluginItems.FirstOrDefault()?.SelectedReportsInfo.SelectedItems.Count == 0)
						{
							return true;
						}
					}
				}
				else if (val is ReportPluginItem item)
				{
					// Choosing a detail row stores its culture as the last-used entry under
					// item.Id.
					ApplicationSettings.ApplicationSettingsPOCO.LastUsedReports[item.Id] = new LastUsedReport(item.Id, null, item.MlReport?.CultureInfo ?? item.MlReport.IReport.CertificateCulture);
					ireport = item.MlReport.IReport;
					ireport.MlReport = item.MlReport;
					_selectedReportsItemsInfo = item.SelectedReportsInfo;
					if (item.SelectedReportsInfo.SelectedItems.Count == 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		private void CreatePDFReportFromTempalate()
		{
			try
			{
				string destFile;
				using (XtraOpenFileDialog ofd = new XtraOpenFileDialog())
				{
					ofd.Title = Descriptions.SelectTemplateFile;
					ofd.DefaultExt = ".rtmpl";
					ofd.Filter = "Report Template files (*.rtmpl)|*.rtmpl";
					ofd.Multiselect = false;

					if (ofd.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}
					destFile = ofd.FileName;
				}

				string destFolder = string.Empty;
				using (XtraFolderBrowserDialog fbd = new XtraFolderBrowserDialog())
				{
					fbd.DialogStyle = DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.Wide;
					fbd.Title = Descriptions.SelectDestinationFolder;
					fbd.SelectedPath = CommonData.GetDefaultFolder();

					if (fbd.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}

					if (string.IsNullOrEmpty(fbd.SelectedPath))
					{
						return;
					}
					else
					{
						destFolder = fbd.SelectedPath;
					}
				}
				Checker.ReportChecking(destFile);
				var wizardData = new WData.WizardData(new FileInfo(destFile));

				var reportPluginManager = new ReportPluginManager();
				IReportPlugin plugin = reportPluginManager.GetReportPlugin(wizardData.Header);
				// The template's plugin must match a group in reports1, and the group's item for
				// the header's CertificateCulture supplies the selection; a missing group throws
				// and is logged.
				ReportPluginGroup reportPluginGroup = reports1.FirstOrDefault(x => x.Id == plugin.CertificateDefinition.Id);
				this._selectedReportsItemsInfo = (reportPluginGroup.ReportPluginItems.GetReportName(wizardData.Header.CertificateCulture)).SelectedReportsInfo;

				RecursiveTreeViewdataCollection recursiveTVD = null;
				if (plugin != null && this.chkboxIncludeMeasurements.Checked)
				{
					ReportTreeListConverter upgradedDeletedMeasurements = new ReportTreeListConverter(this.datasourceTV, this.dateEditFrom.EditValue, this.dateEditTo.EditValue);
					recursiveTVD = upgradedDeletedMeasurements.ConvertedTreeList;
				}
				else
				{
					recursiveTVD = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(this.datasourceTV, true);
				}

				using (var reportFormCreater = new HelperClasses.ReportFormCreator(_selectedReportsItemsInfo, this.datasourceTV,  recursiveTVD, plugin, wizardData))
				{
					reportFormCreater.createPDFFromTemplate(destFolder);
				}

        // The form closes only after the PDF is written and the folder message is shown.
        Prompt.ShowMessageBoxInfo(string.Format(Messages.ReportCreatedInFolder, destFolder));
        
          this.Close();
        
      }
			catch (Exception ex)
			{
				MLogger.WriteError("Error while ceating a report from tempalte", ex);
			}
		}

		/// <summary>
		/// Same flow as the PDF template export but without a folder; the form closes after
		/// printReportFromTemplate returns.
		/// </summary>
		private void PrintReportFromTemplate()
		{
			try
			{
				string destFile;
				using (XtraOpenFileDialog ofd = new XtraOpenFileDialog())
				{
					ofd.Title = Descriptions.SelectTemplateFile;
					ofd.DefaultExt = ".rtmpl";
					ofd.Filter = "Report Template files (*.rtmpl)|*.rtmpl";
					ofd.Multiselect = false;

					if (ofd.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}
					destFile = ofd.FileName;
				}
				
				Checker.ReportChecking(destFile);
				var wizardData = new WData.WizardData(new FileInfo(destFile));

				var reportPluginManager = new ReportPluginManager();
				IReportPlugin plugin = reportPluginManager.GetReportPlugin(wizardData.Header);
				ReportPluginGroup reportGroort = reports1.FirstOrDefault(x => x.Id == plugin.CertificateDefinition.Id);
				this._selectedReportsItemsInfo = (reportGroort.ReportPluginItems.GetReportName(wizardData.Header.CertificateCulture)).SelectedReportsInfo;

				RecursiveTreeViewdataCollection recursiveTVD = null;
				if (plugin != null && this.chkboxIncludeMeasurements.Checked)
				{
					ReportTreeListConverter upgradedDeletedMeasurements = new ReportTreeListConverter(this.datasourceTV, this.dateEditFrom.EditValue, this.dateEditTo.EditValue);
					recursiveTVD = upgradedDeletedMeasurements.ConvertedTreeList;
				}
				else
				{
					recursiveTVD = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(this.datasourceTV, true);
				}

				using (var reportFormCreater = new HelperClasses.ReportFormCreator(_selectedReportsItemsInfo, this.datasourceTV, recursiveTVD, plugin, wizardData))
				{
					reportFormCreater.printReportFromTemplate();
				}

				this.Close();
			}
			catch (Exception ex)
			{
				MLogger.WriteError("Error while ceating a report from tempalte", ex);
			}
		}

		#region EVENTS

		protected override void Dispose(bool disposing)
		{
			// The designer container owns the popup menus and the bar manager created with it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///   <para>MouseWehel scroll doesn't work due to showing gridview in unvisible 'areas'.</para>
		///   <para>And mouse is allwayz top of visible gridview area.</para>
		///   <para>This hack corrects that scolling using mouse over gridview is nto scrolling in gridview, but in the gridControl, which is placed in scrollableControl.</para>
		/// </summary>
		private void gridView1_MouseWheel(object sender, MouseEventArgs e)
		{
			// A positive Delta scrolls up. For example, at Value 60 with Delta 120 the result
			// would be -60, so it is clamped to 0.
			if (xtraScrollableControl1.VerticalScroll.Value - e.Delta < 0)
			{
				xtraScrollableControl1.VerticalScroll.Value = 0;
				return;
			}
			xtraScrollableControl1.VerticalScroll.Value -= e.Delta;
		}

		private void gridView_RowClick(object sender, RowClickEventArgs e)
		{
			var view = (GridView)sender;
			this.SelectedItem = view.GetRow(e.RowHandle);
			// Refresh makes the draw handlers repaint with the new SelectedItem colour.
			gridControl1.Refresh();

			if (this.SelectedItem is ReportPluginGroup cn)
			{
				LastUsedReport lastUsedReport = null;
				// The fallback entry uses the first item's culture or, without an ML report, the
				// plugin's culture.
				if (cn.ReportPluginItems[0].MlReport is not null)
				{
					lastUsedReport = new LastUsedReport(cn.Id, null, cn.ReportPluginItems[0].MlReport?.CultureInfo);
				}
				else
				{
					lastUsedReport = new LastUsedReport(cn.Id, null, cn.ReportPluginItems[0].MlReport.IReport.CertificateCulture);
				}
				// Unlike gridView1_CustomDrawCell, this lookup does not store the fallback entry.
				LastUsedReport lastUsedCulture = ApplicationSettings.ApplicationSettingsPOCO.LastUsedReports.GetValueOrDefault(cn.Id, lastUsedReport);
				try
				{

					if (lastUsedCulture is null)
					{
						enableButtons(false);
					}
					else
					{
						// Falls back to the first item when none has the last-used culture; PDF
						// and print are allowed only when that item has a licensed object.
						ReportPluginItem report = cn.ReportPluginItems.GetReportName(lastUsedCulture.CultureInfo);
						if(report is null)
                        {
							report = cn.ReportPluginItems[0];
                        }
						bool allowPdf = report.SelectedReportsInfo.LicensedItems.Count > 0;
						enableButtons(report.SelectedReportsInfo.SelectedItems.Count != 0, allowPdf);
					}
				}
				catch (Exception ex)
				{
                    Console.WriteLine(ex);
                    throw;
                }
			}
			else
            {
				enableButtons(false, false);
            }
		}

		private void gridView2_RowClick(object sender, RowClickEventArgs e)
		{
			var view = (GridView)sender;
			this.SelectedItem = view.GetRow(e.RowHandle);
			gridControl1.Refresh();

			// A multi-selected report is checked against a licence table over all serials
			// collected for it; other reports only need one licensed object. The temporary
			// LicenseTable is disposed after the check.
			if (this.SelectedItem is ReportPluginItem cert)
			{
                bool reportlicensed;
                using (var licTable = new LicenseTable(cert.SelectedReportsInfo.Serials, FeatureName.ProfileLicense))
			    {
                    if (DealerSpecificProperties.LicensingDisabled)
                    {
                        reportlicensed = true;
                    }
                    else
                    {
                        if (cert.MlReport.IReport.IsMultiSelectedReport)
						{
							reportlicensed = licTable.PreveriNaborDovoljenjZaReport(cert.MlReport.IReport.CertificateDefinition.Id, cert.MlReport?.CultureInfo);
						}
						else
						{
                            reportlicensed = (cert.SelectedReportsInfo.LicensedItems.Count > 0);
						}
					}
				}

                enableButtons(cert.SelectedReportsInfo.SelectedItems.Count != 0, reportlicensed);
			}
			else
            {
				enableButtons(false, false);
            }
		}

		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MlReportSelection));
			GridLevelNode gridLevelNode1 = new GridLevelNode();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colReportId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colGroup = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.btnCreateFromTemplate = new DevExpress.XtraEditors.DropDownButton();
			this.pmCreateFromTemplate = new DevExpress.XtraBars.PopupMenu(this.components);
			this.bbiCreateFromTemplate = new DevExpress.XtraBars.BarButtonItem();
			this.btnCreatePDFreportFromTemplate = new DevExpress.XtraBars.BarButtonItem();
			this.btnPrintReportFromTemplate = new DevExpress.XtraBars.BarButtonItem();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.bbiCreate = new DevExpress.XtraBars.BarButtonItem();
			this.btnCreatePDFreport = new DevExpress.XtraBars.BarButtonItem();
			this.btnPrintReport = new DevExpress.XtraBars.BarButtonItem();
			this.btnCreateMlXML = new DevExpress.XtraEditors.SimpleButton();
			this.btnCreateDropDown = new DevExpress.XtraEditors.DropDownButton();
			this.pmCreate = new DevExpress.XtraBars.PopupMenu(this.components);
			this.panelFilter = new DevExpress.XtraEditors.PanelControl();
			this.dateFilterPanel = new DevExpress.XtraEditors.PanelControl();
			this.dateEditFrom = new DevExpress.XtraEditors.DateEdit();
			this.labelFrom = new DevExpress.XtraEditors.LabelControl();
			this.labelTo = new DevExpress.XtraEditors.LabelControl();
			this.dateEditTo = new DevExpress.XtraEditors.DateEdit();
			this.chkboxIncludeMeasurements = new DevExpress.XtraEditors.CheckEdit();
			this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pmCreateFromTemplate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pmCreate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelFilter)).BeginInit();
			this.panelFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateFilterPanel)).BeginInit();
			this.dateFilterPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEditFrom.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTo.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkboxIncludeMeasurements.Properties)).BeginInit();
			this.xtraScrollableControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridView2
			// 
			this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName});
			this.gridView2.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridView2.GridControl = this.gridControl1;
			this.gridView2.LevelIndent = 3;
			this.gridView2.Name = "gridView2";
			this.gridView2.OptionsBehavior.Editable = false;
			this.gridView2.OptionsBehavior.ReadOnly = true;
			this.gridView2.OptionsDetail.AllowZoomDetail = false;
			this.gridView2.OptionsDetail.EnableMasterViewMode = false;
			this.gridView2.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
			this.gridView2.OptionsView.ShowColumnHeaders = false;
			this.gridView2.OptionsView.ShowGroupPanel = false;
			this.gridView2.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridView2.OptionsView.ShowIndicator = false;
			this.gridView2.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridView2.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colName, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridView2.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridView2_RowClick);
			this.gridView2.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView2_CustomDrawCell);
			this.gridView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
			this.gridView2.DoubleClick += new System.EventHandler(this.gridView2_DoubleClick);
			this.gridView2.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseWheel);
			// 
			// colName
			// 
			resources.ApplyResources(this.colName, "colName");
			this.colName.FieldName = "Name";
			this.colName.Name = "colName";
			this.colName.OptionsColumn.AllowEdit = false;
			this.colName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.colName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			// 
			// gridControl1
			// 
			this.gridControl1.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.gridControl1, "gridControl1");
			gridLevelNode1.LevelTemplate = this.gridView2;
			gridLevelNode1.RelationName = "ReportPluginItems";
			this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
			this.gridControl1.Load += new System.EventHandler(this.gridControl1_Load);
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReportId,
            this.colGroup});
			this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.GroupCount = 1;
			resources.ApplyResources(this.gridView1, "gridView1");
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.AutoExpandAllGroups = true;
			this.gridView1.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsBehavior.ReadOnly = true;
			this.gridView1.OptionsCustomization.AllowColumnMoving = false;
			this.gridView1.OptionsCustomization.AllowColumnResizing = false;
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsDetail.AllowZoomDetail = false;
			this.gridView1.OptionsDetail.ShowDetailTabs = false;
			this.gridView1.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsEditForm.ShowOnEnterKey = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsEditForm.ShowOnF2Key = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsFilter.AllowFilterEditor = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
			this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.gridView1.OptionsMenu.ShowSplitItem = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gridView1.OptionsSelection.UseIndicatorForSelection = false;
			this.gridView1.OptionsView.ShowColumnHeaders = false;
			this.gridView1.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colGroup, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colReportId, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
			this.gridView1.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridView1_MasterRowExpanded);
			this.gridView1.MasterRowCollapsed += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridView1_MasterRowCollapsed);
			this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
			this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
			this.gridView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseWheel);
			this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
			// 
			// colReportId
			// 
			this.colReportId.AppearanceCell.Options.UseTextOptions = true;
			this.colReportId.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colReportId, "colReportId");
			this.colReportId.FieldName = "Id";
			this.colReportId.Name = "colReportId";
			this.colReportId.OptionsColumn.AllowEdit = false;
			this.colReportId.OptionsColumn.ReadOnly = true;
			this.colReportId.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			// 
			// colGroup
			// 
			resources.ApplyResources(this.colGroup, "colGroup");
			this.colGroup.FieldName = "CertificateGroup";
			this.colGroup.Name = "colGroup";
			this.colGroup.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.btnCreateFromTemplate);
			this.panelControl1.Controls.Add(this.btnCreateMlXML);
			this.panelControl1.Controls.Add(this.btnCreateDropDown);
			this.panelControl1.Controls.Add(this.btnCancel);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Name = "panelControl1";
			// 
			// btnCreateFromTemplate
			// 
			resources.ApplyResources(this.btnCreateFromTemplate, "btnCreateFromTemplate");
			this.btnCreateFromTemplate.DropDownControl = this.pmCreateFromTemplate;
			this.btnCreateFromTemplate.MenuManager = this.barManager1;
			this.btnCreateFromTemplate.Name = "btnCreateFromTemplate";
			this.btnCreateFromTemplate.Click += new System.EventHandler(this.btnCreateReportFromTemplate_ItemClick);
			// 
			// pmCreateFromTemplate
			// 
			this.pmCreateFromTemplate.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCreateFromTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCreatePDFreportFromTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPrintReportFromTemplate)});
			this.pmCreateFromTemplate.Manager = this.barManager1;
			this.pmCreateFromTemplate.Name = "pmCreateFromTemplate";
			// 
			// bbiCreateFromTemplate
			// 
			resources.ApplyResources(this.bbiCreateFromTemplate, "bbiCreateFromTemplate");
			this.bbiCreateFromTemplate.Id = 1;
			this.bbiCreateFromTemplate.Name = "bbiCreateFromTemplate";
			this.bbiCreateFromTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateFromTemplate_ItemClick);
			// 
			// btnCreatePDFreportFromTemplate
			// 
			resources.ApplyResources(this.btnCreatePDFreportFromTemplate, "btnCreatePDFreportFromTemplate");
			this.btnCreatePDFreportFromTemplate.Id = 2;
			this.btnCreatePDFreportFromTemplate.Name = "btnCreatePDFreportFromTemplate";
			this.btnCreatePDFreportFromTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreatePDFreportFromTemplate_ItemClick);
			// 
			// btnPrintReportFromTemplate
			// 
			resources.ApplyResources(this.btnPrintReportFromTemplate, "btnPrintReportFromTemplate");
			this.btnPrintReportFromTemplate.Id = 5;
			this.btnPrintReportFromTemplate.Name = "btnPrintReportFromTemplate";
			this.btnPrintReportFromTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintReportFromTemplate_ItemClick);
			// 
			// barManager1
			// 
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiCreate,
            this.bbiCreateFromTemplate,
            this.btnCreatePDFreportFromTemplate,
            this.btnCreatePDFreport,
            this.btnPrintReport,
            this.btnPrintReportFromTemplate});
			this.barManager1.MaxItemId = 6;
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.barDockControlTop.Manager = this.barManager1;
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.Manager = this.barManager1;
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.Manager = this.barManager1;
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.Manager = this.barManager1;
			// 
			// bbiCreate
			// 
			resources.ApplyResources(this.bbiCreate, "bbiCreate");
			this.bbiCreate.Id = 0;
			this.bbiCreate.Name = "bbiCreate";
			this.bbiCreate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreateReport_Click);
			// 
			// btnCreatePDFreport
			// 
			resources.ApplyResources(this.btnCreatePDFreport, "btnCreatePDFreport");
			this.btnCreatePDFreport.Id = 3;
			this.btnCreatePDFreport.Name = "btnCreatePDFreport";
			this.btnCreatePDFreport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreatePDFreport_ItemClick);
			// 
			// btnPrintReport
			// 
			resources.ApplyResources(this.btnPrintReport, "btnPrintReport");
			this.btnPrintReport.Id = 4;
			this.btnPrintReport.Name = "btnPrintReport";
			this.btnPrintReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintReport_ItemClick);
			// 
			// btnCreateMlXML
			// 
			resources.ApplyResources(this.btnCreateMlXML, "btnCreateMlXML");
			this.btnCreateMlXML.Name = "btnCreateMlXML";
			this.btnCreateMlXML.Click += new System.EventHandler(this.btnCreateMlXML_Click);
			// 
			// btnCreateDropDown
			// 
			resources.ApplyResources(this.btnCreateDropDown, "btnCreateDropDown");
			this.btnCreateDropDown.DropDownControl = this.pmCreate;
			this.btnCreateDropDown.MenuManager = this.barManager1;
			this.btnCreateDropDown.Name = "btnCreateDropDown";
			this.btnCreateDropDown.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// pmCreate
			// 
			this.pmCreate.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCreate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCreatePDFreport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPrintReport)});
			this.pmCreate.Manager = this.barManager1;
			this.pmCreate.Name = "pmCreate";
			// 
			// panelFilter
			// 
			resources.ApplyResources(this.panelFilter, "panelFilter");
			this.panelFilter.Controls.Add(this.dateFilterPanel);
			this.panelFilter.Controls.Add(this.chkboxIncludeMeasurements);
			this.panelFilter.Name = "panelFilter";
			// 
			// dateFilterPanel
			// 
			resources.ApplyResources(this.dateFilterPanel, "dateFilterPanel");
			this.dateFilterPanel.Controls.Add(this.dateEditFrom);
			this.dateFilterPanel.Controls.Add(this.labelFrom);
			this.dateFilterPanel.Controls.Add(this.labelTo);
			this.dateFilterPanel.Controls.Add(this.dateEditTo);
			this.dateFilterPanel.Name = "dateFilterPanel";
			// 
			// dateEditFrom
			// 
			resources.ApplyResources(this.dateEditFrom, "dateEditFrom");
			this.dateEditFrom.MenuManager = this.barManager1;
			this.dateEditFrom.Name = "dateEditFrom";
			this.dateEditFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.dateEditFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEditFrom.Properties.Buttons"))))});
			this.dateEditFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEditFrom.Properties.CalendarTimeProperties.Buttons"))))});
			this.dateEditFrom.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.dateEditFrom_InvalidValue);
			this.dateEditFrom.Validating += new System.ComponentModel.CancelEventHandler(this.dateEditFrom_Validating);
			// 
			// labelFrom
			// 
			this.labelFrom.Appearance.Options.UseTextOptions = true;
			this.labelFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelFrom, "labelFrom");
			this.labelFrom.Name = "labelFrom";
			// 
			// labelTo
			// 
			this.labelTo.Appearance.Options.UseTextOptions = true;
			this.labelTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelTo, "labelTo");
			this.labelTo.Name = "labelTo";
			// 
			// dateEditTo
			// 
			resources.ApplyResources(this.dateEditTo, "dateEditTo");
			this.dateEditTo.MenuManager = this.barManager1;
			this.dateEditTo.Name = "dateEditTo";
			this.dateEditTo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.dateEditTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEditTo.Properties.Buttons"))))});
			this.dateEditTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEditTo.Properties.CalendarTimeProperties.Buttons"))))});
			this.dateEditTo.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.dateEditTo_InvalidValue);
			this.dateEditTo.Validating += new System.ComponentModel.CancelEventHandler(this.dateEditTo_Validating);
			// 
			// chkboxIncludeMeasurements
			// 
			resources.ApplyResources(this.chkboxIncludeMeasurements, "chkboxIncludeMeasurements");
			this.chkboxIncludeMeasurements.MenuManager = this.barManager1;
			this.chkboxIncludeMeasurements.Name = "chkboxIncludeMeasurements";
			this.chkboxIncludeMeasurements.Properties.Caption = resources.GetString("chkboxIncludeMeasurements.Properties.Caption");
			this.chkboxIncludeMeasurements.CheckedChanged += new System.EventHandler(this.chkboxIncludeMeasurements_CheckedChanged);
			// 
			// xtraScrollableControl1
			// 
			this.xtraScrollableControl1.Controls.Add(this.gridControl1);
			resources.ApplyResources(this.xtraScrollableControl1, "xtraScrollableControl1");
			this.xtraScrollableControl1.Name = "xtraScrollableControl1";
			// 
			// MlReportSelection
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.xtraScrollableControl1);
			this.Controls.Add(this.panelFilter);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MlReportSelection";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MlReportSelection_FormClosed);
			this.Load += new System.EventHandler(this.ReportSelection_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pmCreateFromTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pmCreate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelFilter)).EndInit();
			this.panelFilter.ResumeLayout(false);
			this.panelFilter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateFilterPanel)).EndInit();
			this.dateFilterPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateEditFrom.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditFrom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTo.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkboxIncludeMeasurements.Properties)).EndInit();
			this.xtraScrollableControl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private DevExpress.XtraEditors.SimpleButton btnCancel;
        /// <summary>
        /// Master grid inside xtraScrollableControl1; its detail level shows gridView2 through the
        /// ReportPluginItems relation.
        /// </summary>
        private GridControl gridControl1;
        /// <summary>
        /// Shows ReportPluginGroup rows grouped by CertificateGroup and sorted by group, then by
        /// Id.
        /// </summary>
        private GridView gridView1;
		private PanelControl panelControl1;
		private GridColumn colReportId;
		/// <summary>
		/// Click runs btnCreate_Click; its pmCreate popup holds the create, PDF and print items.
		/// </summary>
		private DevExpress.XtraEditors.DropDownButton btnCreateDropDown;
		private PopupMenu pmCreate;
		private BarButtonItem bbiCreate;
		private BarButtonItem bbiCreateFromTemplate;
		private BarManager barManager1;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private PanelControl panelFilter;
		private DevExpress.XtraEditors.DateEdit dateEditTo;
		private DevExpress.XtraEditors.DateEdit dateEditFrom;
		private DevExpress.XtraEditors.LabelControl labelTo;
		private DevExpress.XtraEditors.LabelControl labelFrom;
		private PanelControl dateFilterPanel;
		private DevExpress.XtraEditors.CheckEdit chkboxIncludeMeasurements;
		/// <summary>
		/// Shows ReportPluginItem rows sorted by Name and shares the KeyDown and MouseWheel
		/// handlers with gridView1.
		/// </summary>
		private GridView gridView2;
		private GridColumn colName;
		/// <summary>
		/// Vertical scrolling is driven by ResetScrollableControl sizing and by
		/// gridView1_MouseWheel.
		/// </summary>
		private XtraScrollableControl xtraScrollableControl1;
		private DevExpress.XtraEditors.SimpleButton btnCreateMlXML;
		private GridColumn colGroup;
		private BarButtonItem btnCreatePDFreport;
		private BarButtonItem btnCreatePDFreportFromTemplate;
		private BarButtonItem btnPrintReport;
		private BarButtonItem btnPrintReportFromTemplate;
		private PopupMenu pmCreateFromTemplate;
		/// <summary>
		/// Click starts the template flow directly; its pmCreateFromTemplate popup holds the three
		/// template items.
		/// </summary>
		private DevExpress.XtraEditors.DropDownButton btnCreateFromTemplate;

		#endregion
	}
}
