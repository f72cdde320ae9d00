/*
 * Edits the values of one measurement function in a dialog. The form either wraps a caller's
 * ObjectFunctionViewData in a working copy or builds a new one from a measurement id. It lays out
 * one CParameterEditor per view value in four stacked groups: results, sub-results, limits grouped
 * under caption labels, and parameters. Each editor value change is wrapped in an action for
 * userActionManager, and ProcessCmdKey replays those actions as undo/redo. Saving commits every
 * editor into the working copy, copies the values back into the caller's object when there is one,
 * and closes with DialogResult.OK.
 */
using DevExpress.Utils.Layout;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.TextEditController;
using DevExpress.XtraLayout;
using InterLayer.Common.Statuses;
using InterLayer.Core;
using static InterLayer.InterLayer;
using Manager.AppUtility;
using Manager.Controls.Editor;
using Manager.Database.Autotests;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.ExtendedControls;
using Manager.Helpers;
using Manager.Util;
using Manager.Util.UndoRedo;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Grid;
using Manager.DevHelper;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Measurements.DataSets.Result;


namespace Manager
{
    public partial class EditFunctionOld : RibbonForm, IMyManagerControl
    {
        /// <summary>
        /// Top offset of the first limit caption label inside groupLimits. createGUI uses the same
        /// literal 30 as the start offset for the other groups.
        /// </summary>
        private const int startPosition = 30;
        private const int editorDiff = 0;

        /// <summary>
        /// The object that opened the form. It decides whether the update-all button is shown and
        /// acted on (IATCommand), and what GetPrintableControls returns (GridControl).
        /// </summary>
        private object OwnerObject;

        private XElement xElement;
        public XElement Element { get { return xElement; } set { xElement = value; } }
        /// <summary>
        /// Read once at construction; EditFunction_Load takes the form icon from it.
        /// </summary>
        private Manager.AppUtility.DealerSpecificPropertiesBase DealerSpecificProperties = Manager.AppUtility.DealerSpecificPropertiesBase.Current;
        public ITreeViewData TreeViewDataInfo { get; set; }
        /// <summary>
        /// viewData is the working copy the editors are built on. OriginalViewData is the caller's
        /// object, and it receives values only in CommitValues. It stays null when the form is
        /// built from a measurement id.
        /// </summary>
        public ObjectFunctionViewData viewData { get; set; }
        public ObjectFunctionViewData OriginalViewData { get; set; }

        /// <summary>
        /// The last filter passed to FilterParameterItems. SizeChanged applies it again after
        /// restacking the parameter editors; a null filter changes nothing.
        /// </summary>
        private int[] filterIds;
        private int functionId;

        /// <summary>
        /// The mode passed to every createEditor call. createGUI can lower it to View through
        /// enableFormButtons before any editor is created.
        /// </summary>
        private FunctionControlEditMode editMode = FunctionControlEditMode.Full;
        /// <summary>
        /// Every editor made by createEditor, across all four groups. Reset, fuse-type handling and
        /// initial focusing search this list.
        /// </summary>
        private BindingList<CParameterEditor> editControls = new BindingList<CParameterEditor>();

        /// <summary>
        /// Undo/redo history shared by all editors. The EditValueChanging handlers add actions to
        /// it, and ProcessCmdKey drives it from keyboard input.
        /// </summary>
        private UserActionManager userActionManager = new UserActionManager(512);

        private EditFunctionOld()
        {
            // The designer code must run first, because InitializeComponent2 reads labelControl1's
            // laid-out position.
            InitializeComponent();
            InitializeComponent2();
        }

        /// <summary>
        /// Builds the form for a brand-new function from a measurement id. The values are refreshed
        /// with isDefaultRegion false, the status caption is shown, and fuse-type changes are
        /// subscribed.
        /// </summary>
        public EditFunctionOld(int id, InterLayer.BaseClasses.Regions.SimpleRegion region)
            : this()
        {
            createEmptyForm(id, region);
            viewData.RefreshAllValues(isDefaultRegion: false);
            comboBoxEditStatus.EditValue = this.viewData.Status?.Caption;
            // Removing the handler before adding it leaves exactly one subscription, even if the
            // handler was already attached.
            viewData.FuseTypeChanged -= ViewData_FuseTypeChanged;
            viewData.FuseTypeChanged += ViewData_FuseTypeChanged;
            // Called directly with null arguments to resume layout of the result, sub-result and
            // parameter groups; the handler ignores its arguments.
            ViewData_EndDataChanging(null, null);
        }

        /// <summary>
        /// Enables or disables the inner editors of every component-fault-current limit editor
        /// whose editor is a CValueUnitEdit. For example, if the new fuse type is a CaptionNamePair
        /// named "Custom", the current can be typed in. Any other pair, or a value that is not a
        /// CaptionNamePair, disables the editors.
        /// </summary>
        private void ViewData_FuseTypeChanged(object sender, EventArgs<IMeasurementViewValue> e)
        {
            var viewValues = editControls.Where(x => x.MvvValue is MvvLimit && x.MvvValue.ValueType.Id == (int)ValTypeId.ComponentFaultCurrent);
            foreach (var viewValue in viewValues)
            {
                if (viewValue.Editor is CValueUnitEdit)
                {
                    if (e.Value.TempValue is CaptionNamePair && (e.Value.TempValue as CaptionNamePair).Name.Equals("Custom"))
                    {
                        (viewValue.Editor as CValueUnitEdit).EnableEditors();
                    }
                    else
                    {
                        (viewValue.Editor as CValueUnitEdit).DisableEditors();
                    }
                }
            }
        }

        /// <summary>
        /// Puts the status combo 3 pixels to the right of its label.
        /// </summary>
        private void InitializeComponent2()
        {
            comboBoxEditStatus.Left = labelControl1.Right + 3;
        }

        /// <summary>
        /// Builds the form around an existing function. A null view data throws
        /// ArgumentNullException. OriginalViewData.IsLoading is held true while the copy and its
        /// editors are built, and is set back to false afterwards.
        /// </summary>
        public EditFunctionOld(
            ObjectFunctionViewData objectfViewData,
            object ownerObject,
            bool isNew = false,
            FunctionControlEditMode editMode = FunctionControlEditMode.Full)
            : this()
        {
            if (objectfViewData == null)
            {
                throw new ArgumentNullException();
            }

            OwnerObject = ownerObject;
            OriginalViewData = objectfViewData;
            OriginalViewData.IsLoading = true;
            // The editors work on a copy, so closing without saving leaves the caller's object as
            // it was. Values reach it only through CommitValues.
            viewData = new ObjectFunctionViewData(objectfViewData);

            viewData.IsNew = isNew;
            this.editMode = editMode;
            this.Text = viewData.FunctionDefinition.Caption;

            createGUI();

            OriginalViewData.IsLoading = false;

            if (editMode != FunctionControlEditMode.View)
            {
                // In View mode the copied values are shown as passed, without a refresh.
                viewData.RefreshAllValues();
            }

            comboBoxEditStatus.EditValue = this.viewData.Status?.Caption;
            viewData.FuseTypeChanged -= ViewData_FuseTypeChanged;
            viewData.FuseTypeChanged += ViewData_FuseTypeChanged;
            ViewData_EndDataChanging(null, null);
            // The update-all button depends on the owner being an IATCommand and on the
            // Constants.Nadstandard flag.
            btnUpdatAll.ShowIf(() => OwnerObject is IATCommand && Manager.AppUtility.Constants.Nadstandard);
        }

        /// <summary>
        /// Same as the previous constructor, and also focuses the editor that matches the given
        /// table row. An editor matches when both CategoryIndex and ObjectDefinitionId are equal,
        /// and the first match wins. A null row, or no match, leaves focus unchanged.
        /// </summary>
        public EditFunctionOld(
            ObjectFunctionViewData functionViewData,
            ITableRowData focusedFunctionViewValue,
            object ownerObject,
            bool isNew = false,
            FunctionControlEditMode editMode = FunctionControlEditMode.Full)
            : this(functionViewData, ownerObject, isNew, editMode)
        {
            functionViewData.IsLoading = true;
            try
            {
                if (focusedFunctionViewValue != null)
                {
                    var control = editControls.FirstOrDefault(x => x.MvvValue.CategoryIndex == focusedFunctionViewValue.CategoryIndex && x.MvvValue.ObjectDefinitionId == focusedFunctionViewValue.ObjectId);
                    if (control != null)
                    {
                        control.SelectEditor();
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            functionViewData.IsLoading = false;
        }

        /// <summary>
        /// The id must exist in IntLayer.Measurements; otherwise the Caption access throws. The new
        /// data uses the standard region, starts with status NotSet, and is marked as new before
        /// the editors are built.
        /// </summary>
        private void createEmptyForm(int id, InterLayer.BaseClasses.Regions.SimpleRegion region)
        {
            try
            {
                functionId = id;
                var function = InterLayer.InterLayer.IntLayer.Measurements.FirstOrDefault(f => f.Id == id);
                this.Text = function.Caption;
                viewData = new ObjectFunctionViewData(function, isStandartRegion: true, region);
                viewData.IsLoading = true;
                viewData.Status = new GeneralStatusWraper(GeneralStatus.NotSet);
                viewData.IsNew = true;
                createGUI();

                comboBoxEditStatus.SelectedItem = 0;
                viewData.IsLoading = false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Stacks editors inside each group. The offset starts at 30 for each group and grows by
        /// the height of each visible editor; a hidden editor adds 0, so the next one takes its
        /// slot. For example, three 20-pixel editors where the middle one is hidden get tops 30, 50
        /// and 50.
        /// </summary>
        private void createGUI()
        {
            try
            {
                viewData.IsLoading = true;
                int topPosition = 30;

                // A tree node that is not a virtual instrument switches the whole form to View
                // mode. This happens before any editor exists, so every editor is created with
                // View permissions.
                if (viewData.TreeVieeDataInfo != null && !viewData.TreeVieeDataInfo.CheckIsVirtualInstument())
                {
                    enableFormButtons(FunctionControlEditMode.View);
                }

                IEnumerable<IMeasurementViewValue> viewValues = null;
                // In View mode, values whose Value is null get no editor at all.
                if (editMode == FunctionControlEditMode.View)
                {
                    viewValues = viewData.Values.Where(x => x.Value != null);
                }
                else
                {
                    viewValues = viewData.Values;
                }
                // Only result values get their visibility replaced with MvvValue.Visible, after
                // createEditor's hide-by-definition rule has run. TempStatus is seeded from Status
                // so that status edits start from the stored state.
                foreach (var variable in viewValues.OfType<MvvResult>().Where(v => v.CategoryIndex == DataHelper.CategoryIndex.Result))
                {
                    var control = createEditor(variable, this.groupResults, topPosition, this.editMode, variable.ObjectPresenter);
                    control.Name = variable.ObjectPresenter;
                    control.Visible = control.MvvValue.Visible;
                    variable.TempStatus = variable.Status;

                    var height = control.MvvValue.Visible ? control.Height : 0;
                    topPosition += height;
                }

                topPosition = 30;

                // Sub-results sit 10 pixels below the bottom of the result group, and limits sit
                // 10 pixels below the sub-results. The result group's designer height therefore
                // decides where the others go.
                groupSubResults.Top = groupResults.Top + groupResults.Height + 10;

                foreach (var variable in viewValues.OfType<MvvResult>().Where(v => v.CategoryIndex == DataHelper.CategoryIndex.SubResult))
                {
                    var control = createEditor(variable, this.groupSubResults, topPosition, this.editMode, variable.ObjectPresenter);
                    control.Name = variable.ObjectPresenter;
                    variable.TempStatus = variable.Status;

                    var height = control.MvvValue.Visible ? control.Height : 0;
                    topPosition += height;
                }

                topPosition = 30;
                groupLimits.Top = groupSubResults.Top + groupSubResults.Height + 10;

                // Limits are positioned by createLabel, which starts from startPosition. The
                // topPosition assignments around this call do not reach it.
                createLabel(viewValues.OfType<MvvLimit>());

                topPosition = 30;
                foreach (var variable in viewValues.OfType<MvvParameter>())
                {

                    var control = createEditor(variable, this.groupParameters, topPosition, this.editMode, variable.ObjectPresenter);
                    control.Name = variable.ObjectPresenter;
                    variable.TempStatus = variable.Status;
                    var height = control.MvvValue.Visible ? control.Height : 0;
                    topPosition += height;
                }

                // Subscribed only after the editors exist, so building them does not trigger
                // status or layout handlers.
                viewData.PropertyChanged += ViewData_PropertyChanged;
                viewData.BeginDataChanging += ViewData_BeginDataChanging;
                viewData.EndDataChanging += ViewData_EndDataChanging;

                // Sized only once every group is populated, because the size comes from the final
                // height of the results panel.
                setSize();
                viewData.IsLoading = false;
            }
            catch (Exception e)
            {
                MLogger.WriteError("createGUI error", e);
            }
        }

        /// <summary>
        /// Pairs with ViewData_BeginDataChanging, so bulk value updates are laid out once at the
        /// end rather than per editor.
        /// </summary>
        private void ViewData_EndDataChanging(object sender, EventArgs e)
        {
            this.groupResults.Refresh();
            this.groupResults.ResumeLayout();
            this.groupSubResults.ResumeLayout();
            this.groupParameters.ResumeLayout();
        }

        private void ViewData_BeginDataChanging(object sender, EventArgs e)
        {
            this.groupResults.SuspendLayout();
            this.groupSubResults.SuspendLayout();
            this.groupParameters.SuspendLayout();
        }

        /// <summary>
        /// Shows or hides the given control when the sender is a boxed bool. Any other sender is
        /// ignored.
        /// </summary>
        private void AvailableChanged(object sender, EventArgs e, Control control)
        {
            var isVisible = sender as bool?;
            if (isVisible != null)
            {
                control.Visible = isVisible.Value;
            }
        }

        /// <summary>
        /// Mirrors the working TempStatus caption into the status combo. A sender that is not
        /// ObjectFunctionViewData clears the combo.
        /// </summary>
        private void ViewData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var s = sender as ObjectFunctionViewData;
            this.comboBoxEditStatus.EditValue = s?.TempStatus.Caption;
        }

        /// <summary>
        /// Stores the mode for later createEditor calls. In View mode it also disables reset and
        /// both save buttons.
        /// </summary>
        private void enableFormButtons(
            FunctionControlEditMode editMode)
        {
            this.editMode = editMode;
            btnClearAll.Enabled = editMode != FunctionControlEditMode.View;
            btnSave.Enabled = editMode != FunctionControlEditMode.View;

            buttonSave.Enabled = editMode != FunctionControlEditMode.View;
        }

        /// <summary>
        /// delta is how much taller the results panel is than the scroll viewport. The form grows
        /// by delta plus 20 unless that would pass the screen's working area; then it takes the
        /// full working-area height and the viewport scrolls. For example, a 800-pixel panel in a
        /// 500-pixel viewport gives delta 300, and a 400-pixel form becomes 720.
        /// </summary>
        private void setSize()
        {
            var currentWindow = Screen.FromControl(this);

            var delta = this.panelResults.Size.Height - this.xtraScrollableControl1.Size.Height;
            if (currentWindow.WorkingArea.Height < this.Height + delta)
            {
                this.Height = currentWindow.WorkingArea.Height;
                return;
            }

            this.Height = this.Height + delta + 20;
        }


        /// <summary>
        /// Groups the visible limits by ObjectDefinitionId. Each group gets a bold caption label,
        /// then its editors are stacked below it, with one more label height as a gap. For example,
        /// a 13-pixel label and two 20-pixel editors put the label at 30, the editors at 43 and 63,
        /// and the next label at 96.
        /// </summary>
        private void createLabel(IEnumerable<MvvLimit> limits)
        {
            try
            {
                var groupedLimits = limits.Where(x => x.Visible).GroupBy(x => x.ObjectDefinitionId);
                int topPosition = startPosition;
                DevExpress.XtraEditors.LabelControl control = null;
                int height = 0;
                foreach (var limitGroup in groupedLimits)
                {
                    control = new DevExpress.XtraEditors.LabelControl();
                    control.Font = new Font(new FontFamily("Helvetica"), 8, FontStyle.Bold);
                    control.Location = new Point(15, topPosition);
                    topPosition += control.Height;
                    // The caption is taken from the first limit's definition; the others in the
                    // group share the same ObjectDefinitionId.
                    control.Text = getLabelText(limitGroup.First().ObjectDefinition);

                    foreach (var limit in limitGroup)
                    {
                        var controlEdit = createEditor(limit, this.groupLimits, topPosition, this.editMode, limit.ObjectPresenter);
                        height = controlEdit.MvvValue.Visible ? controlEdit.Height : 0;
                        topPosition += height;
                    }
                    // The label is added after its editors, so it sits later in groupLimits'
                    // control collection. CommitValues skips it because it is not a
                    // CParameterEditor.
                    this.groupLimits.Controls.Add(control);
                    topPosition += control.Height;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private string getLabelText(InterLayer.Measurements.DataSets.Result.ResultLimitWithComparer resultLimitWithComparer)
        {
            var combined = "";
            var resultLimits = this.viewData.FunctionDefinition.ResultLimits.Where(x => x.ResultLimitId == resultLimitWithComparer.ResultLimitId);
            var subResultLimits = this.viewData.FunctionDefinition.SubResultLimits.Where(x => x.ResultLimitId == resultLimitWithComparer.ResultLimitId);
            foreach (var variable in resultLimits)
            {
                if (combined.Length == 0)
                {
                    combined = variable.Result.Caption;
                }
                else
                {
                    combined = combined + ", " + variable.Result.Caption;
                }
            }
            foreach (var variable in subResultLimits)
            {
                if (combined.Length == 0)
                {
                    combined = variable.Result.Caption;
                }
                else
                {
                    combined = combined + ", " + variable.Result.Caption;
                }
            }
            return combined;
        }

        /// <summary>
        /// Builds a single label listing the captions of the result limits whose ResultLimitId
        /// equals this limit's ObjectDefinitionId. It then places the limit's editor below the
        /// label and returns the label's height.
        /// </summary>
        private int createLabel(MvvResult limit, DevExpress.XtraEditors.GroupControl groupLimits, int topPosition)
        {

            try
            {
                var groupedLimits = viewData.FunctionDefinition.ResultLimits.Where(x => x.ResultLimitId == limit.ObjectDefinitionId)
                        .GroupBy(y => y.Result.Id);

                DevExpress.XtraEditors.LabelControl control = new DevExpress.XtraEditors.LabelControl();
                control.Font = new Font(new FontFamily("Helvetica"), 8, FontStyle.Bold);
                control.Location = new Point(15, topPosition);

                foreach (var variable in groupedLimits)
                {
                    foreach (var item in variable)
                    {
                        if (control.Text.Length == 0)
                        {
                            control.Text = item.Result.Caption;
                        }
                        else
                        {
                            control.Text = control.Text + ", " + item.Result.Caption;
                        }
                    }

                    // The same label instance is added once per result-id group, and the offset
                    // advances by its height each time.
                    groupLimits.Controls.Add(control);
                    topPosition += control.Height;
                }
                // The editor's presentation name is "L" followed by the definition id, for example
                // "L12".
                var controlEdit = createEditor(limit, groupLimits, topPosition, this.editMode, $"L{limit.ObjectDefinitionId}");
                topPosition += controlEdit.Height;

                return control.Height;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Creates an editor at the given offset. It is enabled only when the editor allows it and
        /// ApplicationAppearence.CanBeEdit permits the mode and category. Undo handlers are hooked
        /// according to the editor's kind. The group is made visible, and the editor is recorded in
        /// editControls. Exceptions are rethrown to the caller.
        /// </summary>
        private CParameterEditor createEditor(
            IMeasurementViewValue result,
            DevExpress.XtraEditors.GroupControl groupControl,
            int topPosition,
            FunctionControlEditMode editMode,
            string objectPresentation
            )
        {
            CParameterEditor parameterEdit = null;

            try
            {
                parameterEdit = new CParameterEditor(result, viewData.Values, topPosition);
                parameterEdit.Enabled = parameterEdit.Enabled && ApplicationAppearence.CanBeEdit(editMode, result.CategoryIndex);
                parameterEdit.ObjectPresentation = objectPresentation;

                if (parameterEdit.Editor is BaseEdit)
                {
                    (parameterEdit.Editor as BaseEdit).EditValueChanging += OnEditValueChanging;
                }
                else if (parameterEdit.Editor is CValueUnitEdit)
                {
                    // A CValueUnitEdit contains several inner editors; each one is hooked so that
                    // any of its edits becomes undoable.
                    foreach (var item in (parameterEdit.Editor as CValueUnitEdit).GetEditors())
                    {
                        item.EditValueChanging += OnEditValueChanging;
                    }
                }
                else if (parameterEdit.Editor is ReferenceEditor)
                {
                    (parameterEdit.Editor as ReferenceEditor).ControlsCreated += OnReferenceEditorControlsCreated;

                    foreach (var comboBoxEdit in (parameterEdit.Editor as ReferenceEditor).GetEditors())
                    {
                        comboBoxEdit.EditValueChanging -= OnReferenceEditorEditValueChanging;
                        comboBoxEdit.EditValueChanging += OnReferenceEditorEditValueChanging;
                    }

                    // Only reference editors ask for a redraw; the parameter group is then
                    // restacked.
                    parameterEdit.NeedRedraw += Control_NeedRedraw;
                }



                groupControl.Visible = true;
                groupControl.Controls.Add(parameterEdit);

                // barCheckItemHiden starts checked in the designer, so editors whose definition is
                // not visible start hidden.
                parameterEdit.Visible = !(this.barCheckItemHiden.Checked) || result.VisibleByDefintion;
                editControls.Add(parameterEdit);
                return parameterEdit;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// A reference editor changed its height, so the parameter editors are restacked.
        /// </summary>
        private void Control_NeedRedraw(object sender, EventArgs e)
        {
            SizeChanged(groupParameters);
        }

        /// <summary>
        /// Hooks the combo boxes a ReferenceEditor has just created. Removing before adding avoids
        /// a double subscription on combos that were already hooked.
        /// </summary>
        private void OnReferenceEditorControlsCreated(object sender, EventArgs e)
        {
            var referenceEditor = sender as ReferenceEditor;
            if (referenceEditor == null) { return; }

            foreach (var comboBoxEdit in referenceEditor.GetEditors())
            {
                comboBoxEdit.EditValueChanging -= OnReferenceEditorEditValueChanging;
                comboBoxEdit.EditValueChanging += OnReferenceEditorEditValueChanging;
            }
        }

        /// <summary>
        /// Restacks the visible children from the top of the first child; hidden children take no
        /// space. The walk goes over groupParameters' children, and every caller passes
        /// groupParameters. Afterwards the last filter is applied again and the group is refreshed.
        /// An empty group is left as it is.
        /// </summary>
        private void SizeChanged(DevExpress.XtraEditors.GroupControl groupControl)
        {
            if (groupControl.Controls.Count > 0)
            {
                int topPosition = groupControl.Controls[0].Top;

                foreach (Control control in groupParameters.Controls)
                {
                    if (control.Visible)
                    {
                        control.Top = topPosition;
                        topPosition += control.Height;
                    }
                }
                FilterParameterItems(this.filterIds);
                groupControl.Refresh();
            }
        }

        /// <summary>
        /// Commits the value of every CParameterEditor in all four groups into viewData; labels are
        /// skipped by the type check. Only after that is OriginalViewData updated from viewData, so
        /// the caller receives the committed values. The update runs with IsLoading set.
        /// </summary>
        internal void CommitValues()
        {
            try
            {
                foreach (Control control in groupResults.Controls)
                {
                    if (control is CParameterEditor)
                    {
                        (control as CParameterEditor).CommitValue();
                    }
                }

                foreach (Control control in groupSubResults.Controls)
                {
                    if (control is CParameterEditor)
                    {
                        (control as CParameterEditor).CommitValue();
                    }
                }

                foreach (Control control in groupLimits.Controls)
                {
                    if (control is CParameterEditor)
                    {

                        (control as CParameterEditor).CommitValue();
                    }
                }

                foreach (Control control in groupParameters.Controls)
                {
                    if (control is CParameterEditor)
                    {
                        (control as CParameterEditor).CommitValue();
                    }
                }

                if (OriginalViewData != null)
                {
                    OriginalViewData.IsLoading = true;
                    OriginalViewData.UpdateValues(viewData);
                    OriginalViewData.IsLoading = false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void btnExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // When the form is hosted in an MDI parent, that parent is closed as well.
            if (MdiParent != null)
                MdiParent.Close();
            Close();
        }

        /// <summary>
        /// Resets every editor in creation order. An exception stops the loop, so the remaining
        /// editors keep their values; the error is only logged.
        /// </summary>
        private void btnReset_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                foreach (var editControl in editControls)
                {
                    editControl.ResetValue();
                }
            }
            catch (Exception err)
            {
                MLogger.WriteError("Error on reset valuesd", err);
            }
        }

        private void EditFunction_Load(object sender, EventArgs e)
        {
            this.Icon = DealerSpecificProperties.DealerIcon;
        }

        /// <summary>
        /// Toggling the hide check restacks the parameter group; errors are logged.
        /// </summary>
        private void barCheckItem1_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            try
            {
                SizeChanged(this.groupParameters);
            }
            catch (Exception err)
            {
                MLogger.WriteError("Checked_Changed error", err);
            }
        }

        /// <summary>
        /// The working TempStatus becomes Status first. The editors are then committed into
        /// viewData and the caller's object, viewData applies its values, and the form closes with
        /// OK. On an exception the form stays open, IsLoading is cleared, and the error is logged.
        /// </summary>
        private void btnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                viewData.IsLoading = true;
                viewData.Status = viewData.TempStatus;
                CommitValues();
                viewData.UpdateValues();
                viewData.IsLoading = false;
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                viewData.IsLoading = false;
                MLogger.WriteError("btnSave_ItemClick ", ex);
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The bottom Save button reuses the ribbon handler; the handler does not read its
            // arguments.
            btnSave_ItemClick(null, null);
        }

        private void comboBoxEditStatus_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key is marked handled, so the read-only status combo cannot be changed from
            // the keyboard.
            e.Handled = true;
        }

        /// <summary>
        /// Asks, for the focused parameter editor, whether its current value should be pushed to
        /// every autotest item of the owning command's template. The message shows the value
        /// caption, the value, the function caption and the template name. It does nothing unless
        /// the owner is an IATCommand and a CParameterEditor is the active control.
        /// </summary>
        private void btnUpdatAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!(this.OwnerObject is IATCommand))
                return;
            var command = this.OwnerObject as IATCommand;
            if (this.ActiveControl is CParameterEditor)
            {
                var control = this.ActiveControl as CParameterEditor;
                if (control == null)
                    return;

                if (Prompt.ShowMessageBoxQuestion(
                   String.Format(Messages.UpdateAllAutotests, control.MvvValue.Caption, DatasourceHelper.ValueToCaption(control.MvvValue.TempValue), control.MvvValue.ObjFunctionViewData.FunctionDefinition.Caption, command.Commands.IStep.IAutotestItem.AutotestTemplate.Name)
                   + Environment.NewLine + Messages.WantToStillContinue
                   ))
                {
                    using (new Manager.WindowsComponents.WaitCursor())
                    {
                        // The update is keyed by function definition id and object presenter, and
                        // it uses the editor's temporary value, not a committed one.
                        command.Commands.IStep.IAutotestItem.AutotestTemplate.AutotestItems.UpdateAll(control.MvvValue.ObjFunctionViewData.FunctionDefinition.Id, control.MvvValue.ObjectPresenter, control.MvvValue.TempValue);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a user edit into an undoable action. The same lambda serves both directions and
        /// receives the new or the old value. While it writes the value, it detaches this handler,
        /// so the write is not recorded as a fresh edit. It then attaches the handler again.
        /// </summary>
        private void OnEditValueChanging(object sender, ChangingEventArgs e)
        {
            BaseEdit baseEdit = sender as BaseEdit;

            if (baseEdit == null)
            {
                return;
            }

            Func<object, bool> action = (value) =>
            {
                // Inside a CValueUnitEdit, the handler is detached from every ComboBoxEdit child;
                // otherwise it is detached from the edited control itself.
                var parentControl = baseEdit.Parent as CValueUnitEdit;
                if (parentControl != null)
                {
                    foreach (Control item in parentControl.Controls)
                    {
                        var comboBox = item as ComboBoxEdit;
                        if (comboBox != null)
                        {
                            comboBox.EditValueChanging -= OnEditValueChanging;
                        }
                    }
                }
                else
                {
                    baseEdit.EditValueChanging -= OnEditValueChanging;
                }

                baseEdit.Focus();
                baseEdit.EditValue = value;
                // Validation runs right after the write, so a replayed value passes through the
                // same checks as a typed one.
                baseEdit.DoValidate();
                var textEdit = baseEdit as TextEdit;
                if (textEdit != null)
                {
                    // The caret is moved to the end, so after a replay the cursor sits after the
                    // restored text.
                    textEdit.SelectionStart = textEdit.Text.Length;
                    textEdit.SelectionLength = 0;
                    textEdit.ScrollToCaret();
                }

                if (parentControl != null)
                {
                    foreach (Control item in parentControl.Controls)
                    {
                        var comboBox = item as ComboBoxEdit;
                        if (comboBox != null)
                        {
                            comboBox.EditValueChanging += OnEditValueChanging;
                        }
                    }
                }
                else
                {
                    baseEdit.EditValueChanging += OnEditValueChanging;
                }

                // The lambda always returns true; the action keeps both values for undo and redo.
                return true;            
            };

            var uaction = new CompletedUserActionWithSavedValues<object>(
                e.NewValue,
                e.OldValue,
                action,
                action
            );
            userActionManager.Do(uaction);
        }

        /// <summary>
        /// Undo handling for ReferenceEditor combo boxes. Each combo's Tag is a Tuple whose Item3
        /// is the owning ReferenceEditor and whose Item2 identifies the combo. The target combo is
        /// looked up again by Item2 on every replay, instead of using the captured sender.
        /// </summary>
        private void OnReferenceEditorEditValueChanging(object sender, ChangingEventArgs e)
        {
            // == on object compares references, so an unchanged value held in the same instance is
            // ignored. Equal values held in separate boxed instances are still recorded.
            if (e.NewValue == e.OldValue)
            {
                return;
            }

            BaseEdit baseEdit = sender as BaseEdit;

            if (baseEdit == null)
            {
                return;
            }

            Func<object, bool> action = (value) =>
            {
                var referenceEditor =
                    (baseEdit.Tag as Tuple<MvvResult, int, ReferenceEditor>).Item3;
                var comboBoxEdits = referenceEditor.GetEditors();
                var comboBoxEdit =
                    comboBoxEdits.FirstOrDefault(editor =>
                        (editor.Tag as Tuple<MvvResult, int, ReferenceEditor>).Item2 ==
                        (baseEdit.Tag as Tuple<MvvResult, int, ReferenceEditor>).Item2);

                // Every combo of the reference editor is detached during the write, so setting one
                // value is not recorded as another edit.
                foreach (var comboBoxEditItem in comboBoxEdits)
                {
                    comboBoxEditItem.EditValueChanging -= OnReferenceEditorEditValueChanging;
                }

                referenceEditor.Focus();
                comboBoxEdit.EditValue = value;
                comboBoxEdit.DoValidate();
                var textEdit = comboBoxEdit as TextEdit;
                {
                    if (textEdit != null)
                    {
                        textEdit.SelectionStart = textEdit.Text.Length;
                        textEdit.SelectionLength = 0;
                        textEdit.ScrollToCaret();
                    }
                }

                // The handler is removed and then added again on every combo, which leaves exactly
                // one subscription each.
                foreach (var comboBoxEditItem in comboBoxEdits)
                {
                    comboBoxEditItem.EditValueChanging -= OnReferenceEditorEditValueChanging;
                    comboBoxEditItem.EditValueChanging += OnReferenceEditorEditValueChanging;
                }

                return true;
            };

            var uaction = new CompletedUserActionWithSavedValues<object>(
                e.NewValue,
                e.OldValue,
                action,
                action
            );
            userActionManager.Do(uaction);
        }

        protected override bool ProcessCmdKey(ref Message msg,
                                              Keys keyData)
        {
            // Undo/redo keys are consumed before normal key processing, so they replay history
            // rather than reaching the focused editor.
            if (UndoRedoHelper.HandleUndoRedoKeys(keyData, userActionManager))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Stores the ids and hides each parameter editor whose ValueType.Id is in the list.
        /// Controls that are not editors, and editors not listed, are left untouched. Nothing is
        /// made visible again, and a null filter only clears the stored ids.
        /// </summary>
        public void FilterParameterItems(int[] filterIds)
        {
            this.filterIds = filterIds;
            if (filterIds != null)
            {
                foreach (Control control in groupParameters.Controls)
                {
                    if (!(control is CParameterEditor) ||
                         !filterIds.Contains((control as CParameterEditor).MvvValue.ValueType.Id))
                        continue;

                    control.Visible = false;
                }
            }
        }

        private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            // Suppresses the ribbon's customization menu.
            e.ShowCustomizationMenu = false;
        }

        public void HideEditButtons()
        {
            // Hides the bottom panel with the Save and Cancel buttons.
            panelBottom.Visible = false;
        }

        /// <summary>
        /// Returns null unless the owner is a GridControl. Otherwise it returns that grid, with its
        /// first view, taken to be a GridView, set to print only the selected rows.
        /// </summary>
        public List<IPrintable> GetPrintableControls()
        {
            List<IPrintable> toReturn = new List<IPrintable>();
            if (!(OwnerObject is GridControl))
            {
                return null;
            }

            GridControl activeGridControl = OwnerObject as GridControl;

            (activeGridControl.Views[0] as GridView).OptionsPrint.PrintSelectedRowsOnly = true;

            toReturn.Add(activeGridControl);
            return toReturn;
        }


        public void ShowRibbonCommitBtn(bool show)
        {
            // The ribbon Save button is hidden in the designer; this shows it or hides it again.
            btnSave.Visibility = show ? BarItemVisibility.Always : BarItemVisibility.Never;
        }
    }
}
