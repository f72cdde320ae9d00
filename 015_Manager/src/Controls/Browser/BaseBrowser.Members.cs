using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using CommonControls;
using CommonControls.Cloud;
using CommonControls.Medical;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Ion.PvDb.Core.Models;
using Manager.AppUtility;
using Manager.AppUtility.InstrumentFilter;
using IxvoTro.BaseStructures;
using Manager.Cloud;
using Manager.Controls.Browser.PV;
using Manager.Controls.RiskAnalysis;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.Util;
using Manager.Util.UndoRedo;
using Manager.WindowsComponents;
using InterLayer.Common.Statuses;
using InterLayer.BaseClasses.Regions;
using ResourceDealer.Properties;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// The project window's state and the members its handlers, its grids and the main window share.
    /// </summary>
    public partial class BaseBrowser
    {
        // Set while selected nodes are removed, so focus and selection handlers leave the views alone.
        private bool deletingNodes;

        // Post-processing (PV) ids of the node under the last right-click.
        protected int CurveIuCounter;
        protected int PanelCounter;
        protected string StructurePanelId = string.Empty;
        protected string MeasPanelId = string.Empty;
        protected string StructureIuCurveId = string.Empty;
        protected string MeasIuCurveId = string.Empty;

        protected DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        // The link to the external PV module explorer; one per window.
        private AddPvModuleLink pvModuleLink;

        // Shows the properties of the selected structure object in the upper half of the
        // properties dock (the lower half holds the risk analysis).
        private readonly PropertiesControl propertiesControl = new PropertiesControl { Dock = DockStyle.Fill };

        public BaseBrowser()
        {
            InitializeComponent();
            UserActionManager = new UserActionManager(512);
            splitContainerControl1.Panel1.Controls.Add(propertiesControl);
            PropertyItems.Changed += PropertyItems_Changed;
        }

        private void PropertyItems_Changed(object sender, EventArgs e)
        {
            var selected = PropertyItems.Items.FirstOrDefault();
            if (selected != null)
            {
                propertiesControl.SelectedPageGroup = selected;
            }
        }

        public UserActionManager UserActionManager { get; private set; }

        /// <summary>
        /// The instrument the window's measurement list is filtered by, or null.
        /// </summary>
        public FullInstrumentProfile DisplayedInstrument { get; private set; }

        /// <summary>
        /// Risk analysis needs a project with a header (its region and evaluation dates).
        /// </summary>
        public bool IsRiskAnalysisAvailable => DatasourceTv?.Header != null;

        protected RiskAnalysisDataProvider RiskAnalysisCachedObj { get; private set; }

        /// <summary>
        /// PV functions need the PV module explorer beside the program.
        /// </summary>
        protected bool IsPvFunctionalityAvailable => File.Exists(PvExplorerPath);

        private static string PvExplorerPath => Path.Combine(Application.StartupPath, "Ion.PvDbGui.exe");

        /// <summary>
        /// Binds the tree to the project. False when there is no project or it holds no node.
        /// </summary>
        protected bool SetTreeListDataSource()
        {
            if (DatasourceTv == null)
            {
                IsBroken = true;
                return false;
            }

            DatasourceTv.IsDirtyChanged -= DatasourceTv_IsDirtyChanged;
            DatasourceTv.IsDirtyChanged += DatasourceTv_IsDirtyChanged;
            DatasourceTv.SelectedElementChanged -= DatasourceTv_SelectedElementChanged;
            DatasourceTv.SelectedElementChanged += DatasourceTv_SelectedElementChanged;
            DatasourceTv.ModifingChanged -= DatasourceTv_ModifingChanged;
            DatasourceTv.ModifingChanged += DatasourceTv_ModifingChanged;

            treeList1.DataSource = DatasourceTv;
            Text = DatasourceTv.Name;

            if (IsRiskAnalysisAvailable)
            {
                RiskAnalysisCachedObj = new RiskAnalysisDataProvider(DatasourceTv);
            }

            IsBroken = !DatasourceTv.Any();
            return !IsBroken;
        }

        /// <summary>
        /// Set when the window could not bind its project (none, or one without a node); the main
        /// window closes such a window right after showing it.
        /// </summary>
        public bool IsBroken { get; private set; }

        /// <summary>
        /// Shows the focused node again (its grid, properties and item links), after new data came in.
        /// </summary>
        public void ReloadFocusedNode()
        {
            treeList1_FocusedNodeChanged(treeList1, treeList1.FocusedNode);
        }

        /// <summary>
        /// Common start of both grid windows, run after they bind the tree.
        /// </summary>
        protected virtual void Browser_Load(object sender, EventArgs e)
        {
            treeList1.InitializeStatuses();
            if (treeList1.Nodes.FirstNode != null)
            {
                treeList1.FocusedNode = treeList1.Nodes.FirstNode;
                treeList1.FocusedNode.Expanded = true;
            }
            SetRiskAnalysisPanelVisibility(true);
            EvaluateCloudCommands();
            SetPvButtonVisibility();
            treeList1_FocusedNodeChanged(treeList1, treeList1.FocusedNode);
        }

        protected virtual void DatasourceTv_ModifingChanged(object sender, EventArgs e)
        {
        }

        private void DatasourceTv_IsDirtyChanged(object sender, EventArgs e)
        {
            // A changed project shows a star after its name.
            Text = DatasourceTv.IsDirty ? DatasourceTv.Name + "*" : DatasourceTv.Name;
        }

        private void DatasourceTv_SelectedElementChanged(object sender, EventArgs e)
        {
            var node = DatasourceTv?.SelectedElement == null ? null : treeList1.FindNodeByKeyID(DatasourceTv.SelectedElement.Id);
            if (node != null && !ReferenceEquals(node, treeList1.FocusedNode))
            {
                treeList1.FocusedNode = node;
            }
        }

        public void treeList1_FocusedNodeChanged(TreeListNode node)
        {
            treeList1_FocusedNodeChanged(treeList1, node);
        }

        /// <summary>
        /// Follows the focused node: selected element, property panel, grid, item links and the
        /// risk analysis of the selection.
        /// </summary>
        protected virtual void treeList1_FocusedNodeChanged(TreeList treeList, TreeListNode node)
        {
            if (deletingNodes || DatasourceTv == null)
            {
                return;
            }
            try
            {
                var data = node == null ? null : treeList.GetDataRecordByNode(node) as ITreeViewData;
                if (data != null)
                {
                    DatasourceTv.SelectedElement = data;
                }
                RefreshGridView(node);
                ShowItemLinks(data);
                UpdateRiskAnalysisData(GetSelectedNodesData(false, false));
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.treeList1_FocusedNodeChanged", ex);
            }
        }

        /// <summary>
        /// The records of the selected nodes; with withChildren, of their descendants too; with
        /// withParents, of their ancestors too. Each record once.
        /// </summary>
        protected List<ITreeViewData> GetSelectedNodesData(bool withChildren, bool withParents)
        {
            var result = new List<ITreeViewData>();
            foreach (TreeListNode node in treeList1.Selection)
            {
                var nodes = withChildren ? GetChildrenToList(node, true) : new List<TreeListNode> { node };
                if (withParents)
                {
                    nodes.AddRange(GetParents(node).Skip(1));
                }
                foreach (var item in nodes.Select(n => treeList1.GetDataRecordByNode(n)).OfType<ITreeViewData>())
                {
                    if (!result.Contains(item))
                    {
                        result.Add(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The records of the node and all its descendants, parents first, so that they can be
        /// added again in this order.
        /// </summary>
        protected List<ITreeViewData> GetDataRecordsFromChildNodes(TreeListNode node)
        {
            return TreeListHelper.GetListTreeViewDataChildreen(node, treeList1, true);
        }

        private static bool AreNodeListsEqual(List<TreeListNode> first, List<TreeListNode> second)
        {
            return first.Count == second.Count && first.All(second.Contains);
        }

        /// <summary>
        /// Focuses the node with the given id, expanding its parents; the data type says what kind
        /// of record it is, so an autotest is shown collapsed under its parent.
        /// </summary>
        protected void FindAndRelocateNode(string id, StructureObjectDataType dataType)
        {
            var node = treeList1.FindNodeByKeyID(id);
            if (node == null)
            {
                return;
            }
            for (var parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                parent.Expanded = true;
            }
            if (dataType == StructureObjectDataType.Autotest)
            {
                node.Expanded = false;
            }
            treeList1.FocusedNode = node;
            treeList1.MakeNodeVisible(node);
        }

        /// <summary>
        /// The nearest node at or above the record with the given id whose record has the given
        /// type and one of the given structure object ids; the record's own node when none is
        /// (a node above such records, whose children hold them).
        /// </summary>
        protected TreeListNode FindParentNodeByType(string id, Type type, IEnumerable<int> objectIds)
        {
            var start = id == null ? null : treeList1.FindNodeByKeyID(id);
            for (var node = start; node != null; node = node.ParentNode)
            {
                if (treeList1.GetDataRecordByNode(node) is ITreeViewData data && type.IsInstanceOfType(data) && objectIds.Contains(data.ObjectID))
                {
                    return node;
                }
            }
            return start;
        }

        protected void UpdateRiskAnalysisData(ITreeViewData data)
        {
            _ = UpdateRiskAnalysisData(data == null ? new ITreeViewData[0] : new[] { data }, false);
        }

        protected void UpdateRiskAnalysisData(Optional<ITreeViewData> data)
        {
            _ = UpdateRiskAnalysisData(data.HasValue ? new[] { data.Value } : new ITreeViewData[0], true);
        }

        protected void UpdateRiskAnalysisData(IEnumerable<ITreeViewData> data)
        {
            _ = UpdateRiskAnalysisData(data, false);
        }

        /// <summary>
        /// Recalculates the risk analysis panel for the given records; treeChanged drops their
        /// cached results first.
        /// </summary>
        protected async Task UpdateRiskAnalysisData(IEnumerable<ITreeViewData> data, bool treeChanged)
        {
            if (!IsRiskAnalysisAvailable || RiskAnalysisCachedObj == null || !panelControlRiskAnalysis.Visible)
            {
                return;
            }
            try
            {
                var result = await RiskAnalysisCachedObj.CalculateDataAsync(data, treeList1, treeChanged);
                if (result != null)
                {
                    ShowRiskAnalysisData(result);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.UpdateRiskAnalysisData", ex);
            }
        }

        private void ShowRiskAnalysisData(RiskAnalysisNodeData data)
        {
            lblRiskElementName.Text = data.Name;
            lblRiskTotalItemsValue.Text = data.Total.ToString();
            lblRiskTestedItemsValue.Text = data.Tested.ToString();
            lblRiskPassedItemsValue.Text = data.Passes.ToString();
            lblRiskFailedItemsValue.Text = data.Fails.ToString();
            lblRiskErrorRateValue.Text = string.Format("{0:0.##} %", data.ErrorRatePercent);
            lblRiskEvalDateValue.Text = data.EvaluationDateStart == null && data.EvaluationDateEnd == null
                ? string.Empty
                : $"{data.EvaluationDateStart:d} - {data.EvaluationDateEnd:d}";
        }

        /// <summary>
        /// Web reports need the cloud; save to cloud only where the region supports it. Upload
        /// (the open project, saved first, to the instrument) needs no cloud and stays offered.
        /// </summary>
        protected void EvaluateCloudCommands()
        {
            var cloudSupported = DealerSpecificPropertiesBase.Current.IsCloudSupporting(CurrentRegion);
            btnSaveToCloud.ShowIf(() => cloudSupported);
            webReportsBarButton.ShowIf(() => cloudSupported);
        }

        protected void SetPvButtonVisibility()
        {
            btnPv.ShowIf(() => DealerSpecificProperties.MainForm_groupPVdbExplorerVisibility && IsPvFunctionalityAvailable);
        }

        /// <summary>
        /// Add is offered for a node that can hold a module and has none, edit and remove for one
        /// that has one.
        /// </summary>
        protected void EnablePvButtons(ITreeViewData selected)
        {
            var status = selected == null ? PvModuleStatus.Unavailable : PvHelper.ContainsPvModuleParameter(selected);
            addPvModuleBtn.Enabled = status == PvModuleStatus.None || status == PvModuleStatus.Empty;
            editPvModuleBtn.Enabled = status == PvModuleStatus.Present;
            removePvModuleBtn.Enabled = status == PvModuleStatus.Present;
        }

        /// <summary>
        /// Writes the module into the node's module parameter (replacing an older one) and marks
        /// the project changed.
        /// </summary>
        protected void SetPvModuleToTreeListNode(TreeListNode node, PvModule module)
        {
            if (!(treeList1.GetDataRecordByNode(node) is ITreeViewData tvd) || module == null)
            {
                return;
            }
            var moduleXml = PvHelper.GetModuleParameters(tvd, module);
            var existing = PvHelper.GetPvModuleXmlFromNode(tvd);
            if (existing != null)
            {
                existing.ReplaceWith(moduleXml);
            }
            else
            {
                var parameters = tvd.Element.Element(tvd is TVDMeasurement ? MStructure.MeasurementParameters.StringValue : MStructure.Parameters.StringValue);
                if (parameters == null)
                {
                    parameters = new XElement(tvd is TVDMeasurement ? MStructure.MeasurementParameters.StringValue : MStructure.Parameters.StringValue);
                    tvd.Element.Add(parameters);
                }
                parameters.Add(moduleXml);
            }
            tvd.IsModified = true;
            DatasourceTv.IsDirty = true;
            treeList1.RefreshNode(node);
            EnablePvButtons(tvd);
        }

        protected void RemovePvModuleFromNode(TreeListNode node)
        {
            if (!(treeList1.GetDataRecordByNode(node) is ITreeViewData tvd))
            {
                return;
            }
            var existing = PvHelper.GetPvModuleXmlFromNode(tvd);
            if (existing == null)
            {
                return;
            }
            existing.Remove();
            tvd.IsModified = true;
            DatasourceTv.IsDirty = true;
            treeList1.RefreshNode(node);
            EnablePvButtons(tvd);
        }

        /// <summary>
        /// Copy (isCut false) or cut (isCut true) the selected nodes for a later paste.
        /// </summary>
        public void SetCopiedNode(bool isCut)
        {
            var nodes = treeList1.Selection.Cast<TreeListNode>().ToList();
            if (!nodes.Any() && treeList1.FocusedNode != null)
            {
                nodes.Add(treeList1.FocusedNode);
            }
            // The project root cannot be cut.
            if (isCut && nodes.Any(n => n.ParentNode == null))
            {
                Prompt.ShowMessageBoxWarning(Messages.CanNotDeleteLastNode);
                return;
            }
            SelectedDataHelper.SetCopiedNode(DatasourceTv, treeList1, nodes, isCut);
            ShowItemLinks();
        }

        /// <summary>
        /// Pastes the copied or cut nodes under the focused node. asNew gives the pasted records
        /// new ids (a copy); otherwise records with the same id are merged into the existing ones.
        /// A cut set is moved (out of its own project too) and the held set is cleared.
        /// </summary>
        public void PasteCopiedNode(bool asNew)
        {
            var target = treeList1.GetDataRecordByNode(treeList1.FocusedNode) as ITreeViewData;
            if (!SelectedDataHelper.AllowPaste(DatasourceTv.Header.DatabaseRegion, target, treeList1))
            {
                Prompt.ShowMessageBoxWarning(Messages.PasteIsNotAllowed);
                return;
            }

            try
            {
                var focusedNode = treeList1.FocusedNode;
                var copied = SelectedDataHelper.GetListTreeViewData(false).ToList();
                ITreeViewData pasted;
                if (SelectedDataHelper.NodeIsCut && ReferenceEquals(SelectedDataHelper.SourceList, treeList1))
                {
                    pasted = DatasourceTv.MergeRange(target, SelectedDataHelper.SourceListTreeViewData, new RecursiveTreeViewData().FlatObjectsToRecursiveParentObjects(copied), true);
                    SelectedDataHelper.ClearCopiedData();
                }
                else if (asNew)
                {
                    var existingIds = new HashSet<string>(DatasourceTv.Select(x => x.Id));
                    pasted = DatasourceTv.AddNewRangeAsNew(target, copied, existingIds, true).LastOrDefault();
                    ListTreeViewDataHelper.CopyAttachments(SelectedDataHelper.SourceListTreeViewData.FileArchiveInfo, DatasourceTv.FileArchiveInfo, copied.SelectMany(c => c.Attachments));
                }
                else
                {
                    pasted = DatasourceTv.MergeRange(target, SelectedDataHelper.SourceListTreeViewData, new RecursiveTreeViewData().FlatObjectsToRecursiveParentObjects(copied), true);
                }
                // A cut set pasted into another project leaves its own project.
                if (SelectedDataHelper.NodeIsCut && SelectedDataHelper.HasCopiedData)
                {
                    var source = SelectedDataHelper.SourceList;
                    foreach (var node in copied.Where(c => copied.All(p => p.Id != c.ParentID)).Select(c => source.FindNodeByKeyID(c.Id)).Where(n => n != null).ToList())
                    {
                        source.DeleteNode(node);
                    }
                    SelectedDataHelper.SourceListTreeViewData.IsDirty = true;
                    SelectedDataHelper.ClearCopiedData();
                }

                DatasourceTv.IsDirty = true;
                treeList1.RefreshDataSource();
                treeList1.InitializeStatuses();
                // The paste cannot be undone step by step.
                UserActionManager.Reset();
                treeList1_FocusedNodeChanged(treeList1, focusedNode);
                if (pasted != null)
                {
                    FindAndRelocateNode(pasted.Id, StructureObjectDataType.StructureObject);
                }
                RiskAnalysisCachedObj?.ClearCache();
                UpdateRiskAnalysisData(new[] { DatasourceTv.SelectedElement }, true);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.PasteCopiedNode", ex, true);
            }
        }

        /// <summary>
        /// Filters the window's measurement list by the instrument profile, for this project's region.
        /// </summary>
        public void SetInstrumentProfileFilter(FullInstrumentProfile profile, SimpleRegion region)
        {
            DisplayedInstrument = profile;
            Constants.SetInstrumentFilter(profile, region);
        }

        public void ClearDisplayedInstrument()
        {
            DisplayedInstrument = null;
        }

        /// <summary>
        /// Filters the window by the connected instrument when it is made for this project's region.
        /// </summary>
        public Ion.Tools.Results.Result TryApplyInstrumentFilter(StructureInstrument instrumentData)
        {
            if (!DealerSpecificProperties.ShowInstrumentFilterInMESM)
            {
                return Ion.Tools.Results.Result.Ok();
            }

            var region = DatasourceTv.Header.DatabaseRegion;
            var instrumentProfile = instrumentData.GetInstrumentProfile();
            if (instrumentProfile.InRegions.All(r => !RegionHelper.Equal(r, region)))
            {
                return Ion.Tools.Results.Result.Fail("Instrument region mismatch");
            }

            var filterResult = InstrumentHelper.TryGetInstrumentFromNameAndProfile(instrumentData.MiName, instrumentData.ProfileCode, region);
            if (filterResult.IsSuccess)
            {
                SetInstrumentProfileFilter(filterResult.Value, region);
            }
            else
            {
                MLogger.WriteError("Failed to set instrument filter", filterResult, true);
            }
            return filterResult;
        }

        /// <summary>
        /// Zips the corrupt .bin files of the last download with the download log and uploads them
        /// through the cloud service into the support folder of the licence key.
        /// </summary>
        public async void PackageCorruptDataAndSendToSupport(string corruptBinPath, string licenseKey)
        {
            var zipPath = Path.Combine(Path.GetTempPath(), $"corrupt.{DateTime.Now:yyyyMMddHHmmss}.{Guid.NewGuid()}.zip");
            try
            {
                using (new WaitCursor())
                {
                    File.WriteAllLines(Path.Combine(corruptBinPath, "log.txt"), DatasourceTv.Log.Select(m => m.Text));
                    System.IO.Compression.ZipFile.CreateFromDirectory(corruptBinPath, zipPath);

                    var result = await CloudAgent.CloudService.UploadFileAsync(new FileInfo(zipPath), SupportFolder + "/" + licenseKey, Path.GetFileName(zipPath), null);

                    if (result.IsSuccess && result.Value)
                    {
                        Prompt.ShowMessageBoxInfo(Resources.UploadComplete);
                    }
                    else
                    {
                        Prompt.ShowMessageBoxError(Messages.UploadingError);
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("BaseBrowser.PackageCorruptDataAndSendToSupport", ex);
                Prompt.ShowMessageBoxError(Messages.UploadingError);
            }
            finally
            {
                if (File.Exists(zipPath))
                {
                    File.Delete(zipPath);
                }
            }
        }

        private const string SupportFolder = "Support";

        /// <summary>
        /// Before a save the project's XML is filled from the tree: every structure object's
        /// element carries its record's id, name and parent and sits in the project's data (a new
        /// or pasted object's element is added there, a new measurement's under its owner), in the
        /// order the tree shows; the element of a deleted object, measurement, inspection or
        /// autotest leaves it.
        /// </summary>
        protected override void ReSortXMLElements()
        {
            var data = DatasourceTv?.XDataSource?.XData;
            if (data == null)
            {
                return;
            }
            foreach (var structureObject in DatasourceTv.OfType<TVDStructureObject>().Where(so => so.Element != null))
            {
                structureObject.Element.SetAttributeValue(MStructure.Id.StringValue, structureObject.Id);
                structureObject.Element.SetElementValue(MStructure.Name.StringValue, structureObject.Name);
                structureObject.Element.SetElementValue(MStructure.ParentID.StringValue, structureObject.ParentID);
                if (structureObject.Element.Parent == null)
                {
                    data.Add(structureObject.Element);
                }
            }
            // A measurement, inspection or autotest whose element is not within its owner's goes
            // there: a new one (in no XML yet), one added from another project's XML (a paste, a
            // download), which takes a copy of its own, and one left in its owner's old element
            // when the owner took a new one (a merge), whose copy of the record it replaces (in
            // an autotest, at its command).
            var records = DatasourceTv.ToLookup(x => x.Id);
            foreach (var record in DatasourceTv.Where(x => !(x is TVDStructureObject) && x.Element != null).ToList())
            {
                var owner = records[record.ParentID].FirstOrDefault()?.Element;
                if (owner == null || record.Element.Ancestors().Contains(owner))
                {
                    continue;
                }
                var place = owner.Descendants(record.Element.Name).FirstOrDefault(x => (string)x.Attribute(MStructure.Id.StringValue) == record.Id);
                if (record.Element.Ancestors().Contains(data))
                {
                    record.Element.Remove();
                }
                else if (record.Element.Parent != null)
                {
                    record.Element = new XElement(record.Element);
                }
                if (place != null)
                {
                    place.ReplaceWith(record.Element);
                    continue;
                }
                if (owner.Element(MStructure.Measurements.StringValue) == null)
                {
                    owner.Add(new XElement(MStructure.Measurements.StringValue));
                }
                owner.Element(MStructure.Measurements.StringValue).Add(record.Element);
            }
            var kept = new HashSet<XElement>(DatasourceTv.Select(x => x.Element).Where(x => x != null));
            data.Descendants(MStructure.StructureObject.StringValue)
                .Concat(data.Descendants(MStructure.Measurements.StringValue).Elements())
                .Where(x => !kept.Contains(x) && (x.Name.LocalName == MStructure.StructureObject.StringValue || x.Name.LocalName == MStructure.Measurement.StringValue
                    || x.Name.LocalName == MStructure.Autotest.StringValue || x.Name.LocalName == MStructure.InspectionTest.StringValue || x.Name.LocalName == MStructure.CustomInspectionTest.StringValue))
                .ToList().Remove();
            TreeListHelper.ReSortXMLElements(DatasourceTv, treeList1);
        }

        /// <summary>
        /// Save as to a new cloud place, as the save over a cloud file does: the project takes the
        /// place, is written to a file of its own (the file it was opened from stays as it was),
        /// goes up through the cloud cache and is then worked on in the cache's copy.
        /// </summary>
        protected override async Task<Ion.Tools.Results.Result<bool>> SaveAsToCloud(CloudFileInformation cloudFileInfo)
        {
            DatasourceTv.CloudFileInfo = cloudFileInfo;
            var tempFileInfo = new FileInfo(Path.GetTempFileName());
            DatasourceTv.FileArchiveInfo.FileInfo = tempFileInfo;
            DatasourceTv.Save();
            var result = await SaveToCloud();
            File.Delete(tempFileInfo.FullName);

            using (new WaitCursor())
            {
                DatasourceTv.FileArchiveInfo.FileInfo = await cloudFileInfo.ToFileInfo();
            }
            return result;
        }

        /// <summary>
        /// Shows the measurement, inspection or autotest in the measurements organizer, read-only;
        /// an autotest brings its images from the project file.
        /// </summary>
        private void ViewMeasurements(ITreeViewData data)
        {
            var images = data is TVDAutotest autotest ? ExtractImages(autotest) : string.Empty;
            using (var form = new EditFunction().WithValue(data.ToXML()).WithResourcesPath(images).ForView())
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Running the measurements again is their retest.
        /// </summary>
        private Task RunMeasurements(ITreeViewData data)
        {
            return Retest(data);
        }

        public virtual void InitializeFilterPopup()
        {
        }

        protected virtual void ShowPrintPreview(bool printOnlySelectedRows)
        {
        }

        protected virtual void btnCutFromGridView_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        protected virtual void btnPasteCutItems_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        protected virtual void bbiPasteCutItem_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        protected virtual void filterPopupBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
        }
    }

    /// <summary>
    /// Walks nodes and combines the statuses of their records: a failed one makes the whole set
    /// failed, otherwise a passed one makes it passed.
    /// </summary>
    public class SetParentNodesOperation : TreeListOperation
    {
        private readonly TreeList treeList;

        public SetParentNodesOperation(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public GeneralStatusWraper Status { get; private set; } = new GeneralStatusWraper();

        public override void Execute(TreeListNode node)
        {
            if (!(treeList.GetDataRecordByNode(node) is ITreeViewData data) || data.Status == null)
            {
                return;
            }
            if (data.Status == GeneralStatus.Fail)
            {
                Status = new GeneralStatusWraper(GeneralStatus.Fail);
            }
            else if (data.Status == GeneralStatus.Pass && Status != GeneralStatus.Fail)
            {
                Status = new GeneralStatusWraper(GeneralStatus.Pass);
            }
        }
    }
}
