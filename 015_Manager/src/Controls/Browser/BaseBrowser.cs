/*
 * Handles the tree, menu and popup events of a browser form whose tree list is bound to the
 * DatasourceTv data of structure objects, autotests and measurements. Retest pulls the images an
 * autotest refers to out of the data source's zip archive into a temp folder and opens an
 * EditFunction dialog. It passes the dialog's result to AddMeasurement or AddAutoTest, which wrap
 * the tree changes in UserActionManager do/undo actions and stamp test dates on the owning
 * structure object. The export and save handlers write the data as text, to the cloud or to disk,
 * and the form-closed handler unsubscribes from and disposes DatasourceTv, then sets it to null,
 * which the export handlers check for.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using CommonControls;
using CommonControls.Cloud;
using CommonControls.Medical;
using DevExpress.Utils.AccessibleNameProviders;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using IOUtils;
using Manager.AppUtility;
using Manager.Controls.RiskAnalysis;
using Manager.Database;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.Util;
using Manager.Util.UndoRedo;
using Manager.WindowsComponents;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid;
using Newtonsoft.Json;
using Ion.Tools.Telemetry;
using ResourceDealer.Properties;
using DevExpress.XtraTreeList;

namespace Manager.Controls.Browser
{
    public partial class BaseBrowser : Browser, IUserActionManageble
    {
        /// <summary>
        /// Collects the non-blank values of CP elements with Id "3" found at any depth under
        /// Command elements of type "command", treats each value as a relative path inside the
        /// archive, and extracts the matching entries into a new temp folder. Returns the folder
        /// path, or an empty string when there are no such values, in which case no folder is
        /// created.
        /// </summary>
        private string ExtractImages(TVDAutotest autotest)
        {
            var vm = autotest.Element.Descendants("Command")
                .Where(n => n.Attribute("type").Value == "command")
                .Descendants("CP")
                .Where(n => n.Attribute("Id").Value == "3")
                .Where(n => !string.IsNullOrWhiteSpace(n.Value))
                .Select(n => n.Value).ToList();
            if (!vm.Any())
            {
                return string.Empty;
            }
            // The GUID in the folder name gives every call its own folder, so files from an
            // earlier retest are not mixed in or overwritten.
            var filePath = Path.Combine(Path.GetTempPath(), $"at.{Guid.NewGuid()}");
            Directory.CreateDirectory(filePath);
            // Both the file stream and the archive are opened read-only and are disposed before
            // the folder path is returned.
            using (var fe = new FileStream(DatasourceTv.FileArchiveInfo.FileInfo.FullName, FileMode.Open, FileAccess.Read))
            using (var archive = new ZipArchive(fe, ZipArchiveMode.Read))
            {
                // Each value is matched to the first entry that MPath.IsEqualRelativePath accepts.
                // A value with no matching entry yields null and is skipped by the
                // null-conditional call below.
                foreach (var entry in vm.Select(image => archive.Entries.FirstOrDefault(e => MPath.IsEqualRelativePath(e.FullName, image))))
                {
                    entry?.Extract(filePath);
                }
            }
            return filePath;
        }

        /// <summary>
        /// Runs only in a medical region. It builds the dialog from the record's XML, shows it
        /// modally and applies the result as a new measurement or autotest. Every exception is
        /// logged here and not rethrown.
        /// </summary>
        private async Task Retest(ITreeViewData data)
        {
            try
            {
                if (!MoUtils.IsMedicalRegion(Constants.CurrentRegion))
                {
                    return;
                }
                var images = string.Empty;
                // Only autotests carry image references; for other records the resources path
                // stays empty.
                if (data is TVDAutotest tVDAutotest)
                {
                    images = ExtractImages(tVDAutotest);
                }
                var form = new EditFunction()
                        .WithValue(data.ToXML())
                        .WithResourcesPath(images)
                        .ForRetest();
                // The group picker is keyed by the current region's value, so a region missing
                // from the dictionary skips WithGroupFile.
                if (data is TVDAutotest && ApplicationSettings.ApplicationSettingsPoco.AutotestGroupPicker.ContainsKey(RegionHelper.GetRegionValue(Constants.CurrentRegion)))
                {
                    await form.WithGroupFile(ApplicationSettings.ApplicationSettingsPoco.AutotestGroupPicker[RegionHelper.GetRegionValue(Constants.CurrentRegion)]);
                }
                form.ShowDialog();
                // A cancelled dialog or a dialog with no FunctionElement leaves the tree and data
                // unchanged.
                if (form.DialogResult == DialogResult.Cancel || form.FunctionElement == null)
                {
                    return;
                }
                if (data is TVDMeasurement)
                {
                    // The Id taken from the returned element becomes the undo key that
                    // AddMeasurement's undo uses to find and delete the node.
                    AddMeasurement(form.FunctionElement, form.FunctionElement.Attribute("Id").Value);
                    return;
                }
                if (data is TVDAutotest)
                {
                    // The new autotest goes under the owner of the record that was retested.
                    AddAutoTest(form.FunctionElement, data.ObjectOwner);

                    // AddAutoTest keeps the element's own ids, so the new node is found by the
                    // same Id attribute.
                    var autotestNode = this.treeList1.FindNodeByKeyID(form.FunctionElement.Attribute(MStructure.Id.StringValue).Value);

                    // The node's status is reloaded first, so the refreshes of the node and of its
                    // parent below draw the new values.
                    var treeStatus = this.GetTreeStatus();
                    treeStatus.ReloadNodeStatus(autotestNode);

                    this.treeList1.RefreshNode(autotestNode);
                    this.treeList1.RefreshNode(autotestNode.ParentNode);

                    RefreshGridView(autotestNode);

                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error while performing retest", ex);
            }
        }

        // Window of drop-down menu is cropped when expanding
        // the sample group with many rows
        private void measurementsDropDownGridView_GroupRowCollapsed(object sender, RowEventArgs e)
        {
            // A null sender, or view info that is not a GridViewInfo, makes
            // ResizeMeasurementsPopup return without resizing.
            ResizeMeasurementsPopup((sender as DevExpress.XtraGrid.Views.Grid.GridView)?.GetViewInfo() as GridViewInfo);
        }

        // Window of drop-down menu is cropped when expanding
        // the sample group with many rows
        private void measurementsDropDownGridView_GroupRowExpanded(object sender, RowEventArgs e)
        {
            ResizeMeasurementsPopup((sender as DevExpress.XtraGrid.Views.Grid.GridView)?.GetViewInfo() as GridViewInfo);
        }

        // Window of drop-down menu is cropped when expanding
        // the sample group with many rows
        private void ResizeMeasurementsPopup(GridViewInfo viewInfo)
        {
            if (viewInfo == null)
            {
                return;
            }

            var grid = measurementsDrowDownGridControl;
            var popupContainer = measurementsDropDownPopup;
            // The height is the grid's full content height measured at its current width with no
            // height limit, capped at the parent's client height. For example, 900 px of rows
            // under a parent 700 px tall gives 700.
            var gridSize = new Size
            {
                Width = grid.Width,
                Height = Math.Min(
                    Parent.ClientSize.Height,
                    viewInfo.CalcRealViewHeight(
                        new Rectangle(0, 0, grid.Width, int.MaxValue),
                        checkWidth: true))
            };

            grid.Size = gridSize;

            // The popup form is widened by the left and right margins but heightened only by the
            // bottom margin.
            popupContainer.ResizeForm(new Size(
                gridSize.Width + popupContainer.Margin.Left + popupContainer.Margin.Right,
                gridSize.Height + popupContainer.Margin.Bottom));
        }

        /// <summary>
        /// Event handlers are removed before DatasourceTv is disposed, so the disposed object no
        /// longer calls back into this form. RiskAnalysisCachedObj is disposed only when
        /// DatasourceTv is not null.
        /// </summary>
        private void BaseBrowser_FormClosed(object sender, FormClosedEventArgs e)
        {
            SuspendLayout();

            if (DatasourceTv != null)
            {
                //unsubscribe;
                DatasourceTv.IsDirtyChanged -= DatasourceTv_IsDirtyChanged;
                DatasourceTv.SelectedElementChanged -= DatasourceTv_SelectedElementChanged;
                DatasourceTv.Dispose();
                RiskAnalysisCachedObj?.Dispose();
            }

            // The tree is detached from its data source before the data source reference is
            // cleared.
            this.treeList1.DataSource = null;
            this.DatasourceTv = null;
        }

        // Summary:
        //     Handles the ItemClick event of the exportToTextWithIDs control.
        //
        // Parameters:
        //   sender:
        //     The source of the event.
        //
        //   e:
        //     The DevExpress.XtraBars.ItemClickEventArgs instance containing the event
        //     data.
        private void exportToTextWithIDs_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (DatasourceTv == null)
                {
                    return;
                }

                // The text is copied to the clipboard before the save dialog opens, so it stays
                // there even when the user cancels.
                var txt = new TextExporter(DatasourceTv).ToTextStructure(false);
                Clipboard.SetText(txt);

                string filenameWithPath;

                using (var sfd = new XtraSaveFileDialog())
                {
                    sfd.OverwritePrompt = true;
                    sfd.AddExtension = true;
                    sfd.CheckPathExists = true;
                    sfd.DefaultExt = ".txt";
                    sfd.Filter = @"Text Files (*.txt)|*.txt";

                    if (sfd.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    filenameWithPath = sfd.FileName;
                }

                // The exceptions thrown here and below reach the catch and are only logged; the
                // user sees no message.
                if (string.IsNullOrEmpty(filenameWithPath))
                {
                    throw new ArgumentNullException(nameof(filenameWithPath));
                }
                if (!Directory.Exists(Path.GetDirectoryName(filenameWithPath)))
                {
                    throw new DirectoryNotFoundException(Path.GetDirectoryName(filenameWithPath));
                }

                // TrimEnd removes any run of carriage-return and line-feed characters from the
                // end, so "a\r\n\r\n" is written as "a".
                File.WriteAllText(filenameWithPath, txt.TrimEnd(Environment.NewLine.ToCharArray()));
            }
            catch (Exception ex)
            {
                MLogger.Logger.Error(ex);
            }
        }

        //exportToTextWitoutIDs_ItemClick
        private void exportToTextWitoutIDs_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (DatasourceTv == null)
                {
                    return;
                }

                // Same flow as the export with IDs, except that true is passed to ToTextStructure.
                var txt = new TextExporter(DatasourceTv).ToTextStructure(true);
                Clipboard.SetText(txt);

                string filenameWithPath;

                using (var sfd = new XtraSaveFileDialog())
                {
                    sfd.OverwritePrompt = true;
                    sfd.AddExtension = true;
                    sfd.CheckPathExists = true;
                    sfd.DefaultExt = ".txt";
                    sfd.Filter = @"Text Files (*.txt)|*.txt";

                    if (sfd.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    filenameWithPath = sfd.FileName;
                }

                if (string.IsNullOrEmpty(filenameWithPath))
                {
                    throw new ArgumentNullException(nameof(filenameWithPath));
                }
                if (!Directory.Exists(Path.GetDirectoryName(filenameWithPath)))
                {
                    throw new DirectoryNotFoundException(Path.GetDirectoryName(filenameWithPath));
                }

                File.WriteAllText(filenameWithPath, txt.TrimEnd(Environment.NewLine.ToCharArray()));
            }
            catch (Exception ex)
            {
                MLogger.Logger.Error(ex);
            }
        }

        //save to cloud
        private async void btnPushToCloud_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // When the cloud is not reachable, the user sees the localized message for that
                // status and nothing is saved.
                var cloudStatus = CloudTools.CheckIfAvailable();
                if (cloudStatus != CloudTools.CloudConnectivityStatus.OK)
                {
                    Prompt.ShowMessageBoxError(cloudStatus.StringFor(Messages.ResourceManager));
                    return;
                }

                // The caption of the clicked menu item is passed to the save method.
                await SaveDatabaseToCloud(e.Item.Caption);

                EvaluateCloudCommands();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.btnPushToCloud_ItemClick", ex);
            }
        }

        // Summary:
        //     Handles the ItemClick event of the btnSaveToComp control.
        //
        // Parameters:
        //   sender:
        //     The source of the event.
        //
        //   e:
        //     The DevExpress.XtraBars.ItemClickEventArgs instance containing the event
        //     data.
        private void btnSaveToComp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Closing the editor and ending the current edit pushes any value still being typed
            // into the data before the save reads it.
            this.treeList1.CloseEditor();
            this.treeList1.EndCurrentEdit();

            try
            {
                SaveDatabaseToComp(e.Item.Caption);

                EvaluateCloudCommands();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Failed to save database.", ex);
            }
        }

        private void PopupControlContainer_Popup(object sender, EventArgs e)
        {
            // Shows the count of characters typed against the editor's MaxLength, for example
            // "12/500"; Count() counts UTF-16 chars.
            lblCharCount.Text = string.Format("{0}/{1}", this.memoEdit1.Text.Count(), memoEdit1.Properties.MaxLength);
        }

        private void MemoEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // Keeps the same counter current while the text changes.
            lblCharCount.Text = string.Format("{0}/{1}", this.memoEdit1.Text.Count(), memoEdit1.Properties.MaxLength);
        }

        /// <summary>
        /// The run and view button editors are given only for the focused node; every other row
        /// gets null, so only the focused row shows those buttons.
        /// </summary>
        private void TreeList1_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column.Equals(colRunMeasurements))
            {
                e.Column.ColumnEdit = ReferenceEquals(e.Node, treeList1.FocusedNode) ? repositoryItemButtonEditRunMeasurements : null;
            }
            else if (e.Column.Equals(colViewMeasurements))
            {
                e.Column.ColumnEdit = ReferenceEquals(e.Node, treeList1.FocusedNode) ? repositoryItemButtonEditViewMeasurements : null;
            }
        }

        /// <summary>
        /// Rebinds the autotest record and its child records to the XML the dialog returned. Each
        /// measurement, custom inspection or inspection child is matched by Id within that XML and
        /// takes its element, its status, its instruments and IsModified = true. Children of any
        /// other type are left as they are.
        /// </summary>
        private void UpdateAutotestStatuses(XElement autotestElement, TreeListNode autotestNode)
        {
            TreeViewData data = (TVDAutotest)treeList1.GetDataRecordByNode(autotestNode);
            data.Element = autotestElement;
            data.Status = InterlayerUtils.GetGeneralStatus(autotestElement.Element(MStructure.Status.StringValue));
            foreach (TreeListNode measurementNode in autotestNode.Nodes)
            {
                var o = treeList1.GetDataRecordByNode(measurementNode);
                if (o is TVDMeasurement measurement)
                {
                    var element = autotestElement.Descendants(MStructure.Measurement.StringValue).FirstOrDefault(a => a.Attribute(MStructure.Id.StringValue).Value == measurement.Id);
                    measurement.Element = element;
                    measurement.Status = InterlayerUtils.GetGeneralStatus(element.Element(MStructure.Status.StringValue));
                    measurement.IsModified = true;
                    measurement.Instruments = DatasourceTv.GetInstrumentData(element);
                }
                else if (o is TVDCustomInspection customInspection)
                {
                    var element = autotestElement.Descendants(MStructure.CustomInspectionTest.StringValue).FirstOrDefault(a => a.Attribute(MStructure.Id.StringValue).Value == customInspection.Id);
                    customInspection.Element = element;
                    customInspection.Status = InterlayerUtils.GetGeneralStatus(element.Element(MStructure.Status.StringValue));
                    customInspection.IsModified = true;
                    customInspection.Instruments = DatasourceTv.GetInstrumentData(element);
                }
                else if (o is TVDInspection inspection)
                {
                    var element = autotestElement.Descendants(MStructure.InspectionTest.StringValue).FirstOrDefault(a => a.Attribute(MStructure.Id.StringValue).Value == inspection.Id);
                    inspection.Element = element;
                    inspection.Status = InterlayerUtils.GetGeneralStatus(element.Element(MStructure.Status.StringValue));
                    inspection.IsModified = true;
                    inspection.Instruments = DatasourceTv.GetInstrumentData(element);
                }
            }
        }

        private void AddMeasurement(XElement element, string id)
        {
            // When the selected element's owner is an autotest, the new measurement is placed
            // under that autotest's own owner; otherwise it goes under the selected element's
            // owner.
            var selectedElementOwner = (DatasourceTv.SelectedElement.ObjectOwner as TVDAutotest != null) ? DatasourceTv.SelectedElement.ObjectOwner.ObjectOwner : DatasourceTv.SelectedElement.ObjectOwner;

            // The previous test date is read before Do runs, so that undo can write it back.
            var previousTestDate = this.GetTestDate(selectedElementOwner as TVDStructureObject);

            // Do adds the record, marks the data dirty and focuses and selects the new node, then
            // records its position and status. Undo restores the old test date, deletes the node
            // found by the saved id and rebuilds the tree's statuses.
            UserActionManager.Do(new UserActionWithSavedValues<Tuple<XElement, ITreeViewData>, string>(
                new Tuple<XElement, ITreeViewData>(element, selectedElementOwner),
                id,                // undo func param
                value =>           // do func
                {
                    SetTestDate(selectedElementOwner as TVDStructureObject, element);

                    ITreeViewData selectedNode = DatasourceTv.Add(value.Item1, value.Item2, false);
                    DatasourceTv.IsDirty = true;

                    this.RefreshGridView();

                    var tree = this.GetTreeList();
                    var status = this.GetTreeStatus();

                    var newNode = tree.FindNodeByFieldValue("Id", selectedNode.Id);

                    treeList1.FocusedNode = newNode;
                    DatasourceTv.SelectedElement = selectedNode;

                    tree.SaveNewRecordPosition(newNode);

                    status.AddNode(newNode);

                    return true;
                },
                value =>           // undo func
                {
                    SetTestDate(selectedElementOwner as TVDStructureObject, previousTestDate);

                    var tree = this.GetTreeList();
                    var status = this.GetTreeStatus();

                    var newNode = tree.FindNodeByFieldValue("Id", value);
                    tree.DeleteNode(newNode);
                    tree.InitializeStatuses();

                    this.RefreshGridView();

                    return true;
                }));

            // The focus handler is called by hand after Do, so views that follow the focused node
            // are updated.
            treeList1_FocusedNodeChanged(treeList1, treeList1.FocusedNode);
        }

        private void AddAutoTest(XElement element, ITreeViewData parent)
        {
            var newRecords = new List<ITreeViewData>();

            // The records keep the ids of the returned element, so the autotest is found by them
            // below. Statuses are not recalculated; UpdateAutotestStatuses below takes them from
            // the returned element instead.
            DatasourceTv.FillListWithNewItems(newRecords, element, parent, generateNewKeys: false);

            // The same list is used for do and undo. Do assumes the first record is the autotest:
            // it relocates that record's node, focuses its parent and expands it. Undo deletes the
            // node of every record in the list.
            UserActionManager.Do(new UserActionWithSavedValues<List<ITreeViewData>, List<ITreeViewData>>(
                newRecords,                         // do func param
                newRecords,                         // undo func param
                value =>                            // do func
                {
                    DatasourceTv.AddRange(newRecords);
                    DatasourceTv.IsDirty = true;

                    this.FindAndRelocateNode(newRecords[0].Id, StructureObjectDataType.Autotest);

                    var tree = treeList1;
                    var status = this.GetTreeStatus();

                    var newNode = tree.FindNodeByFieldValue("Id", newRecords[0].Id);
                    tree.SaveNewRecordPosition(newNode);

                    if (newNode.ParentNode != null)
                    {
                        tree.FocusedNode = newNode.ParentNode;
                    }

                    // When the new node has no parent, the node that is already focused is
                    // expanded instead.
                    tree.FocusedNode.Expanded = true;
                    status.AddNode(newNode);
                    UpdateRiskAnalysisData(new Optional<ITreeViewData>(DatasourceTv.SelectedElement));

                    return true;
                },
                value =>                            // undo func
                {
                    var tree = treeList1;
                    var status = this.GetTreeStatus();

                    foreach (var record in value)
                    {
                        var newNode = tree.FindNodeByFieldValue("Id", record.Id);
                        tree.DeleteNode(newNode);
                    }
                    tree.InitializeStatuses();
                    UpdateRiskAnalysisData(new Optional<ITreeViewData>(DatasourceTv.SelectedElement));

                    return true;
                }));

            // Found by the first record's Id, the autotest node takes its statuses from the
            // returned element once Do has added it.
            var newAutoTest = treeList1.FindNodeByKeyID(newRecords[0].Id);

            UpdateAutotestStatuses(element, newAutoTest);
        }

        private void ViewMeasurementsBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var data = (ITreeViewData)treeList1.GetDataRecordByNode(treeList1.FocusedNode);

                if (!CanViewMeasurements(data))
                {
                    return;
                }

                ViewMeasurements(data);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error viewing measurements:" + ex.Message);
            }
        }

        private async void RunMeasurementsBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var data = (ITreeViewData)treeList1.GetDataRecordByNode(treeList1.FocusedNode);

                if (!CanViewMeasurements(data))
                {
                    return;
                }

                await RunMeasurements(data);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error running measurements: " + ex.Message);
            }
        }

        /// <summary>
        /// Unless the first S element in the test XML has the value "5", stamps the current time as
        /// the TestDate in "dd.MM.yyyy HH:mm:ss" form. A null structure object does nothing.
        /// </summary>
        private void SetTestDate(TVDStructureObject structureObject, XElement testElement)
        {
            if (structureObject == null)
            {
                return;
            }

            if (testElement.Descendants("S").FirstOrDefault(e => e.Name == "S")?.Value != "5")
            {
                var currentTestDate = DateTime.Now;
                structureObject.UpdateXElementValue(((int)StructureTranslator.Enums.En.Properties.TestDate).ToString(), currentTestDate.ToString("dd.MM.yyyy HH:mm:ss"));

                // When the retest interval parameter parses as an int, the expiration date becomes
                // now plus that many months; 12 gives one year later, and AddMonths clamps to the
                // last day of a shorter month. A missing or non-numeric interval leaves the
                // expiration date unchanged.
                if (int.TryParse(structureObject.ParameterCollection.PropertyParameterCollection?.FirstOrDefault(p => p.Key == Constants.PARAMETER_KEY_RETEST_INTERVAL)?.Value?.ToString(), out var retestInterval))
                {
                    var futureTestDate = currentTestDate.AddMonths(retestInterval);
                    structureObject.UpdateXElementValue(((int)StructureTranslator.Enums.En.Properties.ExpirationDate).ToString(), futureTestDate.ToString("dd.MM.yyyy HH:mm:ss"));
                }
            }
        }

        /// <summary>
        /// The undo overload writes back the saved string as it is, which may be the empty string
        /// that GetTestDate returned.
        /// </summary>
        private void SetTestDate(TVDStructureObject structureObject, string date)
        {
            structureObject?.UpdateXElementValue(((int)StructureTranslator.Enums.En.Properties.TestDate).ToString(), date);
        }

        private string GetTestDate(TVDStructureObject structureObject)
        {
            // Returns an empty string when the object is null or the lookup gives null.
            return structureObject?.GetXElementValue(((int)StructureTranslator.Enums.En.Properties.TestDate).ToString()) ?? String.Empty;
        }

        private void OnVerticalResize(object sender, System.EventArgs args)
        {
            // The sender is cast to MainForm, and both dock panels get a sixth of its width; a
            // form 1200 px wide gives 200.
            int newPanelHeight = ((Manager.MainForm)sender).Width / 6;

            dockProperties1.Width = newPanelHeight;
            dockTreeList.Width = newPanelHeight;
        }

        private void savePopupMenu_Popup(object sender, EventArgs e)
        {
            try
            {
                var cloudStatus = CloudTools.CheckIfAvailable();
                // Cloud reachability is checked again each time the menu opens, so the web reports
                // button follows the current connection state.
                webReportsBarButton.Enabled = cloudStatus.Equals(CloudTools.CloudConnectivityStatus.OK);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.savePopupMenu_Popup", ex);
            }
        }

        private void btnRiskAnalPrint_Click(object sender, EventArgs e)
        {
            // Builds the preview from the current node data of the cached risk analysis and shows
            // it without blocking the form.
            var report = new RiskAnalysisPrintPreview(RiskAnalysisCachedObj.CurrentNodeData);
            var riskPreview = new RiskPrintPreview();
            riskPreview.SetDocumentViewer(report);
            riskPreview.Show();
        }
        public void SetRiskAnalysisPanelVisibility(bool visible)
        {
            // The panel is shown only when risk analysis is available and the caller asks for it.
            // The splitter sits at 380 when the panel is visible and at 0 when it is hidden.
            panelControlRiskAnalysis.Visible = IsRiskAnalysisAvailable && visible;
            splitContainerControl1.SplitterPosition = panelControlRiskAnalysis.Visible ? 380 : 0;
        }
    }
}
