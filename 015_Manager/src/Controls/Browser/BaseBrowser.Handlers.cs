/*
 * Event handlers of the project window, grouped by region: window life cycle, saving and
 * uploading, reports and printing, clipboard actions, adding measurements, inspections and
 * autotests from popups, editing names and comments, attachments, tree behaviour, search, the risk
 * analysis filter and PV modules. Most handlers are thin: they read the focused record of
 * treeList1 and call other members of the class, such as SaveDatabase, SetCopiedNode,
 * PasteCopiedNode, AddMeasurement and AddAutoTest. Handlers that change data set IsModified on the
 * node and IsDirty on DatasourceTv, then refresh the node. Save, upload and report handlers first
 * close or commit the tree's editor, so that a pending cell edit is part of what they work on.
 * addedAttachments links newly added archive entries to the files they came from; OpenAttachment
 * relies on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Ion.PvDb.Core.Models;
using Manager.AppUtility;
using Manager.Cloud;
using Manager.Communication;
using Manager.Controls.Browser.PV;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Database.DataSets;
using Manager.DevHelper;
using Manager.Helpers;
using Manager.InspectionControls;
using Manager.Main.Autotest;
using Manager.Main.Communication;
using Manager.ReportWizard;
using Manager.Util;
using Manager.WindowsComponents;
using Microsoft.Extensions.DependencyInjection;
using ResourceDealer.Properties;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// The handlers that the project window's designer wires to its ribbon, menus, tree and panels.
    /// </summary>
    public partial class BaseBrowser
    {
        #region Window

        /// <summary>
        /// The resize handler is removed before it is added, so a second Load does not subscribe it
        /// twice.
        /// </summary>
        private void BaseBrowser_Load(object sender, EventArgs e)
        {
            // The grid windows bind the tree in their own Load; this only lays out the docks.
            if (MdiParent is MainForm mainForm)
            {
                mainForm.Resize -= OnVerticalResize;
                mainForm.Resize += OnVerticalResize;
            }
            // Binds the search box to the tree; the actual matching is done in
            // treeList1_FilterNode.
            searchControl1.Client = treeList1;
            // When an editor closes, the name column returns to read-only; bbiEdit_ItemClick turns
            // it on only for the edit it starts.
            treeList1.HiddenEditor += (s, a) => tlcName.OptionsColumn.AllowEdit = false;
        }

        /// <summary>
        /// Each time the window becomes active, it refreshes the cloud command states and the item
        /// links, because these depend on the active document.
        /// </summary>
        private void Browser_Activated(object sender, EventArgs e)
        {
            EvaluateCloudCommands();
            ShowItemLinks();
        }

        private void BaseBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pending cell edits are committed, so the save question that follows sees them.
            treeList1.CloseEditor();
            treeList1.EndCurrentEdit();
            // The copied data is cleared only when it came from this window's tree, so a copy
            // taken from another project window survives this window closing.
            if (ReferenceEquals(SelectedDataHelper.SourceList, treeList1))
            {
                SelectedDataHelper.ClearCopiedData();
            }
            ((IDisposable)pvModuleLink)?.Dispose();
            // Unsubscribing stops the main form from calling into a closed window when it is
            // resized.
            if (MdiParent is MainForm mainForm)
            {
                mainForm.Resize -= OnVerticalResize;
            }
        }

        private void RibbonControl1_Merge(object sender, RibbonMergeEventArgs e)
        {
            // After a merge the merged copy of the child's selected page is shown (merged pages
            // are copies, found in MergedPages).
            var parentRibbon = sender as RibbonControl;
            var childPage = e.MergedChild?.SelectedPage;
            // Pages are matched by caption; when no merged page has the caption, the selected page
            // stays as it is.
            var mergedPage = parentRibbon?.MergedPages.Cast<RibbonPage>().FirstOrDefault(p => p.Text == childPage?.Text);
            if (mergedPage != null)
            {
                parentRibbon.SelectedPage = mergedPage;
            }
        }

        private void BarManager1_HighlightedLinkChanged(object sender, HighlightedLinkChangedEventArgs e)
        {
            // A highlighted menu item shows its hint in the tool tip of the tree.
            if (e.Link?.Item?.Hint is string hint && !string.IsNullOrEmpty(hint))
            {
                // The hint appears at the current mouse position; a link without a hint, or with
                // an empty one, hides any hint that is showing.
                toolTipController1.ShowHint(hint, MousePosition);
            }
            else
            {
                toolTipController1.HideHint();
            }
        }

        #endregion

        #region Save and save as

        /// <summary>
        /// An async void handler must catch its own exceptions, because nothing awaits it. Cloud
        /// commands are re-evaluated once the save finishes, whatever its result.
        /// </summary>
        private async void Save_ItemClick(object sender, ItemClickEventArgs e)
        {
            treeList1.CloseEditor();
            treeList1.EndCurrentEdit();
            try
            {
                // false selects a plain save, while SaveAs_ItemClick passes true.
                await SaveDatabase(false);
                EvaluateCloudCommands();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Failed to save database.", ex);
            }
        }

        private async void SaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
            treeList1.CloseEditor();
            treeList1.EndCurrentEdit();
            try
            {
                await SaveDatabase(true);
                EvaluateCloudCommands();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Failed to save database.", ex);
            }
        }

        /// <summary>
        /// Uploading works from the file on disk, so the current edit is committed and the project
        /// saved before anything is sent.
        /// </summary>
        private async void Upload_ItemClick(object sender, ItemClickEventArgs e)
        {
            treeList1.CloseEditor();
            treeList1.EndCurrentEdit();
            try
            {
                // The instrument gets the stored file, so the project is saved first.
                var save = await SaveDatabase(false);
                // A failed save, or one whose value is false, ends the upload before any
                // communication starts.
                if (save.IsFailed || !save.Value)
                {
                    return;
                }
                // Sends just this project's file, from the path the archive was saved to, through
                // a modal communication dialog.
                using (var comDialog = new CommunicationDialog(new ProjectsUploadSequence(new[] { new ProjectFile(DatasourceTv.FileArchiveInfo.FileInfo.FullName) })))
                {
                    comDialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.Upload_ItemClick", ex);
            }
        }

        #endregion

        #region Reports and printing

        private void CreateReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowReportSelection();
        }

        private void CreateReportFromTemplate_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                treeList1.CloseEditor();
                // The grid is passed only when this window also implements ITableViewControl;
                // otherwise the report selection gets null for it.
                using (var selection = new MlReportSelection(treeList1, (this as ITableViewControl)?.GetGridControl(), DatasourceTv))
                {
                    selection.CreateFromTemplate();
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.CreateReportFromTemplate_ItemClick", ex, true);
            }
        }

        private void ShowReportSelection()
        {
            try
            {
                treeList1.CloseEditor();
                using (var selection = new MlReportSelection(treeList1, (this as ITableViewControl)?.GetGridControl(), DatasourceTv))
                {
                    selection.ShowDialog(this);
                    // After the modal selection closes, any form it prepared is shown non-modally.
                    selection.FormToShow?.Show();
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.ShowReportSelection", ex, true);
            }
        }

        private void ManageReports_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The wizard is shown non-modally and has no owner, so it stays open on its own.
                var wizard = new ReportMDIWizardForm();
                wizard.Show();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.ManageReports_ItemClick", ex, true);
            }
        }

        /// <summary>
        /// The results and custom print buttons both show the unfiltered preview; only the filtered
        /// basic report passes true.
        /// </summary>
        private void PrintResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowPrintPreview(false);
        }

        private void btnCustomPrintResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowPrintPreview(false);
        }

        private void btnFilteredBasicReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowPrintPreview(true);
        }

        /// <summary>
        /// A web report needs the project to be in the cloud, so a local project is first saved
        /// there.
        /// </summary>
        private async void WebReportsBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // A web report is made from the project's file in the cloud, so a project stored
                // on this computer is saved to the cloud first, once the user agrees.
                if (DatasourceTv.CloudFileInfo == null && (!Prompt.ShowMessageBoxQuestion(Messages.WebReportNeedsCloudProject, FindForm()) || (await SaveDatabaseToCloud(btnSaveToCloud.Caption)).IsFailed || DatasourceTv.CloudFileInfo == null))
                {
                    return;
                }

                // The root node is the one whose ParentID is "-1"; its Id goes to the selection,
                // or null if no such node exists.
                var root = DatasourceTv.FirstOrDefault(x => x.ParentID == "-1");
                // The authentication service and logger are resolved from the application's
                // service provider; GetService returns null for a service that is not registered.
                using (var selection = new WebReportSelection(DatasourceTv.CloudFileInfo, ApplicationInfoBase.Current.ServiceProvider.GetService<Ion.Cloud.Auth.Models.Contracts.IAuthService>(), ApplicationInfoBase.Current.ServiceProvider.GetService<Ion.Tools.IonLogger.IIonLogger>(), CloudAgent.CloudService, root?.Id))
                {
                    selection.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.WebReportsBarButton_ItemClick", ex, true);
            }
        }

        private void btnPrintTreeView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only the nodes as they are expanded now are printed.
            treeList1.OptionsPrint.PrintAllNodes = false;
            // PrintAllNodes is a setting kept on the tree, so each print button sets it before
            // every preview.
            treeList1.ShowRibbonPrintPreview();
        }

        private void btnPrintAllNodes_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Prints every node, collapsed ones included.
            treeList1.OptionsPrint.PrintAllNodes = true;
            treeList1.ShowRibbonPrintPreview();
        }

        #endregion

        #region Copy, cut, paste and delete

        /// <summary>
        /// The ribbon buttons and the context menu items come in pairs that call the same method:
        /// false copies, true cuts.
        /// </summary>
        private void Copy_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetCopiedNode(false);
        }

        private void Cut_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetCopiedNode(true);
        }

        private void bbiCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetCopiedNode(false);
        }

        private void bbiCut_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetCopiedNode(true);
        }

        /// <summary>
        /// true pastes as new nodes, and the "as same" variants pass false; the wait cursor stays
        /// for the whole paste.
        /// </summary>
        private void PasteAsNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (new WaitCursor())
            {
                PasteCopiedNode(true);
            }
        }

        private void PasteAsSame_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (new WaitCursor())
            {
                PasteCopiedNode(false);
            }
        }

        private void bbiPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (new WaitCursor())
            {
                PasteCopiedNode(true);
            }
        }

        private void btnPasteAsSame_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (new WaitCursor())
            {
                PasteCopiedNode(false);
            }
        }

        /// <summary>
        /// Unlike the Delete key in TreeList1_KeyDown, the menu command logs any exception raised
        /// by the deletion.
        /// </summary>
        private void bbiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                DeleteSelectedNodes();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.bbiDelete_ItemClick", ex);
            }
        }

        private void btnCopyGuidToClipboard_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copies the focused node's Id; nothing is copied when no record is focused.
            if (treeList1.GetDataRecordByNode(treeList1.FocusedNode) is ITreeViewData data)
            {
                Clipboard.SetText(data.Id);
            }
        }

        #endregion

        #region Add measurements, inspections and autotests

        /// <summary>
        /// Measurements are listed under the Function data type and inspections under Inspection;
        /// both share one popup grid.
        /// </summary>
        private void AddMeasurementsBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowMeasurementsDropDown(e, StructureObjectDataType.Function);
        }

        private void AddInspectionsBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowMeasurementsDropDown(e, StructureObjectDataType.Inspection);
        }

        /// <summary>
        /// Lists the measurements (or inspections) of the project's region, grouped, under the
        /// clicked button.
        /// </summary>
        private void ShowMeasurementsDropDown(ItemClickEventArgs e, StructureObjectDataType dataType)
        {
            // Measurements and inspections can be added only under a structure object; for any
            // other selection a warning is shown and no popup opens.
            if (!(DatasourceTv?.SelectedElement is TVDStructureObject))
            {
                Prompt.ShowMessageBoxWarning(Messages.NotAllowedOperationForInstrument);
                return;
            }
            var region = CurrentRegion;
            // The region's items that are not obsolete, by name, grouped by their area groups (as
            // the autotest editor lists them).
            if (dataType == StructureObjectDataType.Inspection)
            {
                // Only top-level inspections, those whose Parrent is null, are offered. The second
                // argument to GetByRegion is the negated Constants.Nadstandard.
                measurementsDrowDownGridControl.DataSource = AreaGroupItem<InterLayer.Measurements.DataSets.Inspections.Inspection>.GenerateItems(
                    InterLayer.InterLayer.IntLayer.Inspections.GetByRegion(region, !Constants.Nadstandard)
                        .Where(inspection => !inspection.IsObsolete && inspection.Parrent == null)
                        .OrderBy(inspection => inspection.Name),
                    inspection => inspection.AreaGroups.Where(group => group.InRegions.ContainsRegion(region)));
            }
            else
            {
                measurementsDrowDownGridControl.DataSource = AreaGroupItem<InterLayer.Measurements.DataSets.Measurement.Measurement>.GenerateItems(
                    InterLayer.InterLayer.IntLayer.Measurements.GetByRegion(region, !Constants.Nadstandard)
                        .Where(measurement => !measurement.IsObsolete)
                        .OrderBy(measurement => measurement.Name),
                    measurement => measurement.AreaGroups.Where(group => group.InRegions.ContainsRegion(region)));
            }
            // The Tag records which kind of list is shown in the shared grid.
            measurementsDrowDownGridControl.Tag = dataType;
            measurementsDropDownGridView.ExpandAllGroups();
            var link = e.Link;
            // The popup opens below the clicked link, or at the mouse when the event has no link.
            measurementsDropDownPopup.ShowPopup(link == null ? MousePosition : new Point(link.Bounds.Left, link.Bounds.Bottom));
            // The size is fitted after ShowPopup, once the grid has laid out its rows and its view
            // info exists.
            ResizeMeasurementsPopup(measurementsDropDownGridView.GetViewInfo() as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo);
        }

        private void MeasurementsDropDownGridView_RowClick(object sender, RowClickEventArgs e)
        {
            var gridView = sender as GridView;
            // Group rows only expand and collapse.
            if (gridView == null || gridView.IsGroupRow(e.RowHandle))
            {
                return;
            }
            AddFromMeasurementsDropDown(gridView.GetRow(e.RowHandle) as IAreaGroupItem);
        }

        private void measurementsDropDownGridView_KeyDown(object sender, KeyEventArgs e)
        {
            var gridView = sender as GridView;
            if (gridView == null)
            {
                return;
            }
            // Escape closes the popup; Enter on a data row adds it and is marked handled so the
            // grid does nothing more with it. Enter on a group row is left to the grid.
            if (e.KeyCode == Keys.Escape)
            {
                measurementsDropDownPopup.HidePopup();
            }
            else if (e.KeyCode == Keys.Enter && !gridView.IsGroupRow(gridView.FocusedRowHandle))
            {
                AddFromMeasurementsDropDown(gridView.GetRow(gridView.FocusedRowHandle) as IAreaGroupItem);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the editor for a new measurement or inspection of the picked kind and adds it
        /// under the selected structure object when the editor is saved.
        /// </summary>
        private void AddFromMeasurementsDropDown(IAreaGroupItem row)
        {
            if (row == null)
            {
                return;
            }
            // The popup closes before the editor opens, so it does not stay over the modal dialog.
            measurementsDropDownPopup.HidePopup();
            try
            {
                if (row.GetItem() is InterLayer.Measurements.DataSets.Measurement.Measurement measurement)
                {
                    var viewData = new ObjectFunctionViewData(measurement.Id, CurrentRegion);
                    using (var form = new EditFunctionNew(viewData, DatasourceTv.SelectedElement, null, true))
                    {
                        // Cancelling the editor adds nothing; the unique key is only created after
                        // OK.
                        if (form.ShowDialog(this) != DialogResult.OK)
                        {
                            return;
                        }
                    }
                    // A fresh key is written into the edited element's Id attribute, and the same
                    // key is passed on, so the new node and its XML share one id.
                    var id = DatabaseUtils.GetUniqueKey();
                    viewData.XMLElement.SetAttributeValue(MStructure.Id.StringValue, id);
                    AddMeasurement(viewData.XMLElement, id);
                }
                else if (row.GetItem() is InterLayer.Measurements.DataSets.Inspections.Inspection inspection)
                {
                    // The new inspection's XML carries its id (ToXML writes UniqueId).
                    var id = DatabaseUtils.GetUniqueKey();
                    // Inspections open no editor and are added straight away with default values.
                    var element = new InspectionViewObject(inspection) { UniqueId = id }.ToXML();
                    AddMeasurement(element, id);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.AddFromMeasurementsDropDown", ex, true);
            }
        }

        private void AddAutotestsBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The popup opens at the mouse; groupOfAutotestsPopup_Popup sets which of its items
            // are enabled.
            groupOfAutotestsPopup.ShowPopup(MousePosition);
        }

        private void groupOfAutotestsPopup_Popup(object sender, EventArgs e)
        {
            // Autotests can only go under a structure object; the cloud needs a connection.
            var target = DatasourceTv?.SelectedElement is TVDStructureObject;
            // All three sources need a structure object as target. The cloud item also needs the
            // cloud check to return OK, and that check runs every time the popup opens.
            chooseAutotestsButtonItem.Enabled = target;
            chooseAutotestPcButtonItem.Enabled = target;
            chooseAutotestsCloudButtonItem.Enabled = target && CommonControls.Cloud.CloudTools.CheckIfAvailable() == CommonControls.Cloud.CloudTools.CloudConnectivityStatus.OK;
        }

        /// <summary>
        /// Shows the autotests of the region's autotest group file in the drop-down tree.
        /// </summary>
        private void ChooseAutotestsButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The region's key looks up the configured autotest group file; a region without an
            // entry does nothing, with no message.
            var regionKey = RegionHelper.GetRegionValue(CurrentRegion);
            if (ApplicationSettings.ApplicationSettingsPoco.AutotestGroupPicker.ContainsKey(regionKey))
            {
                ShowAutotestsOfFile(ApplicationSettings.ApplicationSettingsPoco.AutotestGroupPicker[regionKey]);
            }
        }

        private void ChooseAutotestPcButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var ofd = new XtraOpenFileDialog())
            {
                ofd.DefaultExt = ".atmpx";
                // Only .atmpx files are offered, and the file must exist.
                ofd.Filter = string.Format(Resources.DataFiles + " (*.{0})|*.{0}", "atmpx");
                ofd.CheckFileExists = true;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    ShowAutotestsOfFile(ofd.FileName);
                }
            }
        }

        private async void ChooseAutotestsCloudButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                using (var dialog = new CommonControls.Forms.WinExplorer.CloudOpenDialog(".atmpx"))
                {
                    // A cancelled cloud dialog returns before anything is downloaded.
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    // The selected cloud file is fetched and its local path is shown; an
                    // unsuccessful result shows nothing.
                    var result = await new CommonControls.Helper.CloudCommunication().OpenSelectedCloudFile(dialog.FocusedCloudFile, this);
                    if (result.IsSuccess)
                    {
                        ShowAutotestsOfFile(result.Value.filePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception here, whatever its cause, is logged and reported to the user as
                // a lost cloud connection.
                MLogger.WriteError("BaseBrowser.ChooseAutotestsCloudButtonItem_ItemClick", ex, true);
                Prompt.ShowMessageBoxError(Messages.ConnectionCloudLost);
            }
        }

        /// <summary>
        /// Reads an autotest file and lists its groups and autotests in the drop-down tree; a
        /// double-click on an autotest adds it.
        /// </summary>
        private void ShowAutotestsOfFile(string fileName)
        {
            try
            {
                // Reads the whole file before touching the tree, so a file that cannot be read
                // leaves the tree unchanged and shows the file error.
                var data = Manager.Database.Autotests.AutotestTemplate.ReadonlyData.Read(fileName);
                groupOfAutotestsTreeList.DataSource = data.TreeViewLinks;
                groupOfAutotestsTreeList.ExpandAll();
                // The tree is expanded before the popup opens, so every autotest is visible at
                // once.
                autotestDropDownControl.ShowPopup(MousePosition);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.ShowAutotestsOfFile", ex, true);
                Prompt.ShowMessageBoxError(Messages.FileNotReadableOrMissing);
            }
        }

        private void GroupOfAutotestsTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var tree = sender as TreeList;
            // The hit test gives the node under the pointer, so a double-click on empty space does
            // nothing.
            var node = tree?.CalcHitInfo(e.Location).Node;
            if (node == null)
            {
                return;
            }
            // Only an autotest is added, not a group.
            if (tree.GetDataRecordByNode(node) is Manager.Database.Autotests.Autotest autotest && DatasourceTv.SelectedElement is TVDStructureObject owner)
            {
                autotestDropDownControl.HidePopup();
                var element = autotest.ToXML();
                // A new unique key replaces the template's Id on the copy, so adding the same
                // autotest twice gives two distinct nodes.
                element.SetAttributeValue(MStructure.Id.StringValue, DatabaseUtils.GetUniqueKey());
                AddAutoTest(element, owner);
            }
        }

        private void GroupOfAutotestsTreeList_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            // Groups show a folder, open or closed; autotests their own image.
            e.NodeImageIndex = e.Node.HasChildren ? (e.Node.Expanded ? 1 : 0) : 2;
        }

        private void GroupOfAutotestsTreeList_AfterExpand(object sender, NodeEventArgs e)
        {
            (sender as TreeList)?.RefreshNode(e.Node);
        }

        private void GroupOfAutotestsTreeList_AfterCollapse(object sender, NodeEventArgs e)
        {
            (sender as TreeList)?.RefreshNode(e.Node);
        }

        private void autotestDropDownControl_CloseUp(object sender, EventArgs e)
        {
            // Clearing the source when the popup closes means the next file starts from an empty
            // tree.
            groupOfAutotestsTreeList.DataSource = null;
        }

        private void BarButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Recalculate status: rebuild every node's status from its children.
            treeList1.InitializeStatuses();
            treeList1.RefreshDataSource();
            // Marks the project dirty, so the recalculated statuses count as unsaved changes.
            DatasourceTv.IsDirty = true;
        }

        #endregion

        #region Edit, comment and instrument data

        /// <summary>
        /// Also called from F2 in TreeList1_KeyDown with a null event argument, which it does not
        /// use.
        /// </summary>
        private void bbiEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The name cell of the focused node goes into editing; the column is editable only
            // while it does (the designer keeps it read-only, so a click does not start an edit).
            treeList1.FocusedColumn = tlcName;
            tlcName.OptionsColumn.AllowEdit = true;
            treeList1.ShowEditor();
        }

        private void BtnAddComment_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!(treeList1.GetDataRecordByNode(treeList1.FocusedNode) is ITreeViewData data))
            {
                return;
            }
            // A null comment is shown as an empty text.
            memoEdit1.Text = data.Comment ?? string.Empty;
            popupControlContainer.ShowPopup(MousePosition);
        }

        /// <summary>
        /// The comment is taken from the memo when the popup closes, so no separate OK button is
        /// needed.
        /// </summary>
        private void PopupControlContainer_CloseUp(object sender, EventArgs e)
        {
            if (!(treeList1.GetDataRecordByNode(treeList1.FocusedNode) is ITreeViewData data))
            {
                return;
            }
            var comment = memoEdit1.Text;
            // A null comment and an empty text count as the same, so closing without typing leaves
            // the node unmodified and the project clean.
            if ((data.Comment ?? string.Empty) == comment)
            {
                return;
            }
            data.Comment = comment;
            data.IsModified = true;
            DatasourceTv.IsDirty = true;
            treeList1.RefreshNode(treeList1.FocusedNode);
        }

        private void GetInstrumentData_Click(object sender, ItemClickEventArgs e)
        {
            if (!(treeList1.GetDataRecordByNode(treeList1.FocusedNode) is ITreeViewData data))
            {
                return;
            }
            // Only the node's first instrument is shown; a node without instrument data shows
            // nothing.
            var instrument = data.GetInstrumentInfo()?.FirstOrDefault();
            if (instrument != null)
            {
                // The instrument's shown properties, a line each: name and value.
                Prompt.ShowMessageBoxInfo(string.Join(Environment.NewLine, TypeDescriptor.GetProperties(instrument)
                    .Cast<PropertyDescriptor>().Where(p => p.IsBrowsable).Select(p => p.DisplayName + ": " + p.GetValue(instrument))));
            }
        }

        private void OnEditValueChanging(object sender, ChangingEventArgs e)
        {
            // A node name may hold no character that a file name cannot (it names exported files).
            if (e.NewValue is string text && text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                e.Cancel = true;
            }
        }

        private void repositoryItemTextEdit2_Leave(object sender, EventArgs e)
        {
            // Leaving the editor commits its value to the node.
            treeList1.PostEditor();
        }

        private void TreeList1_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // A node name may not be empty.
            if (treeList1.FocusedColumn == tlcName && string.IsNullOrWhiteSpace(e.Value as string))
            {
                e.Valid = false;
                e.ErrorText = Messages.PromptFillFilelds;
            }
        }

        private void TreeList1_EditorKeyDown(object sender, KeyEventArgs e)
        {
            // Escape drops the edit before closing the editor, so the old value stays. Enter
            // commits the value and marks the project dirty, even when the name did not change.
            if (e.KeyCode == Keys.Escape)
            {
                treeList1.CancelCurrentEdit();
                treeList1.CloseEditor();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                treeList1.PostEditor();
                treeList1.CloseEditor();
                DatasourceTv.IsDirty = true;
            }
        }

        #endregion

        #region Attachments

        private void AddAttachment_Click(object sender, ItemClickEventArgs e)
        {
            if (!(treeList1.GetDataRecordByNode(treeList1.FocusedNode) is ITreeViewData data))
            {
                return;
            }
            // Several files can be picked; each one goes through AddAttachment in turn and becomes
            // its own entry.
            using (var ofd = new XtraOpenFileDialog())
            {
                ofd.Multiselect = true;
                ofd.CheckFileExists = true;
                if (ofd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                foreach (var file in ofd.FileNames)
                {
                    AddAttachment(data, new FileInfo(file));
                }
            }
        }

        private void AddNewDocument_Click(object sender, ItemClickEventArgs e)
        {
            if (!(treeList1.GetDataRecordByNode(treeList1.FocusedNode) is ITreeViewData data))
            {
                return;
            }
            // A new, empty text document named after the node is attached and opened.
            var name = Prompt.ShowDialog(Resources.NewDocument, Resources.NewDocument);
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(name) + ".txt"));
            // The file is created empty, replacing any temp file of the same name, before the
            // archive takes it.
            File.WriteAllText(file.FullName, string.Empty);
            var entry = AddAttachment(data, file);
            if (entry != null)
            {
                // The new document opens in its program at once, only when the archive accepted
                // it.
                OpenAttachment(entry, false);
            }
        }

        // The file each attachment was added from: until the project is saved, the zip library
        // holds only that file, which it reads on saving.
        private readonly Dictionary<string, string> addedAttachments = new Dictionary<string, string>();

        /// <summary>
        /// Returns the archive entry name, or null when the archive did not add the file; the node
        /// is changed only after the archive accepted the file.
        /// </summary>
        private string AddAttachment(ITreeViewData data, FileInfo file)
        {
            var entry = DatasourceTv.FileArchiveInfo.AddAttachment(file);
            if (entry == null)
            {
                return null;
            }
            // Remembers the source path under the entry name; OpenAttachment opens this path for
            // entries not yet saved.
            addedAttachments[entry] = file.FullName;
            // The node's element lists the entry under As, where the project's parser links it on opening.
            if (data.Element.Element(MStructure.Attachments.StringValue) == null) data.Element.SetElementValue(MStructure.Attachments.StringValue, "");
            // Adds one child element whose value is the entry name, next to any entries the node
            // already lists.
            data.Element.Element(MStructure.Attachments.StringValue).Add(new XElement(MStructure.Attachment.StringValue, entry));
            data.Attachments.Add(entry);
            data.HasAttachments = true;
            data.IsModified = true;
            DatasourceTv.IsDirty = true;
            // The node is redrawn and the attachment list refilled, so the new entry shows at
            // once.
            treeList1.RefreshNode(treeList1.FocusedNode);
            FillAttachmentList(data);
            return entry;
        }

        private void FillAttachmentList(ITreeViewData data)
        {
            // The list is cleared first, so a node without attachments shows an empty list.
            docsListBoxControl.Items.Clear();
            if (data?.Attachments == null)
            {
                return;
            }
            foreach (var attachment in data.Attachments)
            {
                // Shown by the name it was added under, without its folder and unique key.
                var name = attachment.Substring(attachment.LastIndexOfAny(new[] { '/', '\\' }) + 1);
                // Display text example: entry "docs/1a2b_report.pdf" is cut after the last slash
                // to "1a2b_report.pdf", then after the first underscore to "report.pdf". A name
                // without an underscore is shown whole, because IndexOf gives -1 and the cut
                // starts at 0. The item's value keeps the full entry name.
                docsListBoxControl.Items.Add(new ImageListBoxItem(attachment, name.Substring(name.IndexOf('_') + 1), -1));
            }
        }

        /// <summary>
        /// Extracts the attachment into a temp folder, or takes the file it was added from while
        /// it is not saved yet, and opens it with its program, or lets the user pick the program.
        /// </summary>
        private void OpenAttachment(string entry, bool openWith)
        {
            try
            {
                // The original file is used only when the entry still comes from the file system
                // and its source path is known. Otherwise, including when the archive has no such
                // entry, the entry is extracted into a new uniquely named temp folder, so repeated
                // opens do not overwrite each other.
                if (DatasourceTv.FileArchiveInfo.ZipArchive[entry]?.Source != Ionic.Zip.ZipEntrySource.FileSystem || !addedAttachments.TryGetValue(entry, out var path))
                {
                    var folder = Path.Combine(Path.GetTempPath(), $"att.{Guid.NewGuid()}");
                    Directory.CreateDirectory(folder);
                    path = DatasourceTv.FileArchiveInfo.ExtractAttachment(entry, folder, out _);
                }
                // A null path means the entry could not be found or extracted.
                if (path == null)
                {
                    Prompt.ShowMessageBoxWarning(Messages.FileNotFound);
                    return;
                }
                if (openWith)
                {
                    // Opens the Windows "Open with" dialog for the file instead of its default
                    // program.
                    Process.Start("rundll32.exe", "shell32.dll,OpenAs_RunDLL " + path);
                }
                else
                {
                    MFile.OpenWithItsProgram(path);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.OpenAttachment", ex, true);
            }
        }

        /// <summary>
        /// Gives the entry name from the selected item: the value of an ImageListBoxItem, or a
        /// plain string item, else null.
        /// </summary>
        private string SelectedAttachment => docsListBoxControl.SelectedItem is ImageListBoxItem item ? item.Value as string : docsListBoxControl.SelectedItem as string;

        private void listBoxControl_MouseClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns a negative index when the click misses every item, and such a
            // click is ignored.
            var index = docsListBoxControl.IndexFromPoint(e.Location);
            if (index < 0)
            {
                return;
            }
            // The clicked item is selected first, so SelectedAttachment refers to it in both
            // branches.
            docsListBoxControl.SelectedIndex = index;
            if (e.Button == MouseButtons.Right)
            {
                attachmentRightClickpopupMenu.ShowPopup(MousePosition);
            }
            else if (e.Button == MouseButtons.Left)
            {
                OpenAttachment(SelectedAttachment, false);
            }
        }

        private void attachmentRightClickpopupMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            // The menu is cancelled when no attachment is selected.
            e.Cancel = SelectedAttachment == null;
        }

        private void OpenWith_Click(object sender, ItemClickEventArgs e)
        {
            if (SelectedAttachment != null)
            {
                OpenAttachment(SelectedAttachment, true);
            }
        }

        private void DeleteItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var attachment = SelectedAttachment;
            if (attachment == null || !(treeList1.GetDataRecordByNode(treeList1.FocusedNode) is ITreeViewData data))
            {
                return;
            }
            // Nothing is removed unless the user confirms.
            if (!Prompt.ShowMessageBoxQuestion(Messages.DeleteSelectedItem, this))
            {
                return;
            }
            // The node's entry goes from its As list, and the file from the project when no other node lists it.
            data.Attachments.Remove(attachment);
            // Entries are compared as relative paths, so the same path written with different
            // separators still matches.
            data.Element.Element(MStructure.Attachments.StringValue)?.Elements().Where(x => MPath.IsEqualRelativePath(x.Value, attachment)).Remove();
            // This runs after the node has dropped its own entry, so the archive file is removed
            // only when no other node in the project still lists it.
            if (!DatasourceTv.Any(x => x.Attachments.Any(a => MPath.IsEqualRelativePath(a, attachment))))
            {
                DatasourceTv.FileArchiveInfo.ZipArchive.RemoveEntries(DatasourceTv.FileArchiveInfo.ZipArchive.Entries.Where(x => MPath.IsEqualRelativePath(x.FileName, attachment)).ToList());
            }
            // HasAttachments is worked out again, so the flag clears when the last attachment is
            // removed.
            data.HasAttachments = data.Attachments.Any();
            data.IsModified = true;
            DatasourceTv.IsDirty = true;
            treeList1.RefreshNode(treeList1.FocusedNode);
            FillAttachmentList(data);
        }

        private void repositoryDocument_Click(object sender, EventArgs e)
        {
            // The attachment cell lists the node's attachments in their popup, or offers to add one.
            if (!(treeList1.GetDataRecordByNode(treeList1.FocusedNode) is ITreeViewData data))
            {
                return;
            }
            // The list is filled before the check, so the popup shows the focused node's current
            // attachments.
            FillAttachmentList(data);
            if (data.Attachments?.Any() == true)
            {
                popupControlContainerDocs.ShowPopup(MousePosition);
            }
            else
            {
                // A node without attachments goes straight to the file dialog; the handler is
                // passed a null event argument, which it does not use.
                AddAttachment_Click(sender, null);
            }
        }

        #endregion

        #region Tree

        private void TreeList_MouseDown(object sender, MouseEventArgs e)
        {
            var hitInfo = treeList1.CalcHitInfo(e.Location);
            // A right click on a node outside the selection selects it first.
            if (e.Button == MouseButtons.Right && hitInfo.Node != null && !hitInfo.Node.Selected && ModifierKeys == Keys.None)
            {
                treeList1.FocusedNode = hitInfo.Node;
            }
        }

        private void TreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var hitInfo = treeList1.CalcHitInfo(e.Location);
            // Only a left double-click on a node opens its measurements, and only when
            // CanViewMeasurements accepts the record, which may be null.
            if (hitInfo.Node == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            var data = treeList1.GetDataRecordByNode(hitInfo.Node) as ITreeViewData;
            if (CanViewMeasurements(data))
            {
                ViewMeasurements(data);
            }
        }

        private void TreeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // While a cell is being edited, these keys are left to the editor, so Ctrl+C and
            // Delete act on the text.
            if (treeList1.State == TreeListState.Editing)
            {
                return;
            }
            if (e.Control && e.KeyCode == Keys.C)
            {
                SetCopiedNode(false);
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.X)
            {
                SetCopiedNode(true);
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                // Ctrl+V pastes as new, and Ctrl+Shift+V pastes as the same nodes.
                PasteCopiedNode(!e.Shift);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Unlike bbiDelete_ItemClick, an exception from this deletion is not caught here.
                DeleteSelectedNodes();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F2)
            {
                bbiEdit_ItemClick(sender, null);
                e.Handled = true;
            }
        }

        private void TreeList1_KeyUp(object sender, KeyEventArgs e)
        {
            // Moving with the keys changes the selection, which the views follow.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
            {
                ShowItemLinks();
            }
        }

        private void TreeList1_AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
            // The project is marked dirty and the node's new position is written to its record
            // once the drag ends.
            DatasourceTv.IsDirty = true;
            treeList1.SaveNewRecordPosition(e.Node);
        }

        private void TreeList1_AfterDropNode(object sender, AfterDropNodeEventArgs e)
        {
            // After a drop, statuses are rebuilt and the risk analysis cache cleared, so both
            // reflect the node's new parent.
            treeList1.InitializeStatuses();
            RiskAnalysisCachedObj?.ClearCache();
            UpdateRiskAnalysisData(new[] { DatasourceTv.SelectedElement }, true);
        }

        private void TreeList1_DragDrop(object sender, DragEventArgs e)
        {
            // Re-runs the focus logic for whatever node is focused after the drop.
            treeList1_FocusedNodeChanged(treeList1, treeList1.FocusedNode);
        }

        private void TreeList1_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // The node the results grid points at is drawn highlighted.
            if (ReferenceEquals(e.Node, treeList1.ForeColorChangedTreeListNode))
            {
                e.Appearance.ForeColor = Color.Blue;
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }
            // A node whose grid row was changed keeps a highlighted background.
            if (e.Node is MyTreeListNode node && node.ChangeBackgroundColor)
            {
                e.Appearance.BackColor = SystemColors.Info;
            }
        }

        private void TreeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Changed nodes are drawn in italics until saved.
            if (e.Column == tlcName && treeList1.GetDataRecordByNode(e.Node) is ITreeViewData data && data.IsModified)
            {
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Italic);
            }
        }

        private void treeList_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Nodes with instrument data keep their name.
            if (e.Column == tlcName && treeList1.GetDataRecordByNode(e.Node) is ITreeViewData data && data.HavingInstrumentData)
            {
                e.RepositoryItem = repositoryItemTextEdit1;
                repositoryItemTextEdit1.ReadOnly = true;
            }
        }

        private void treeList1_FilterNode(object sender, FilterNodeEventArgs e)
        {
            var text = searchControl1.Text;
            // With an empty search text the event is not handled, so the tree applies its own
            // filtering.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            // A node stays visible when its name, or the name of a node below it, holds the text,
            // so the parents of a found node stay visible with it.
            bool Holds(TreeListNode node) => ((treeList1.GetDataRecordByNode(node) as ITreeViewData)?.Name ?? string.Empty).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
                || node.Nodes.Cast<TreeListNode>().Any(Holds);
            e.Node.Visible = Holds(e.Node);
            // Handled stops the tree from overriding the visibility set here.
            e.Handled = true;
        }

        private void treeListPopupMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            // The menu is cancelled without a focused node; the paste items are enabled again each
            // time it opens.
            e.Cancel = treeList1.FocusedNode == null;
            var allowPaste = SelectedDataHelper.AllowPaste(DatasourceTv.Header.DatabaseRegion, DatasourceTv.SelectedElement, treeList1);
            bbiPaste.Enabled = allowPaste;
            // Paste-as-same is disabled while the copied nodes come from a cut.
            btnPasteAsSame.Enabled = allowPaste && !SelectedDataHelper.NodeIsCut;
        }

        private void toolTipController1_getActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != treeList1)
            {
                return;
            }
            var hitInfo = treeList1.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo.Node == null || !(treeList1.GetDataRecordByNode(hitInfo.Node) is ITreeViewData data))
            {
                return;
            }
            // The node is the tooltip's object, so the tip is rebuilt when the pointer moves to
            // another node.
            e.Info = new ToolTipControlInfo(hitInfo.Node, data.GetDetailsForHoveredNode());
        }

        private void BtnExpandAll_Click(object sender, EventArgs e)
        {
            treeList1.ExpandAll();
        }

        private void BtnCollapseAll_Click(object sender, EventArgs e)
        {
            treeList1.CollapseAll();
            // The root stays open.
            if (treeList1.Nodes.FirstNode != null)
            {
                // Leaves only the first root node expanded after collapsing everything.
                treeList1.Nodes.FirstNode.Expanded = true;
            }
        }

        #endregion

        #region Search

        private void btnShowFindPanel_ItemClick(object sender, ItemClickEventArgs e)
        {
            searchControl1.Focus();
        }

        private void searchControl1_EditValueChanged(object sender, EventArgs e)
        {
            // Runs treeList1_FilterNode again on every node after each change of the text.
            treeList1.FilterNodes();
        }

        private void SearchControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape clears the search text and returns focus to the tree; Enter only returns
                // focus.
                searchControl1.Text = string.Empty;
                treeList1.Focus();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                treeList1.Focus();
            }
        }

        private void searchControl1_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Clear)
            {
                searchControl1.Text = string.Empty;
            }
        }

        private void searchControl1_Properties_MouseUp(object sender, MouseEventArgs e)
        {
            // Selecting all on a click means typing replaces the previous search instead of adding
            // to it.
            searchControl1.SelectAll();
        }

        #endregion

        #region Risk analysis

        private void riskAnalysisApplyFilterCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The date fields can be edited only while the filter box is checked.
            riskAnalysisFilterFromDateEdit.Enabled = riskAnalysisApplyFilterCheckEdit.Checked;
            riskAnalysisFilterToDateEdit.Enabled = riskAnalysisApplyFilterCheckEdit.Checked;
            ApplyRiskAnalysisFilter();
        }

        private void riskAnalysisFilterFromDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            ApplyRiskAnalysisFilter();
        }

        private void riskAnalysisFilterToDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            ApplyRiskAnalysisFilter();
        }

        /// <summary>
        /// The panel counts only tests between the two dates while the filter is on.
        /// </summary>
        private void ApplyRiskAnalysisFilter()
        {
            // Does nothing until the risk analysis data has been cached.
            if (RiskAnalysisCachedObj == null)
            {
                return;
            }
            var filter = new IxvoTro.StructureTranslator.Models.RiskAnalysisFilter();
            // With the box unchecked, a new filter with no dates set is applied.
            if (riskAnalysisApplyFilterCheckEdit.Checked)
            {
                filter.FromDate = riskAnalysisFilterFromDateEdit.EditValue as DateTime?;
                filter.ToDate = riskAnalysisFilterToDateEdit.EditValue as DateTime?;
            }
            RiskAnalysisCachedObj.Apply(filter);
            // The panel is recalculated for the selected nodes with the new filter.
            UpdateRiskAnalysisData(GetSelectedNodesData(false, false), true);
        }

        #endregion

        #region PV modules

        private async void addPvModuleBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            var selected = treeList1.GetDataRecordByNode(treeList1.FocusedNode) as ITreeViewData;
            var checks = PvHelper.CheckIfNodeSupportsPv(selected, treeList1);
            // All failed checks are collected, and their error messages are shown together in one
            // warning.
            if (checks.Any(r => r.IsFailed))
            {
                Prompt.ShowMessageBoxWarning(checks.Where(r => r.IsFailed).SelectMany(r => r.Errors).Select(err => err.Message).ToList());
                return;
            }
            await OpenPvModuleExplorer(treeList1.FocusedNode, null);
        }

        private async void editPvModuleButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            var selected = treeList1.GetDataRecordByNode(treeList1.FocusedNode) as ITreeViewData;
            // Nothing opens when the focused node has no record or no PV module.
            var module = selected == null ? null : PvHelper.GetPvModuleFromTvd(selected);
            if (module == null)
            {
                return;
            }
            await OpenPvModuleExplorer(treeList1.FocusedNode, module);
        }

        private void removePvModuleBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!Prompt.ShowMessageBoxQuestion(Messages.DeleteSelectedItem, this))
            {
                // The module is removed from the focused node only after the user confirms.
                return;
            }
            RemovePvModuleFromNode(treeList1.FocusedNode);
        }

        /// <summary>
        /// Starts the PV module explorer (or reuses the running one); a module it sends back is
        /// written into the node.
        /// </summary>
        private async System.Threading.Tasks.Task OpenPvModuleExplorer(TreeListNode node, PvModule module)
        {
            try
            {
                ((IDisposable)pvModuleLink)?.Dispose();
                // Any previous link is disposed before a new one is made, so only the newest
                // explorer session delivers modules.
                pvModuleLink = new AddPvModuleLink();
                pvModuleLink.MessageReceived += (o, message) =>
                {
                    const string prefix = "pv-module?pv-module=";
                    // Messages without the expected prefix are ignored.
                    if (message == null || !message.StartsWith(prefix))
                    {
                        return;
                    }
                    // The text after the prefix is parsed as a JSON PvModule; for
                    // "pv-module?pv-module={...}" only the "{...}" part is deserialized.
                    var received = System.Text.Json.JsonSerializer.Deserialize<PvModule>(message.Substring(prefix.Length));
                    // The module is written into the node on the window's thread through
                    // BeginInvoke. The node is the one captured when the explorer opened, even if
                    // focus has moved since.
                    BeginInvoke((Action)(() => SetPvModuleToTreeListNode(node, received)));
                };
                // A new module opens the explorer in add mode, an existing one in edit mode; both
                // get the current UI culture.
                var process = module == null
                    ? await pvModuleLink.Open(null, PvExplorerPath, null, null, System.Threading.Thread.CurrentThread.CurrentUICulture)
                    : await pvModuleLink.OpenEdit(null, module, PvExplorerPath, null, null, System.Threading.Thread.CurrentThread.CurrentUICulture);
                // A null process means the explorer could not be started, and the user sees the
                // communication error.
                if (process == null)
                {
                    Prompt.ShowMessageBoxError(Messages.CommunicationErrorReason);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.OpenPvModuleExplorer", ex, true);
            }
        }

        /// <summary>
        /// Opens the post-processing of the panel measurement (252) with its I-U curve (255).
        /// </summary>
        private void btnPostProcModule_Click(object sender, ItemClickEventArgs e)
        {
            // Nothing opens when no I-U curve id is known, or when that id does not belong to a
            // measurement node in the project.
            if (string.IsNullOrEmpty(MeasIuCurveId))
            {
                return;
            }
            var curve = DatasourceTv.FirstOrDefault(x => x.Id == MeasIuCurveId) as TVDMeasurement;
            if (curve == null)
            {
                return;
            }
            // The I-U curve's graphs open in the measurement editor's container.
            var curveObject = TableViewControlHelper.FillFunctionViewData(treeList1.FindNodeByKeyID(MeasIuCurveId), curve);
            // The curve node's view data is built from the tree node with that id and shown as a
            // graph dialog.
            TableViewControlHelper.ShowGraphDialog(curveObject, null);
        }

        #endregion

        #region Filters (the grid windows fill the list)

        private void filterListPopupMenu_Popup(object sender, EventArgs e)
        {
            // The filter list is rebuilt each time the menu opens, so it reflects the current
            // filters.
            InitializeFilterPopup();
        }

        #endregion
    }
}
