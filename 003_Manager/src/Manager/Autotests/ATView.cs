using DevExpress.Utils;
using DevExpress.Utils.DragDrop;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab.ViewInfo;
using Manager.Autotests;
using Manager.Database.Autotests;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.DevHelper;
using Manager.DevHelper.AdvancedGUI;
using Manager.Helpers;
using Manager.InspectionControls;
using Manager.Util;
using Manager.Util.UndoRedo;
using Manager.WindowsComponents;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Manager.Autotests
{
    public partial class ATView : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Read once, when the control is built, from the current dealer settings. Refresh and
        /// Reload use it to decide whether the instructed-person box, the switch-adapter box and
        /// the custom inspection tab are visible.
        /// </summary>
        private AppUtility.DealerSpecificPropertiesBase DealerSpecificProperties = AppUtility.DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// The autotest whose Steps are bound to gridControl1. Only FillStepControls sets it. Most
        /// handlers dereference it without a null check, so they assume FillStepControls has
        /// already run with a non-null autotest.
        /// </summary>
        private Database.Autotests.Autotest focusedAutotest;

        /// <summary>
        /// A deep copy of a step taken by bbiCopy_ItemClick. Paste deep-copies it again, so each
        /// paste inserts its own instance and later edits to a pasted step never reach this
        /// clipboard copy.
        /// </summary>
        private Database.Autotests.IATStep copiedStep;

        /// <summary>
        /// One popup is reused for every click on a step's settings cell. The constructor styles it
        /// and attaches it to barManager1 so that ShowPopup works.
        /// </summary>
        private StepSettingsPopupContainer _stepSettingsPopup = new StepSettingsPopupContainer();

        /// <summary>
        /// The command under the last mouse-up in a command detail view. The command context menu
        /// handlers act on this field, not on the grid's current focus.
        /// </summary>
        private Database.Autotests.IATCommand focusedCommand;

        /// <summary>
        /// Receives the actions for step insert, delete and paste. Only the public constructor
        /// assigns it.
        /// </summary>
        private readonly Util.UndoRedo.UserActionManager userActionManager;

        private AutotestDataDisplay datadisplay = new AutotestDataDisplay();

        /// <summary>
        /// The custom inspection list loaded from the file that PickCustomInspection chose. It is
        /// null when no usable file exists, and its FileName is shown as a hint over the custom
        /// inspection tab.
        /// </summary>
        private Database.DataSets.CustomInspections _CustomInspections;

        private const int DeductedWidth = 20;

        /// <summary>
        /// Created lazily by LoadInspections with the region that is current at that moment. Later
        /// reloads reuse the same handler and do not create a new one.
        /// </summary>
        private AreaGroupGridHandler inspectionsGroupGridHandler;

        /// <summary>
        /// Created lazily by LoadMeasurements for measurementsGridView and then reused on every
        /// reload, like the inspection handler.
        /// </summary>
        private AreaGroupGridHandler measurementsAreaGroupGridHandler;

        #region Event Handling

        /// <summary>
        /// Raised from the action delegates when the autotest saved in an action differs from
        /// focusedAutotest. The host can then switch the view back to that autotest before the
        /// action changes anything.
        /// </summary>
        public event EventHandler<AutotestChangeRequestedEventArgs> AutotestChangeRequested;

        #endregion Event Handling

        #region Constructor ~ Initialize

        /// <summary>
        /// Holds the result of the last shortcut code validation that ran outside loading. It is
        /// true when the code was rejected, so callers can check it after focus has left the code
        /// box.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Set through SetAutotestTemplate. FillWithDataDisplay, LoadMeasurements and
        /// LoadInspections read Header.DatabaseRegion from it, so it must be set before Load
        /// triggers Reload.
        /// </summary>
        public Database.Autotests.AutotestTemplate AutotestTemplate { get; private set; }

        /// <summary>
        /// Builds the designer layout and then adjusts the parts that depend on runtime sizes and
        /// colours. Only the other constructors call it.
        /// </summary>
        private ATView()
        {
            this.InitializeComponent();

            #region Autotest Code

            // The code box sits 10 px right of the label and the read-only box 90 px right of it,
            // both on the label's top line. With a label whose Right is 60, the text box lands at
            // x = 70 and the check box at x = 150, which leaves 80 px for a code of at most 5
            // characters.
            DevExpress.XtraEditors.LabelControl autotestCodeLabelControl = this.lblAutotestCode;
            this.txtAT_Code.Location = new Point(autotestCodeLabelControl.Right + 10, autotestCodeLabelControl.Top);
            this.chkReadonly.Location = new Point(autotestCodeLabelControl.Right + 90, autotestCodeLabelControl.Top);

            #endregion Autotest Code

            #region Autotest Definition Grid

            // Both grids are made transparent so the panel behind them shows through the gaps
            // between rows.
            this.gridControl1.BackColor = Color.Transparent;
            this.gridControl2.BackColor = Color.Transparent;

            // The empty area and the 5 px row separators take the colour of flowLayoutPanel1, so
            // the gaps between steps look like panel background and not like grid.
            this.gridView1.Appearance.Empty.BackColor = this.flowLayoutPanel1.BackColor;
            this.gridView1.Appearance.RowSeparator.BackColor = this.flowLayoutPanel1.BackColor;

            // The flow command palette gets the same treatment, so its 8 px separators also blend
            // into the panel.
            this.gridCommandsDefinitions.Appearance.Empty.BackColor = this.flowLayoutPanel1.BackColor;
            this.gridCommandsDefinitions.Appearance.RowSeparator.BackColor = this.flowLayoutPanel1.BackColor;

            #endregion Autotest Definition Grid

            #region StepSettings

            // Styled like SummaryPopupContainer and given the same Name. barManager1 must own the
            // popup, or ShowPopup cannot place it.
            this._stepSettingsPopup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this._stepSettingsPopup.Manager = this.barManager1;
            this._stepSettingsPopup.Name = "SummaryPopupContainer";
            this._stepSettingsPopup.ShowSizeGrip = true;

            #endregion StepSettings
        }

        /// <summary>
        /// InitializeComponent creates the drag-drop behaviours through SetBehaviors; their events
        /// are wired here. Only gridView1 gets the begin, over and drop handlers that move and
        /// insert rows. The four palette grids only get a DragOver handler that rejects any drop
        /// onto them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DragDropBehavior behaviorDrop = this.behaviorManager1.GetBehavior<DragDropBehavior>(this.gridView1);
            behaviorDrop.DragDrop += Behavior_DragDrop;
            behaviorDrop.DragOver += Behavior_DragOver;
            behaviorDrop.BeginDragDrop += BeginDragDrop;
            this.behaviorManager1.GetBehavior<DragDropBehavior>(this.gridCommandsDefinitions).DragOver += ControlBehavior_DragOver_NoneEffectCursor;
            this.behaviorManager1.GetBehavior<DragDropBehavior>(this.measurementsGridView).DragOver += ControlBehavior_DragOver_NoneEffectCursor;
            this.behaviorManager1.GetBehavior<DragDropBehavior>(this.inspectionsGridView).DragOver += ControlBehavior_DragOver_NoneEffectCursor;
            this.behaviorManager1.GetBehavior<DragDropBehavior>(this.customInspectionGridView).DragOver += ControlBehavior_DragOver_NoneEffectCursor;
        }

        /// <summary>
        /// In this control Copy is the "reject" action, because Behavior_DragDrop returns at once
        /// on Copy and real changes always use Move. Here every drag over a palette is marked Copy
        /// with a No cursor.
        /// </summary>
        private void ControlBehavior_DragOver_NoneEffectCursor(object sender, DragOverEventArgs e)
        {
            DragOverGridEventArgs args = DragOverGridEventArgs.GetDragOverGridEventArgs(e);
            args.Cursor = Cursors.No;
            args.Action = DragDropActions.Copy;
        }

        /// <summary>
        /// e.Data holds the row handles being dragged, and only the first one is checked. The drag
        /// is cancelled for the header or footer step and for any step of a read-only autotest. If
        /// e.Data is not an int array, the exception is written to the console and the drag goes
        /// ahead.
        /// </summary>
        private void BeginDragDrop(object sender, BeginDragDropEventArgs e)
        {
            try
            {
                int source = (e.Data as int[])[0];
                var row = this.gridView1.GetRow(source);
                if (this.gridView1.GetRow(source) is FooterStep || this.gridView1.GetRow(source) is HeaderStep || this.focusedAutotest.Readonly)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
        }

        private ATView(InterLayer.BaseClasses.Regions.SimpleRegion region)
           : this()
        {
        }

        /// <summary>
        /// The public entry point. It chains through the region constructor with
        /// AutotestChildRegion and then stores the action manager, which as a readonly field can
        /// only be set here.
        /// </summary>
        public ATView(UserActionManager userActionManager)
            : this(AppUtility.Constants.AutotestChildRegion)
        {
            this.userActionManager = userActionManager;
        }

        #endregion Constructor ~ Initialize

        #region DragDrop

        /// <summary>
        /// Decides, while something is dragged over gridControl1, where the insert line appears and
        /// whether the drop counts as Move (accepted) or Copy (rejected). A source outside the five
        /// known grids is always rejected.
        /// </summary>
        private void Behavior_DragOver(object sender, DragOverEventArgs e)
        {
            object dropTargetControl = e.Target;
            GridView sourceGrid = e.Source as GridView;
            if (sourceGrid != this.gridCommandsDefinitions
                && sourceGrid != this.measurementsGridView
                && sourceGrid != this.inspectionsGridView
                && sourceGrid != this.customInspectionGridView
                && sourceGrid != this.gridView1
               )
            {
                e.Action = DragDropActions.Copy;
                return;
            }

            /*Check if we are about to drop a FlowCommand. If yes then inserting is allowed on any position*/

            DragOverGridEventArgs args = DragOverGridEventArgs.GetDragOverGridEventArgs(e);
            try
            {
                // The first dragged row's data object decides the rules that follow. e.Location is
                // in screen coordinates and is converted to find the view under the cursor, either
                // the step view or one step's command view.
                object data = args.DataRows[0];
                Point hitPoint = this.gridControl1.PointToClient(e.Location);
                BaseView detailView = this.gridControl1.GetViewAt(hitPoint);

                // A flow command may go anywhere, including between the commands of a step. The
                // insert line the grid computed is therefore kept as it is.
                if (data is ATCFlowCommand)
                {
                    this.ShowIndicatorInDetailView(data, detailView, e, args);
                    return;
                }

                /*When dragging steps (not commands) the insert indicator is only shown between the two Steps and not inside them*/

                if (detailView.IsDetailView)
                {
                    // Any other item dragged over a step's command list may only go between steps.
                    // The insert line is moved to the separator under the step row that owns this
                    // detail view, so the drop reads as "after that step".
                    GridViewInfo v = detailView.ParentView.GetViewInfo() as GridViewInfo;
                    GridRowInfo r = v.GetGridRowInfo((detailView as GridView).SourceRowHandle);
                    e.InsertIndicator = args.InsertIndicator;

                    hitPoint = this.gridControl1.PointToScreen(new Point(r.RowSeparatorBounds.Left, r.RowSeparatorBounds.Top));

                    e.InsertIndicatorLocation = new Point(hitPoint.X, hitPoint.Y);
                    e.InsertIndicatorSize = new Size(r.RowSeparatorBounds.Width, e.InsertIndicatorSize.Height);
                    // Nothing may follow the footer step, so a drop over the footer's command list
                    // is rejected.
                    if (detailView.ParentView.GetRow((detailView as GridView).SourceRowHandle) is FooterStep)
                        e.Action = DragDropActions.Copy;
                    else
                    {
                        e.Cursor = Cursors.Arrow;
                        e.Action = DragDropActions.Move;
                        e.Handled = true;
                    }

                    return;
                }

                // Only gridView1 and its command level accept a step-level drop; any other target
                // falls through to the rejection below.
                if (args.Target == this.gridView1 || args.Target.Equals(this.gridView2))
                {
                    switch (e.InsertType)
                    {
                        // After: the row under the mouse is looked up in the step view, and no row
                        // at all (negative handle) leaves the defaults. The footer rejects. A step
                        // without a visible detail view gets the line on its separator; otherwise
                        // the line goes to the screen Y of the bottom edge of that step's command
                        // list.
                        case InsertType.After:
                            hitPoint = detailView.GridControl.PointToClient(Control.MousePosition);
                            GridHitInfo hitInfoAfter = (detailView as GridView).CalcHitInfo(hitPoint);
                            if (hitInfoAfter.RowHandle < 0)
                            {
                                return;
                            }

                            if ((detailView as GridView).GetRow(hitInfoAfter.RowHandle) is FooterStep)
                            {
                                e.Action = DragDropActions.Copy;
                                return;
                            }

                            var detailViewAfter = (detailView as GridView).GetDetailView(hitInfoAfter.RowHandle, 0);
                            if (detailViewAfter == null)
                            {
                                var rowInfo = (detailView.GetViewInfo() as GridViewInfo).GetGridRowInfo(hitInfoAfter.RowHandle);
                                hitPoint = this.gridControl1.PointToScreen(new Point(rowInfo.RowSeparatorBounds.Left, rowInfo.RowSeparatorBounds.Top));
                                e.InsertIndicatorLocation = new Point(hitPoint.X, hitPoint.Y);
                                e.InsertIndicatorSize = new Size(rowInfo.RowSeparatorBounds.Width, e.InsertIndicatorSize.Height);
                            }
                            else
                            {
                                e.InsertIndicatorLocation = new Point(args.InsertIndicatorLocation.X, detailViewAfter.GridControl.PointToScreen(detailViewAfter.ViewRect.Location).Y + detailViewAfter.ViewRect.Height);
                            }

                            e.InsertIndicator = args.InsertIndicator;
                            e.Cursor = Cursors.Arrow;
                            e.Action = DragDropActions.Move;
                            e.Handled = true;
                            break;

                        case InsertType.AsChild:
                            hitPoint = detailView.GridControl.PointToClient(Control.MousePosition);
                            GridHitInfo hitInfoTop = (detailView as GridView).CalcHitInfo(hitPoint);
                            // This case shows the line under the row before the hovered one, so it
                            // reads as "insert before the hovered row". Hovering row 3 gives s =
                            // 2, and the line is drawn under row 2 and its commands; row 0 clamps
                            // to s = 0. Inserting before the header step is rejected.
                            int s = hitInfoTop.RowHandle > 0 ? hitInfoTop.RowHandle - 1 : 0;
                            if ((detailView as GridView).GetRow(hitInfoTop.RowHandle) is HeaderStep)
                            {
                                e.Cursor = Cursors.No;
                                e.Action = DragDropActions.Copy;
                                return;
                            }

                            var detailViewTop = (detailView as GridView).GetDetailView(s, 0);
                            if (detailViewTop == null)
                            {
                                var rowInfo = (detailView.GetViewInfo() as GridViewInfo).GetGridRowInfo(s);
                                hitPoint = this.gridControl1.PointToScreen(new Point(rowInfo.RowSeparatorBounds.Left, rowInfo.RowSeparatorBounds.Top));
                                e.InsertIndicatorLocation = new Point(hitPoint.X, hitPoint.Y);
                                e.InsertIndicatorSize = new Size(rowInfo.RowSeparatorBounds.Width, e.InsertIndicatorSize.Height);
                            }
                            else
                            {
                                e.InsertIndicatorLocation = new Point(args.InsertIndicatorLocation.X, detailViewTop.GridControl.PointToScreen(detailViewTop.ViewRect.Location).Y + detailViewTop.ViewRect.Height);
                            }

                            e.InsertIndicator = args.InsertIndicator;

                            args.Cursor = Cursors.Arrow;
                            args.Action = DragDropActions.Move;
                            break;
                    }
                }
                else
                {
                    // The target is not the step view or a command view, so the drop is rejected.
                    args.Cursor = Cursors.No;
                    args.Action = DragDropActions.Copy;
                }
            }
            catch (Exception exception)
            {
                // Any failure while working out the insert line is only traced. The event keeps
                // whatever action had been set up to that point.
                MLogger.WriteTrace(exception.Message);
            }
        }

        /// <summary>
        /// Accepts a flow command as Move with an arrow cursor. Over a command list it also keeps
        /// the grid's own insert line, so the line appears between commands.
        /// </summary>
        private void ShowIndicatorInDetailView(object data, BaseView view, DragOverEventArgs e, DragOverGridEventArgs args)
        {
            if (view.IsDetailView)
            {
                e.InsertIndicator = args.InsertIndicator;
                e.Cursor = Cursors.Arrow;
                e.Action = DragDropActions.Move;
                e.Handled = true;
                return;
            }

            e.Cursor = Cursors.Arrow;
            e.Action = DragDropActions.Move;
            e.Handled = true;
        }

        /// <summary>
        /// Runs when an accepted drop lands on the step grid and dispatches on the source grid. A
        /// definition goes to dropCommandDefintion. Measurements, inspections and custom
        /// inspections get an index from PasteFunction and then go through the same creation method
        /// that a double-click uses, with insertion turned on. Anything else is a step reorder
        /// inside one view.
        /// </summary>
        private void Behavior_DragDrop(object sender, DragDropEventArgs e)
        {
            if (e.Action == DragDropActions.Copy)
            {
                return;
            }

            GridView gridView = e.Target as GridView;
            GridView sourceGrid = e.Source as GridView;

            // Cursor.Position is in screen coordinates and is converted to the target grid's
            // client space before the hit test.
            Point p = gridView.GridControl.PointToClient(Cursor.Position);
            GridHitInfo hitInfo = gridView.CalcHitInfo(p);
            if (sourceGrid == this.gridCommandsDefinitions)
            {
                this.dropCommandDefintion(e, gridView, sourceGrid, hitInfo);
                e.Handled = true;
                return;
            }

            if (sourceGrid == this.measurementsGridView)
            {
                // The focused row of the palette is the row the drag started from, so its wrapped
                // measurement Id identifies what was dropped.
                var measurementId = (sourceGrid.GetFocusedRow() as AreaGroupItem<InterLayer.Measurements.DataSets.Measurement.Measurement>).Item.Id;
                var pasteFunction = new AutoSequenceEditor.AutotestEditors.PasteFunction(e, gridView, sourceGrid, hitInfo);
                pasteFunction.DropFunction();
                this.functionButtonItem_ItemClick(measurementId, pasteFunction.NewRowIndex, true);
                e.Handled = true;
                return;
            }

            // Same path as for measurements, but the id comes from the dragged inspection and goes
            // to inspectionButtonItem_ItemClick.
            if (sourceGrid == this.inspectionsGridView)
            {
                var InspectionId = (sourceGrid.GetFocusedRow() as AreaGroupItem<InterLayer.Measurements.DataSets.Inspections.Inspection>).Item.Id;
                var pasteFunction = new AutoSequenceEditor.AutotestEditors.PasteFunction(e, gridView, sourceGrid, hitInfo);
                pasteFunction.DropFunction();
                this.inspectionButtonItem_ItemClick(InspectionId, pasteFunction.NewRowIndex, true);
                e.Handled = true;
                return;
            }

            // The custom inspection definition object itself is passed on, because
            // CreateCustomInspection builds the step from its XML.
            if (sourceGrid == this.customInspectionGridView)
            {
                var customInspection = sourceGrid.GetFocusedRow() as CustomInspectionDefinition;
                var pasteFunction = new AutoSequenceEditor.AutotestEditors.PasteFunction(e, gridView, sourceGrid, hitInfo);
                pasteFunction.DropFunction();
                this.CreateCustomInspection(customInspection, pasteFunction.NewRowIndex, true);
                e.Handled = true;
                return;
            }

            // From here on, only reordering inside one view is allowed. Drags between the step
            // view and a command view end here.
            if ((e.Action == DragDropActions.Copy) || (gridView != sourceGrid))
            {
                e.Handled = true;
                return;
            }

            Steps steps = sourceGrid.GridControl.DataSource as Steps;
            int[] t = e.GetData<int[]>();

            int dragOverRow = hitInfo.RowHandle;

            // Dropping onto the detail area of a step counts as dropping after that step.
            switch (hitInfo.HitTest)
            {
                case GridHitTest.RowDetail:
                    e.InsertType = InsertType.After;
                    break;
            }

            // When the target is a command view, its row is replaced by the parent step's row
            // handle and the drop always counts as "after".
            if (gridView.IsDetailView)
            {
                p = gridView.GridControl.PointToClient(Cursor.Position);
                hitInfo = gridView.CalcHitInfo(p);
                dragOverRow = gridView.GetParentRowHandle(hitInfo.RowHandle);
                e.InsertType = InsertType.After; // row hit on Detail View is alwas considered as Bottom
            }

            // Row handles are turned into list indices before Steps.Move is called; the source
            // uses the first dragged handle.
            int targetRowIndex = sourceGrid.GetDataSourceRowIndex(dragOverRow);
            int sourceRowIndex = sourceGrid.GetDataSourceRowIndex(t[0]);

            int insertIndex;
            switch (e.InsertType)
            {
                case InsertType.After:
                    // If the target is above the dragged row, the new slot is one past the target;
                    // otherwise removing the source shifts the target down by one, so the target's
                    // own index is already the slot after it. Moving 5 after 2 gives Move(5, 3).
                    // Moving 2 after 5 gives Move(2, 5).
                    insertIndex = targetRowIndex < t[0] ? targetRowIndex + 1 : targetRowIndex;
                    steps.Move(sourceRowIndex, insertIndex);
                    break;

                case InsertType.AsChild:
                    // If the target lies below the last dragged handle, the index is reduced by
                    // one to make up for the removal. Moving 2 before 5 gives Move(2, 4), which
                    // lands just before the old row 5. Moving 5 before 2 gives Move(5, 2).
                    insertIndex = targetRowIndex > t[(t.Length - 1)] ? targetRowIndex - 1 : targetRowIndex; // -1 couse target row has been removed in datasource 
                    steps.Move(sourceRowIndex, insertIndex);
                    break;

                // Any other insert type moves nothing and leaves -1 as the index used for focusing
                // below.
                default:
                    insertIndex = -1;
                    break;
            }

            #region Fix On False Exception

            // Selection is cleared and focus moved to the row at the new index, so the moved step
            // ends up focused.
            sourceGrid.ClearSelection();
            gridView.Focus();
            gridView.FocusedRowHandle = gridView.GetRowHandle(insertIndex);
            e.Handled = true;

            #endregion Fix On False Exception
        }

        /// <summary>
        /// Drops a command definition into a step. The definition is deep-copied and filled with
        /// default parameter values, so each drop gets its own command. A drop on the step row puts
        /// it first in the step's commands; a drop inside the command list puts it where the detail
        /// hit points to.
        /// </summary>
        private void dropCommandDefintion(DragDropEventArgs e, GridView targetGrid, GridView sourceGrid, GridHitInfo hitInfo)
        {
            try
            {
                IEnumerable<IATCommand> source = sourceGrid.GridControl.DataSource as IEnumerable<IATCommand>;
                int t = (e.GetData<int[]>()).First();
                IATCommand commandToCopy = source.ElementAt(t).DeepCopy();
                commandToCopy.SetParameterValueWithDefaults();
                // A drop outside any step row does nothing.
                if (hitInfo.RowHandle < 0)
                {
                    e.Handled = true;
                    return;
                }

                // The row handle is used directly as the Steps index, which holds while gridView1
                // is neither sorted nor grouped.
                IATStep targetStep = (targetGrid.GridControl.DataSource as Steps)[hitInfo.RowHandle];

                int s = hitInfo.RowHandle;
                int i = 0;

                // Dropped on the step row itself: the command goes to index 0, the step's command
                // list is scrolled to the top and redrawn, and the step is expanded so the new
                // command can be seen.
                if (hitInfo.HitTest == GridHitTest.Row || hitInfo.HitTest == GridHitTest.RowCell)
                {
                    commandToCopy.Commands = targetStep.Commands;
                    targetStep.Commands.Insert(i, commandToCopy);

                    var view = targetGrid.GetDetailView(s, 0) as GridView;
                    if (view != null)
                    {
                        view.TopRowIndex = 0;
                        view.GridControl.Refresh();
                    }

                    targetGrid.SetMasterRowExpanded(s, true);
                    this.ExpandAllRows(gridView1);
                    this.ResetScrollableControl();
                }
                else if (hitInfo.HitTest == GridHitTest.RowDetail || hitInfo.HitTest == GridHitTest.RowDetailIndicator)
                {
                    // Dropped inside the command list: the hit in that detail view sets the index.
                    // After inserts below the hovered command (row 2 gives 3), and AsChild inserts
                    // at its place (row 2 gives 2).
                    var v1 = targetGrid.GetDetailView(s, 0);
                    GridHitInfo v2 = v1.CalcHitInfo(hitInfo.HitPoint) as GridHitInfo;
                    (v1 as GridView).TopRowIndex = 0;
                    switch (e.InsertType)
                    {
                        case InsertType.After:
                            i = v2.RowHandle + 1;
                            break;

                        case InsertType.AsChild:
                            i = v2.RowHandle;
                            break;
                    }

                    //Rebase lists data. After inserting we need to reset parent variable
                    commandToCopy.Commands = targetStep.Commands;
                    targetStep.Commands.Insert(i, commandToCopy);
                    this.ExpandAllRows(gridView1);
                    v1.GridControl.Refresh();
                    this.ResetScrollableControl();
                }

                e.Handled = true;
            }
            catch (Exception exception)
            {
                // The failure is written to the console and then rethrown to the drag-drop caller.
                Console.WriteLine(exception);
                throw;
            }
        }

        #endregion DragDrop

        #region Functions

        /// <summary>
        /// Fills the flow command palette with definitions that are visible in definitions and
        /// whose Regions hold the pair (region Id, ChildMaskValue) of the template header. The
        /// group box is hidden when no rows remain. Its height is then set to fit every row with no
        /// scroll bar.
        /// </summary>
        private void FillWithDataDisplay()
        {
            try
            {
                this.gridControl2.DataSource = AutotestDataDisplay.Commands.Where(x => x.VisibleInDefinitions && x.Regions.Exists(z => z.Item1 == this.AutotestTemplate.Header.DatabaseRegion.Id && z.Item2 == this.AutotestTemplate.Header.DatabaseRegion.ChildMaskValue));
                this.FlowCommandsGroupControl.Visible = this.gridCommandsDefinitions.RowCount > 0;
                GridViewInfo info = this.gridCommandsDefinitions.GetViewInfo() as GridViewInfo;
                if (info == null)
                {
                    return;
                }

                // The view height is measured against a 100000 px tall rectangle so that no row is
                // cut off and the result is the full content height.
                int realHeight = info.CalcRealViewHeight(new Rectangle(this.FlowCommandsGroupControl.Location.X, this.FlowCommandsGroupControl.Location.Y, this.FlowCommandsGroupControl.Width, 100000), true);

                // The caption height is read from PanelControl's non-public viewInfo field. If
                // that field is missing, the resulting exception lands in the catch below and the
                // height is left as it was.
                var vInfo = typeof(DevExpress.XtraEditors.PanelControl).GetField("viewInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this.FlowCommandsGroupControl)
                        as DevExpress.Utils.Drawing.GroupObjectInfoArgs;

                // Content plus caption plus 8 px of margin; for example, 120 px of rows and a 20
                // px caption give 148.
                this.FlowCommandsGroupControl.Height = realHeight + vInfo.CaptionBounds.Height + 8;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error in Fill Autotest definition", ex);
            }
        }

        /// <summary>
        /// Lists inspections of the template's region that are not obsolete and have no Parrent,
        /// sorted by name and grouped by the area groups valid in that region. The inspection tab
        /// is shown only when at least one item results.
        /// </summary>
        private void LoadInspections()
        {
            var Region = this.AutotestTemplate.Header.DatabaseRegion;
            var query = AreaGroupItem<InterLayer.Measurements.DataSets.Inspections.Inspection>.GenerateItems(
                InterLayer.InterLayer.IntLayer.Inspections.GetByRegion(Region, !AppUtility.Constants.Nadstandard)
                    .Where(inspection => !inspection.IsObsolete && inspection.Parrent == null)
                    .OrderBy(inspection => inspection.Name),
                inspection => inspection.AreaGroups.Where(group => group.InRegions.ContainsRegion(Region)));

            if (query.Any())
            {
                if (this.inspectionsGroupGridHandler == null)
                {
                    this.inspectionsGroupGridHandler = new AreaGroupGridHandler(this.inspectionsGridView, Region);
                }

                this.inspectionsGridControl.DataSource = query;
                this.tabInspection.PageVisible = true;
            }
            else
            {
                this.tabInspection.PageVisible = false;
            }
        }

        /// <summary>
        /// Same as LoadInspections, but for measurements: there is no Parrent filter, and the tab
        /// stays visible even when the list is empty.
        /// </summary>
        private void LoadMeasurements()
        {
            var Region = this.AutotestTemplate.Header.DatabaseRegion;
            if (this.measurementsAreaGroupGridHandler == null)
            {
                this.measurementsAreaGroupGridHandler = new AreaGroupGridHandler(this.measurementsGridView, Region);
            }

            this.measurementsGridControl.DataSource = AreaGroupItem<InterLayer.Measurements.DataSets.Measurement.Measurement>.GenerateItems(
                InterLayer.InterLayer.IntLayer.Measurements.GetByRegion(Region, !AppUtility.Constants.Nadstandard)
                    .Where(measurement => !measurement.IsObsolete)
                    .OrderBy(measurement => measurement.Name),
                measurement => measurement.AreaGroups.Where(group => group.InRegions.ContainsRegion(Region)));
        }

        /// <summary>
        /// Adds a new step holding a measurement command followed by ATCOperationAfterEndTest,
        /// named after the function's caption. index counts only when insertFunction is true;
        /// otherwise the step goes in before the last step. With [Header, A, Last], Count - 1 = 2,
        /// so it lands between A and Last.
        /// </summary>
        private void functionButtonItem_ItemClick(int measurementId, int index = 9999, bool insertFunction = false)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            IATStep generalStep = new GeneralStep(this.focusedAutotest, true);

            // The command is built on a thread-pool task, and the UI thread blocks on Wait until
            // it is done. A failure inside the task is only logged, and the method still goes on
            // to register the step.
            Task task = Task.Run(() =>
            {
                try
                {
                    ATCMeasurement measurement = new ATCMeasurement(AutotestDataDisplay.Commands.GetById(CommandId.Measurement), generalStep.Commands);
                    if (measurement == null)
                    {
                        throw new NotSupportedException(string.Format("Type {0} is not supported in this context!", measurement.GetType()));
                    }

                    measurement.Measurement = new ObjectFunctionViewData(measurementId, AppUtility.Constants.AutotestChildRegion, generalStep);
                    generalStep.Name = measurement.Measurement.FunctionDefinition.Caption;
                    generalStep.Commands.Add(measurement);
                    generalStep.Commands.Add(new ATCOperationAfterEndTest(generalStep.Commands));

                    measurement.Measurement.RefreshAllValues(true);
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("error adding function step", ex);
                }
            });

            task.Wait();

            // Both saved values are the same pair of step and autotest. The first delegate inserts
            // the step and marks the template modified; the second only asks the host to switch
            // autotest when needed.
            this.userActionManager.Do(new UserActionWithSavedValues<Tuple<IATStep, Autotest>, Tuple<IATStep, Autotest>>(
                new Tuple<IATStep, Autotest>(generalStep, this.focusedAutotest),
                new Tuple<IATStep, Autotest>(generalStep, this.focusedAutotest),
                value =>
                {
                    // The insert below always uses this.focusedAutotest. It reaches the saved
                    // autotest only if a handler refocuses this view synchronously while the event
                    // is raised.
                    if (value.Item2 != this.focusedAutotest)
                    {
                        this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                    }

                    if (insertFunction)
                    {
                        this.focusedAutotest.Steps.Insert(index, value.Item1);
                    }
                    else
                    {
                        this.focusedAutotest.Steps.Insert(this.focusedAutotest.Steps.Count - 1, value.Item1);
                    }

                    // The step reaches its template through IAutotestItem, which the GeneralStep
                    // constructor tied to focusedAutotest.
                    value.Item1.IAutotestItem.AutotestTemplate.Modified = true;

                    // The new step's commands are shown expanded, and the grid is stretched to the
                    // new content height.
                    this.ExpandAllRows(gridView1);
                    this.ResetScrollableControl();
                    return true;
                },
                value =>
                {
                    if (value.Item2 != this.focusedAutotest)
                    {
                        this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                    }

                    return true;
                }));
        }

        /// <summary>
        /// Same flow as for measurements, but built synchronously. If building the inspection
        /// command fails, the method logs it and returns without registering any action.
        /// </summary>
        private void inspectionButtonItem_ItemClick(int inspectionId, int index = 9999, bool insertFunction = false)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            IATStep generalStep = new GeneralStep(this.focusedAutotest, true);
            try
            {
                ATCInspection inspection = new ATCInspection(AutotestDataDisplay.Commands.GetById(CommandId.Measurement), generalStep.Commands);
                if (inspection == null)
                {
                    throw new NotSupportedException(string.Format("Type {0} is not supported in this context!", inspection.GetType()));
                }

                inspection.Inspection = new InspectionViewObject(InterLayer.InterLayer.IntLayer.Inspections.GetById(inspectionId));
                // A fresh unique key gives each inserted inspection its own identity, even when
                // the same inspection is added twice.
                inspection.Inspection.UniqueId = Util.DatabaseUtils.GetUniqueKey();
                generalStep.Name = inspection.Inspection.BaseInterlayerObjectDefinition.Caption;
                generalStep.Commands.Add(inspection);
                generalStep.Commands.Add(new ATCOperationAfterEndTest(generalStep.Commands));
            }
            catch (Exception ex)
            {
                MLogger.WriteError("error adding function step", ex);
                return;
            }

            this.userActionManager.Do(new UserActionWithSavedValues<Tuple<IATStep, Autotest>, Tuple<IATStep, Autotest>>(
                new Tuple<IATStep, Autotest>(generalStep, this.focusedAutotest),
                new Tuple<IATStep, Autotest>(generalStep, this.focusedAutotest),
                value =>
                {
                    if (value.Item2 != this.focusedAutotest)
                    {
                        this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                    }

                    if (insertFunction)
                    {
                        this.focusedAutotest.Steps.Insert(index, value.Item1);
                    }
                    else
                    {
                        this.focusedAutotest.Steps.Insert(this.focusedAutotest.Steps.Count - 1, value.Item1);
                    }

                    value.Item1.IAutotestItem.AutotestTemplate.Modified = true;
                    this.ExpandAllRows(gridView1);
                    this.ResetScrollableControl();

                    return true;
                },
                value =>
                {
                    if (value.Item2 != this.focusedAutotest)
                    {
                        this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                    }

                    return true;
                }));
        }

        /// <summary>
        /// Wired to the custom inspection palette's DoubleClick in the designer. It appends the
        /// focused definition as a new step before the last step.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                CustomInspectionDefinition customInspectionDefinition = (sender as GridView).GetFocusedRow() as CustomInspectionDefinition;

                if (customInspectionDefinition != null)
                {
                    this.CreateCustomInspection(customInspectionDefinition);
                }
            }
            catch (Exception exception)
            {
                MLogger.WriteError(exception.Message, exception);
            }
        }

        /// <summary>
        /// Builds a step from the definition's XML with its values emptied, so the step starts with
        /// blank results. As with the other creators, index counts only when insert is true.
        /// </summary>
        private void CreateCustomInspection(CustomInspectionDefinition selectedCustomInspection, int index = 999, bool insert = false)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            IATStep step = new GeneralStep(this.focusedAutotest, true);
            try
            {
                ATCCustomInspection customInspection = new ATCCustomInspection(AutotestDataDisplay.Commands.GetById(CommandId.Measurement), step.Commands);
                customInspection.CustomInspection = new CustomInspectionBaseObject(selectedCustomInspection.GetXmlWithEmptyValues());
                customInspection.CustomInspection.UniqueId = Util.DatabaseUtils.GetUniqueKey();
                step.Name = customInspection.CustomInspection.Name;
                step.Commands.Add(customInspection);
                step.Commands.Add(new ATCOperationAfterEndTest(step.Commands));
            }
            catch (Exception ex)
            {
                MLogger.WriteError("error adding function step", ex);
                return;
            }

            this.userActionManager.Do(new UserActionWithSavedValues<Tuple<IATStep, Autotest>, Tuple<IATStep, Autotest>>(
                new Tuple<IATStep, Autotest>(step, this.focusedAutotest),
                new Tuple<IATStep, Autotest>(step, this.focusedAutotest),
                value =>
                {
                    if (value.Item2 != this.focusedAutotest)
                    {
                        this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                    }

                    if (insert)
                    {
                        this.focusedAutotest.Steps.Insert(index, value.Item1);
                    }
                    else
                    {
                        this.focusedAutotest.Steps.Insert(this.focusedAutotest.Steps.Count - 1, value.Item1);
                    }

                    value.Item1.IAutotestItem.AutotestTemplate.Modified = true;
                    this.ExpandAllRows(gridView1);
                    this.ResetScrollableControl();

                    return true;
                },
                value =>
                {
                    if (value.Item2 != this.focusedAutotest)
                    {
                        this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                    }

                    return true;
                }));
        }

        /// <summary>
        /// Binds an autotest to the step grid, or hides the editing panels when given null. The
        /// lock panel mirrors Readonly.
        /// </summary>
        internal void FillStepControls(Database.Autotests.Autotest focusedAutotest)
        {
            try
            {
                if (focusedAutotest != null)
                {
                    this.ShowControls(true);
                    this.pnlLock.Visible = focusedAutotest.Readonly;
                    this.focusedAutotest = focusedAutotest;
                    // Unsubscribing first keeps the handler from being attached twice when the
                    // same autotest is focused again.
                    this.focusedAutotest.PropertyChanged -= this.focusedAutotest_PropertyChanged;
                    this.focusedAutotest.PropertyChanged += this.focusedAutotest_PropertyChanged;

                    // Clearing DataSource first forces the grid to rebind, even when the same
                    // Steps instance is passed in again.
                    this.gridControl1.DataSource = null;
                    this.gridControl1.DataSource = this.focusedAutotest.Steps;
                    this.ExpandAllRows(gridView1);
                    this.ResetScrollableControl();
                }
                else
                {
                    this.ShowControls(false);
                }
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error on fill stepControls", e);
            }
        }

        /// <summary>
        /// The step view hides its detail buttons, so the user cannot expand steps; this method
        /// expands every step so all command lists are visible. The loop treats data row indices 0
        /// to DataRowCount - 1 as row handles.
        /// </summary>
        public void ExpandAllRows(GridView view)
        {
            int rowCount = view.DataRowCount;
            for (int i = 0; i < rowCount; i++)
            {
                view.SetMasterRowExpanded(i, true);
            }
        }

        #endregion Functions

        #region Function Events

        private void focusedAutotest_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Can be called from a worker thread; each visibility change is marshalled to the
        /// control's UI thread when needed.
        /// </summary>
        private void ShowControls(bool enable)
        {
            if (this.mainPanel.InvokeRequired)
            {
                this.mainPanel.Invoke(new EventHandler((object a, EventArgs e) =>
                {
                    this.mainPanel.Visible = enable;
                }));
            }
            else
            {
                this.mainPanel.Visible = enable;
            }

            if (this.gridControl1.InvokeRequired)
            {
                this.gridControl1.Invoke(new EventHandler((object a, EventArgs e) =>
                {
                    this.gridControl1.Visible = enable;
                }));
            }
            else
            {
                this.gridControl1.Visible = enable;
            }
        }

        public void ShowFlowLayoutControls(bool show)
        {
        }

        /// <summary>
        /// A modified autotest gets a new UniqueShortcutCode built from the current time in hex,
        /// and Modified is then cleared. A second call without further edits therefore leaves the
        /// code unchanged.
        /// </summary>
        internal void UpdateAutotest()
        {
            if (this.focusedAutotest != null)
            {
                try
                {
                    if (this.focusedAutotest.Modified)
                    {
                        this.focusedAutotest.UniqueShortcutCode = Util.MDateTime.GetHexFromTotalMiliseconds(DateTime.Now);
                    }

                    this.focusedAutotest.Modified = false;
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error on Update Autotest", ex);
                }
            }
        }

        /// <summary>
        /// Removes the focused step through an action that saves the step, the autotest and its old
        /// index. Layout is suspended during the change, and the refresh in finally runs even if
        /// the action throws.
        /// </summary>
        private void bbiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            try
            {
                this.gridControl1.SuspendLayout();

                IATStep generalStep = this.gridView1.GetFocusedRow() as IATStep;
                int index = this.focusedAutotest.Steps.IndexOf(generalStep);
                this.userActionManager.Do(new UserActionWithSavedValues<Tuple<IATStep, Autotest>, Tuple<IATStep, Autotest, int>>(
                   new Tuple<IATStep, Autotest>(generalStep, this.focusedAutotest),
                   new Tuple<IATStep, Autotest, int>(generalStep, this.focusedAutotest, index),
                   value =>
                   {
                       if (value.Item2 != this.focusedAutotest)
                       {
                           this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                       }

                       // The step captured from the focused row is removed, not the step stored in
                       // value.
                       this.focusedAutotest.Steps.Remove(generalStep);

                       return true;
                   },
                   value =>
                   {
                       if (value.Item2 != this.focusedAutotest)
                       {
                           this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                       }

                       return true;
                   }));

                this.ResetScrollableControl();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                // The exception is written to the console and rethrown after the finally block has
                // redrawn the grid.
                throw;
            }
            finally
            {
                this.gridControl1.Refresh();
                this.gridControl1.ResumeLayout();
            }
        }

        /// <summary>
        /// Deep-copies the focused step, so later edits to that step do not change what a paste
        /// will insert.
        /// </summary>
        private void bbiCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            IATStep step = this.gridView1.GetFocusedRow() as IATStep;
            if (step != null)
            {
                this.copiedStep = step.DeepCopy();
            }
        }

        /// <summary>
        /// Every paste inserts a fresh deep copy of the stored step, so pasting twice gives two
        /// independent steps.
        /// </summary>
        private void Paste(IATStep step, int index)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            IATStep replica = step.DeepCopy();
            this.focusedAutotest.Steps.Insert(index, replica);
            this.AutotestTemplate.Modified = true;
        }

        /// <summary>
        /// offset is 0 for "before" and 1 for "after" the focused step; with the step at index 3,
        /// before inserts at 3 and after at 4. The index is fixed when the action is created.
        /// Nothing happens without a focused step or a copied step.
        /// </summary>
        private void PasteToPosition(int offset)
        {
            IATStep generalStep = this.gridView1.GetFocusedRow() as IATStep;

            if (generalStep == null)
            {
                return;
            }

            if (this.copiedStep == null)
            {
                return;
            }

            int index = this.focusedAutotest.Steps.IndexOf(generalStep);
            this.userActionManager.Do(new UserActionWithSavedValues<Tuple<int, Autotest, IATStep>, Tuple<int, Autotest>>(
                new Tuple<int, Autotest, IATStep>(index, this.focusedAutotest, this.copiedStep),
                new Tuple<int, Autotest>(index, this.focusedAutotest),
                value =>
                {
                    if (value.Item2 != this.focusedAutotest)
                    {
                        this.OnAutotestChangeRequested(new AutotestChangeRequestedEventArgs(value.Item2));
                    }

                    this.Paste(value.Item3, value.Item1 + offset);
                    return true;
                },
                value =>
                {
                    return true;
                }));
        }

        private void bbiPasteBefore_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            this.PasteToPosition(0);
            this.ExpandAllRows(gridView1);
            this.ResetScrollableControl();
        }

        private void bbiPasteAfter_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            this.PasteToPosition(1);
            this.ExpandAllRows(gridView1);
            this.ResetScrollableControl();
        }

        #endregion Function Events

        #region Header / Footer

        /// <summary>
        /// Fills the header area (image, name, description, check boxes, shortcut code) from the
        /// autotest's HeaderStep. IsLoading stays true while the controls are set, so change
        /// handlers that check it do not mark the autotest modified. Without a header step, a
        /// warning is shown and nothing is filled.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            if (this.focusedAutotest == null)
            {
                return;
            }

            this.focusedAutotest.IsLoading = true;

            try
            {
                if (!this.focusedAutotest.Steps.Any(x => x is HeaderStep))
                {
                    Prompt.ShowMessageBoxWarning("trenutno je prazen");
                    this.focusedAutotest.IsLoading = false;
                    return;
                }

                var headerItem = (this.focusedAutotest.Steps.First(x => x is HeaderStep) as HeaderStep);
                if (headerItem.Image != null)
                {
                    this.pictureEdit1.Image = headerItem.Image.Image;
                }
                else
                {
                    this.pictureEdit1.Image = null;
                }

                this.checkInstructedPerson.Visible = this.DealerSpecificProperties.AllowAutotestInstructedPersonCheckBox(AppUtility.Constants.AutotestChildRegion);
                this.checkSwitchAdapter.Visible = this.DealerSpecificProperties.AllowSwitchAdapterCheckBox(AppUtility.Constants.AutotestChildRegion);

                // When the instructed-person box is hidden, the switch-adapter box moves up into
                // its place so no gap is left.
                if (!this.checkInstructedPerson.Visible)
                {
                    this.checkSwitchAdapter.Top = this.checkInstructedPerson.Top;
                }

                this.lblDescription.Text = headerItem.Description;
                this.lblAutotestName.Text = headerItem.Name;
                this.chkReadonly.Checked = this.focusedAutotest.Readonly;
                this.checkInstructedPerson.Checked = this.focusedAutotest.InstructedPerson;
                this.checkSwitchAdapter.Checked = this.focusedAutotest.UseSwitchAdapter;
                this.txtAT_Code.Text = this.focusedAutotest.ShortcutCode;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on Refesh autotest View", ex);
            }

            // This runs after the try block, so IsLoading is cleared even when filling the
            // controls threw an exception.
            this.focusedAutotest.IsLoading = false;
        }

        #endregion Header / Footer

        /// <summary>
        /// Appends a fixed text to the switch-adapter caption, then loads the palettes, but not in
        /// the designer, where there is no template.
        /// </summary>
        private void ATView_Load(object sender, EventArgs e)
        {
            this.checkSwitchAdapter.Text = this.checkSwitchAdapter.Text + " A 1600 CE Switch 5kV";
            if (!this.DesignMode)
            {
                this.Reload();
            }
        }

        /// <summary>
        /// Sets what is visible depending on Nadstandard and the dealer settings, then reloads
        /// every palette. AutotestTemplate must already be set, because the palette loaders read
        /// its region.
        /// </summary>
        public void Reload()
        {
            if (!AppUtility.Constants.Nadstandard)
            {
                this.chkReadonly.Visible = false;
            }

            this.tabCustomInspection.PageVisible = this.DealerSpecificProperties.AllowCustomInspectionEditor(AppUtility.Constants.AutotestChildRegion);

            if (AppUtility.Constants.Nadstandard)
            {
                this.chkReadonly.Visible = true;
            }

            // The shortcut code mask is turned on only when Nadstandard is false.
            this.SetMaskForShortcutCodeTextEdit(!AppUtility.Constants.Nadstandard);
            this.FillWithDataDisplay();
            this.LoadMeasurements();
            this.LoadInspections();
            // Loads the custom inspection file last used, without opening a dialog.
            this._CustomInspections = this.PickCustomInspection(false);
            // Without a file, the browse link stands in for the custom inspection grid.
            if (this._CustomInspections == null)
            {
                this.lblBrowse.Visible = true;
                this.customInsepctionGridControl.Visible = false;
            }
            else
            {
                this.customInsepctionGridControl.DataSource = this._CustomInspections;
            }
        }

        /// <summary>
        /// When isSet is true, a regex mask allows one capital letter and three digits, such as
        /// "B123", with optimistic auto-complete. When false, the mask is removed so any text is
        /// accepted; the designer's MaxLength of 5 applies in both cases.
        /// </summary>
        private void SetMaskForShortcutCodeTextEdit(bool isSet)
        {
            if (isSet)
            {
                this.txtAT_Code.Properties.Mask.UseMaskAsDisplayFormat = false;
                this.txtAT_Code.Properties.Mask.AutoComplete = DevExpress.XtraEditors.Mask.AutoCompleteType.Optimistic;
                this.txtAT_Code.Properties.Mask.EditMask = @"[A-Z]\d{3}";
                this.txtAT_Code.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                this.txtAT_Code.Properties.Mask.ShowPlaceHolders = false;
            }
            else
            {
                this.txtAT_Code.Properties.Mask.UseMaskAsDisplayFormat = false;
                this.txtAT_Code.Properties.Mask.AutoComplete = DevExpress.XtraEditors.Mask.AutoCompleteType.None;
                this.txtAT_Code.Properties.Mask.EditMask = "";
                this.txtAT_Code.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                this.txtAT_Code.Properties.Mask.ShowPlaceHolders = false;
            }
        }

        #region Move Form

        private int _mX, _mY;

        private void List_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
            base.OnMouseDown(e);
            this._mX = e.X;
            this._mY = e.Y;
        }

        #endregion Move Form

        /// <summary>
        /// Must be called before Load, because Reload reads the template's header region.
        /// </summary>
        internal void SetAutotestTemplate(AutotestTemplate autotestTemplate)
        {
            this.AutotestTemplate = autotestTemplate;
        }

        /// <summary>
        /// The handler is copied to a local first, so a handler removed between the null check and
        /// the call cannot cause a null call.
        /// </summary>
        protected virtual void OnAutotestChangeRequested(AutotestChangeRequestedEventArgs args)
        {
            EventHandler<AutotestChangeRequestedEventArgs> handler = this.AutotestChangeRequested;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #region Mask Shortcut Code

        /// <summary>
        /// Applies the read-only box to the autotest. The code box is locked, the palette panel is
        /// hidden so nothing can be dropped, and the lock panel is shown.
        /// </summary>
        private void chkReadonly_CheckedChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.CheckEdit checkEdit = sender as DevExpress.XtraEditors.CheckEdit;
            this.focusedAutotest.Readonly = checkEdit.Checked;
            this.txtAT_Code.Properties.ReadOnly = this.focusedAutotest.Readonly;

            this.panelControl2.Visible = !this.focusedAutotest.Readonly;
            this.pnlLock.Visible = this.focusedAutotest.Readonly;

            // A read-only autotest drops the mask so any stored code can be shown as it is.
            // Unlocking puts the mask back only when Nadstandard is false.
            if (this.focusedAutotest.Readonly)
            {
                this.SetMaskForShortcutCodeTextEdit(false);
            }
            else
            {
                if (!AppUtility.Constants.Nadstandard)
                {
                    this.SetMaskForShortcutCodeTextEdit(true);
                }
            }

            // The template is marked modified only for a user's change, not while the template is
            // loading.
            if (this.focusedAutotest?.AutotestTemplate.IsLoading == false)
            {
                focusedAutotest.AutotestTemplate.SetModified();
            }
        }

        /// <summary>
        /// While loading, every change is let through so Refresh can set the code. Outside loading,
        /// a read-only autotest cancels the edit, and an accepted edit marks the autotest modified.
        /// </summary>
        private void txtAT_Code_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (this.focusedAutotest.Readonly && !this.focusedAutotest.IsLoading)
            {
                e.Cancel = true;
                return;
            }

            if (!this.focusedAutotest.IsLoading)
            {
                this.focusedAutotest.Modified = true;
            }
        }

        /// <summary>
        /// Checks the code only outside loading. Result 1 (the code is already used) cancels
        /// leaving the box and shows a message for 3 s; result 2 cancels without a message. Only an
        /// accepted code is written to ShortcutCode.
        /// </summary>
        private void txtAT_Code_Validating(object sender, CancelEventArgs e)
        {
            DevExpress.XtraEditors.TextEdit textEdit = sender as DevExpress.XtraEditors.TextEdit;
            textEdit.SuspendLayout();
            if (this.focusedAutotest?.IsLoading == false)
            {
                int result = this.IsShortcutCodeCorrect();
                if (result == 1)
                {
                    e.Cancel = true;
                    WindowsComponents.AutoCloseMessageBox.ShowInfo(ResourceDealer.Properties.Messages.ShortcutCodeExists, 3000);
                }
                else if (result == 2)
                {
                    e.Cancel = true;
                }

                this.Cancel = e.Cancel;

                if (!e.Cancel)
                {
                    this.focusedAutotest.ShortcutCode = textEdit.Text;
                }
            }

            textEdit.ResumeLayout();
        }

        /// <summary>
        /// Returns 1 when another item of the same template, with a different Id, already has
        /// exactly this code (case-sensitive), and 0 otherwise. An empty box always gives 0. For
        /// example, "A123" held by another autotest gives 1.
        /// </summary>
        internal int IsShortcutCodeCorrect()
        {
            int result = 0;

            if (this.txtAT_Code.Text.Length > 0)
            {
                string code = this.txtAT_Code.Text;
                if (this.focusedAutotest.AutotestTemplate.AutotestItems.Where(x => x.Id != this.focusedAutotest.Id).Any(x => x.ShortcutCode.Equals(code)))
                {
                    result = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// The error text combines the "code exists" message, the "or" word and the "text too
        /// short" message on a new line.
        /// </summary>
        private void txtAT_Code_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            e.ErrorText = ResourceDealer.Properties.Messages.ShortcutCodeExists + ResourceDealer.Properties.Resources.Or + Environment.NewLine + ResourceDealer.Properties.Messages.TextTooShort;
        }

        /// <summary>
        /// Double-clicking a measurement adds it before the last step; double-clicking a group row
        /// does nothing.
        /// </summary>
        private void MeasurementsGridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                var id = GetItemFromView(sender as GridView);
                if (id != null)
                {
                    this.functionButtonItem_ItemClick(id.Value);
                }
            }
            catch (Exception exception)
            {
                MLogger.WriteError(exception.Message, exception);
            }
        }

        private void InspectionsGridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                var id = GetItemFromView(sender as GridView);
                if (id != null)
                {
                    this.inspectionButtonItem_ItemClick(id.Value);
                }
            }
            catch (Exception exception)
            {
                MLogger.WriteError(exception.Message, exception);
            }
        }

        /// <summary>
        /// Returns null for no view or a group row, which has no item. Otherwise it returns the
        /// item id of the focused row, or null if the row is not an area-group item.
        /// </summary>
        private int? GetItemFromView(GridView view)
        {
            if (view == null) return null;
            if (view.IsGroupRow(view.FocusedRowHandle)) return null;

            return (view.GetFocusedRow() as IAreaGroupItem)?.ItemId;
        }
        #endregion Mask Shortcut Code

        #region custom inspection

        /// <summary>
        /// Opens the file dialog. The grid is rebound only when a file was actually loaded, so
        /// cancelling keeps the current list.
        /// </summary>
        private void btnBrowseCustomInspectionFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this._CustomInspections = this.PickCustomInspection(true);
                if (this._CustomInspections != null)
                {
                    this.customInsepctionGridControl.DataSource = this._CustomInspections;
                }
            }
            catch (Exception ex)
            {
                MLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Finds the custom inspection file. With openFileDialog the user picks a .indf file, and
        /// its path is saved in the application settings and written out so that the next Reload
        /// opens it. Otherwise the saved path is used. An empty or missing path, a cancelled dialog
        /// or any error returns null.
        /// </summary>
        private Database.DataSets.CustomInspections PickCustomInspection(bool openFileDialog)
        {
            string filename = null;

            try
            {
                if (openFileDialog)// open file dialog
                {
                    DevExpress.XtraEditors.XtraOpenFileDialog searchFileDiealog = new DevExpress.XtraEditors.XtraOpenFileDialog { DefaultExt = ".indf", AddExtension = true };
                    using (searchFileDiealog)
                    {
                        searchFileDiealog.Filter = String.Format(ResourceDealer.Properties.Resources.InspectionDataFile + " ({0})|*.{0}", "indf");
                        searchFileDiealog.InitialDirectory = AppUtility.CommonData.GetDefaultFolder();
                        if (searchFileDiealog.ShowDialog() == DialogResult.Cancel) return null;
                    }
                    filename = searchFileDiealog.FileName;
                    AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedCustomInspectionFile = filename;
                    AppUtility.ApplicationSettings.Serialize();
                }
                else
                {
                    filename = AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedCustomInspectionFile;
                }

                if (string.IsNullOrEmpty(filename) || !new FileInfo(filename).Exists)
                {
                    return null;
                }

                // A usable file was found, so the browse link gives way to the grid filling the
                // tab.
                this.lblBrowse.Visible = false;
                this.customInsepctionGridControl.Visible = true;
                this.customInsepctionGridControl.Dock = DockStyle.Fill;
                return new Database.DataSets.CustomInspections(filename);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("ATView.PickCustomInspection", ex);
                return null;
            }
        }

        #endregion custom inspection

        /// <summary>
        /// A right-click on the custom inspection grid opens the browse and refresh menu at the
        /// mouse.
        /// </summary>
        private void customInsepctionGridControl_MouseClick(object sender, MouseEventArgs e)
        {
            GridControl view = sender as GridControl;
            if (e.Button == MouseButtons.Right)
            {
                this.popupMenu1.ShowPopup(view.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Reloads the last used file. If it has gone, the grid is bound to null and shows an empty
        /// list.
        /// </summary>
        private void btnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._CustomInspections = this.PickCustomInspection(false);
            this.customInsepctionGridControl.DataSource = this._CustomInspections;
        }

        /// <summary>
        /// Passes null event args; the browse handler does not read them.
        /// </summary>
        private void lblBrowse_Click(object sender, EventArgs e)
        {
            this.btnBrowseCustomInspectionFile_ItemClick(sender, null);
        }

        /// <summary>
        /// Runs on a double-click of the header label, picture or description. It opens the header
        /// editor for the autotest's HeaderStep and marks the template modified unless the dialog
        /// was cancelled. Without a header step, nothing happens.
        /// </summary>
        private void showAutotestHeaderForm(object sender, EventArgs e)
        {
            Control control = sender as Control;
            var stepHeader = focusedAutotest?.Steps.FirstOrDefault(x => x is HeaderStep) as HeaderStep;
            if (stepHeader != null)
            {
                using (var autotestHeaderForm = new AutotestHeaderForm(AutotestTemplate, focusedAutotest, stepHeader))
                {
                    autotestHeaderForm.Location = this.PointToScreen(control.Location);
                    HeaderFormHelper editHeaderFormHelper = new HeaderFormHelper(this, AutotestTemplate, autotestHeaderForm);
                    if (autotestHeaderForm.ShowDialog() != DialogResult.Cancel)
                    {
                        this.AutotestTemplate.Modified = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the loaded file path as a hint when the mouse rests on the custom inspection tab's
        /// caption text. It does nothing when no file is loaded.
        /// </summary>
        private void xtraTabControl2_MouseHover(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this._CustomInspections?.FileName))
            {
                return;
            }
            try
            {
                var xtraTabControl = sender as DevExpress.XtraTab.IXtraTab;
                BaseTabControlViewInfo viewInfo = xtraTabControl.ViewInfo;
                Point mousePos = xtraTabControl.ScreenPointToControl(Control.MousePosition);

                BaseTabPageViewInfo pageForMousePos = viewInfo?.HeaderInfo?.FindPage(mousePos);

                if (pageForMousePos != null)
                {
                    if (pageForMousePos.Page == this.tabCustomInspection)
                    {
                        if (pageForMousePos.Text.Contains(mousePos))
                        {
                            this.toolTipController1.ShowHint(this._CustomInspections.FileName, DevExpress.Utils.ToolTipLocation.TopLeft);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MLogger.WriteError(" xtraTabControl2_MouseHover", exception);
            }
        }

        /// <summary>
        /// Stores the box state in the autotest and marks the template modified only when the
        /// template is not loading.
        /// </summary>
        private void SwitchAdapter_CheckedChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.CheckEdit checkEdit = sender as DevExpress.XtraEditors.CheckEdit;
            this.focusedAutotest.UseSwitchAdapter = checkEdit.Checked;

            if (this.focusedAutotest?.AutotestTemplate.IsLoading == false)
            {
                focusedAutotest.AutotestTemplate.SetModified();
            }
        }

        /// <summary>
        /// Unlike the read-only and switch-adapter boxes, this one checks the autotest's own
        /// IsLoading, which Refresh sets while filling the box.
        /// </summary>
        private void CheckInstructedPerson_CheckedChanged(object sender, EventArgs e)
        {
            this.focusedAutotest.InstructedPerson = this.checkInstructedPerson.Checked;
            if (!this.focusedAutotest.IsLoading)
            {
                this.focusedAutotest.AutotestTemplate.SetModified();
            }
        }

        /// <summary>
        /// Keeps the lock panel as tall as the code panel beside it.
        /// </summary>
        private void panelControl4_SizeChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.PanelControl panelControl = sender as DevExpress.XtraEditors.PanelControl;
            this.pnlLock.Height = panelControl.Height;
        }

        /// <summary>
        /// Draws the settings icon only for GeneralStep rows, and shows the localized header
        /// caption in place of the header step's name.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            var view = sender as GridView;
            var step = view.GetRow(e.RowHandle) as IATStep;
            if (e.Column == this.colSettings)
            {
                if (step is GeneralStep)
                {
                    var image = AutoSequenceEditor.Properties.Resources.Settings_black_16;
                    e.Cache.DrawImage(image, e.Bounds.Location);
                }
            }
            else if (e.Column == this.colStepName)
            {
                if (step is HeaderStep)
                {
                    e.DisplayText = ResourceDealer.Properties.Resources.Header;
                }
            }
        }

        /// <summary>
        /// Up and down arrows are drawn only in the focused command list of an editable autotest. A
        /// result screen command never moves, and a single test just before a result screen stays
        /// there. For [SingleTest, ResultScreen], no arrow is drawn on either row.
        /// </summary>
        private void gridView2_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            /* Only draw arrow if is foccused */
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            var view = sender as GridView;
            bool focused = view.IsFocusedView;
            if (!focused)
            {
                return;
            }

            // The command's position is taken from its own owning list, which is also the list the
            // click handler reorders.
            var command = view.GetRow(e.RowHandle) as IATCommand;
            int index = command.Commands.IndexOf(command);
            if (e.Column.Name == "colDown")
            {
                if (index >= (command.Commands.Count - 1))//cant move down
                {
                    return;
                }
                else
                {
                    if (command is ATCSingleTest && command.Commands.ElementAt(index + 1).Id == CommandId.ResultScreen)// command is hovering above Single test command and there are no other one behind
                    {
                        return;
                    }
                    if (command.Commands.ElementAt(index + 1) is ATCResultScreenCommand)
                    {
                        return;
                    }
                }
                e.Cache.DrawImage(AutoSequenceEditor.Properties.Resources.arrowhead_down_16, e.Bounds.Location);
            }
            else if (e.Column.Name == "colUp")
            {
                if (index <= 0)
                {
                    return;
                }
                else
                {
                    if (command.Id == CommandId.ResultScreen && command.Commands.ElementAt(index - 1) is ATCSingleTest)
                    {
                        return;
                    }
                    if (command is ATCResultScreenCommand)
                    {
                        return;
                    }
                }
                e.Cache.DrawImage(AutoSequenceEditor.Properties.Resources.arrowhead_up_16, e.Bounds.Location);
            }
        }

        /// <summary>
        /// A right-click on a step cell of an editable autotest enables the menu items that suit
        /// that step and opens the menu at the row's top-right corner. A left-click on the name
        /// opens the step summary, and a left-click on the settings cell of a GeneralStep opens its
        /// settings popup.
        /// </summary>
        private void gridView1_MouseUp(object sender, MouseEventArgs e)
        {
            var gridView = sender as GridView;
            var hi = gridView.CalcHitInfo(e.Location);
            var step = gridView.GetRow(hi.RowHandle) as IATStep;
            if (!hi.InRowCell)
            {
                return;
            }

            var gridControl = gridView.GridControl;
            Point location = gridControl.PointToScreen(new Point(hi.RowInfo.Bounds.Right, hi.RowInfo.Bounds.Top));
            /* POP UP MENU */
            if ((step?.IAutotestItem as Autotest)?.Readonly == false)
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Header and footer cannot be deleted and only GeneralStep can be copied.
                    // Nothing can be pasted before the header or after the footer, and pasting
                    // needs a copied step.
                    bool flag = !(step is HeaderStep || step is FooterStep);
                    this.bbiDelete.Enabled = flag && !this.focusedAutotest.Readonly;
                    this.bbiCopy.Enabled = (step is GeneralStep) && !this.focusedAutotest.Readonly;
                    this.bbiPastebefore.Enabled = copiedStep != null && !(step is HeaderStep) && !this.focusedAutotest.Readonly;
                    this.bbiPasteAfter.Enabled = copiedStep != null && !(step is FooterStep) && !this.focusedAutotest.Readonly;

                    this.pmRightClick.ShowPopup(location);
                }
            }

            using (new WindowsComponents.WaitCursor())
            {
                /* SUMMARY */
                if (e.Button == MouseButtons.Left && hi.Column == this.colStepName)
                {
                    this.SummaryPopupContainer.SuspendLayout();
                    try
                    {
                        // The previous summary is disposed first, so the popup only ever holds one
                        // summary.
                        this.SummaryPopupContainer.Controls.ClearAndDispose();
                        // The container is shown once to create its handle before it is filled and
                        // popped up.
                        if (!this.SummaryPopupContainer.IsHandleCreated)
                            this.SummaryPopupContainer.Show();
                        var summary = new StepSummary(step);
                        if (summary.HasData)
                        {
                            this.SummaryPopupContainer.Controls.Add(summary);

                            Screen screen = Screen.FromHandle(this.Handle);

                            // A summary taller than the screen's working area is clipped to it.
                            // With a 1040 px working area, a 1200 px summary and the popup become
                            // 1040 px, while a 600 px summary keeps its own size.
                            if (screen.WorkingArea.Size.Height <= summary.Size.Height)
                            {
                                this.SummaryPopupContainer.ClientSize = new Size(summary.Width, screen.WorkingArea.Height);
                                summary.Size = new Size(summary.Size.Width, screen.WorkingArea.Height);
                            }
                            else
                            {
                                this.SummaryPopupContainer.ClientSize = summary.Size;
                            }

                            this.SummaryPopupContainer.MaximumSize = Screen.FromHandle(this.Handle).WorkingArea.Size;
                            this.SummaryPopupContainer.ShowPopup(location);
                            // The anchors are set after showing, so resizing with the size grip
                            // stretches the summary along with the popup.
                            summary.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        }
                    }
                    finally
                    {
                        this.SummaryPopupContainer.ResumeLayout();
                    }
                }
                /* STEP SETTINGS */
                else if (e.Button == MouseButtons.Left && hi.Column == this.colSettings && (step is GeneralStep))
                {
                    this._stepSettingsPopup.SuspendLayout();
                    try
                    {
                        this._stepSettingsPopup.SetData(step);
                        this._stepSettingsPopup.ShowPopup(location);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        this._stepSettingsPopup.ResumeLayout();
                    }
                }
            }
        }

        /// <summary>
        /// Sets gridControl1's height to the full height of its rows and expanded command lists.
        /// The step view never shows its own vertical scroll bar, so xtraScrollableControl2 scrolls
        /// instead. It must run after every change that alters the rows or the expansion.
        /// </summary>
        private void ResetScrollableControl()
        {
            try
            {
                this.gridControl1.Update();
                this.gridControl1.BeginUpdate();
                this.gridControl1.Update();

                GridViewInfo info = this.gridView1.GetViewInfo() as GridViewInfo;
                if (info == null)
                {
                    return;
                }

                // The height is measured against a 100000 px tall rectangle, so the result is the
                // whole content height rather than the visible part.
                int realHeight = info.CalcRealViewHeight(new Rectangle(this.gridControl1.Location.X, this.gridControl1.Location.Y, this.gridControl1.Width, 100000), true);
                this.gridControl1.Height = realHeight;
                this.gridControl1.EndUpdate();
            }
            catch (Exception exception)
            {
                Console.Write("Reset scrollable control" + exception.Message);
            }
        }

        /// <summary>
        /// Only a left double-click on a command's name opens an editor. The editor depends on the
        /// command type: measurement, inspection, custom inspection, or flow/control. For a
        /// read-only autotest, measurement and flow editors open in View mode; inspection editors
        /// always open ViewOnly.
        /// </summary>
        private void gridView2_DoubleClick(object sender, EventArgs e)
        {
            GridView view = sender as GridView;
            DevExpress.Utils.DXMouseEventArgs ex = e as DevExpress.Utils.DXMouseEventArgs;
            if (ex?.Button != MouseButtons.Left) return;

            GridHitInfo hitInfo = view.CalcHitInfo(ex.Location);
            if (hitInfo?.Column is null || hitInfo.Column.Name != "colCommandName")
                return;

            var command = (view.GetRow(hitInfo.RowHandle) as IATCommand);
            if (command is null)
                return;

            FunctionControlEditMode editMode = FunctionControlEditMode.Change;

            if (this.focusedAutotest?.Readonly ?? false)
            {
                editMode = FunctionControlEditMode.View;
            }

            using (new WindowsComponents.WaitCursor())
            {
                if (command is ATCMeasurement)
                {
                    using (var editFunction = new EditFunctionNew(((ATCMeasurement)command).Measurement, command, command.Commands.IStep, true, editMode))
                    {
                        editFunction.FilterParameterItems(new[] { ParameterItem.Skaliranje, ParameterItem.WaitingTime, ParameterItem.Time2 });
                        if (editFunction.ShowDialog() != DialogResult.Cancel)
                        {
                            // The |= keeps the autotest modified if it already was, and adds any
                            // change made in the editor.
                            this.focusedAutotest.Modified |= ((ATCMeasurement)command).Measurement.Modified;
                            ((ATCMeasurement)command).Measurement.LoadXMLData();
                            command.Commands.IStep.IAutotestItem.AutotestTemplate.Modified = true;

                            // If the helper does not allow the drop-down, the switch channels it
                            // works out are copied into the step's settings.
                            using (var h = new SwithAdapterHelper(((ATCMeasurement)command).Measurement.FunctionDefinition, command.Commands.IStep))
                            {
                                if (!h.AllowDropDown)
                                {
                                    command.Commands.IStep.StepSettings.SwitchChannels = h.SwitchChannels;
                                }
                            }
                        }
                    }
                }
                else if (command is ATCInspection)
                {
                    using (var editFunction = new EditInspection(((ATCInspection)command).Inspection, FunctionControlEditMode.ViewOnly))
                    {
                        if (editFunction.ShowDialog() != DialogResult.Cancel)
                        {
                            command.Commands.IStep.IAutotestItem.AutotestTemplate.Modified = true;
                        }
                    }
                }
                else if (command is ATCCustomInspection)
                {
                    using (var editFunction = new EditCustomInspection(((ATCCustomInspection)command).CustomInspection, FunctionControlEditMode.ViewOnly))
                    {
                        if (editFunction.ShowDialog() != DialogResult.Cancel)
                        {
                            command.Commands.IStep.IAutotestItem.AutotestTemplate.Modified = true;
                        }
                    }
                }
                else if (command is ATCFlowCommand || command is ATCControl)
                {
                    using (var editFunction = new AutotestCommandDetailForm(command.Commands.IStep.IAutotestItem.AutotestTemplate, command, editMode))
                    {
                        // The editor's values are committed only on OK, so closing the form in any
                        // other way discards them.
                        if (editFunction.ShowDialog() == DialogResult.OK)
                        {
                            editFunction.CommitValues();
                            command.Commands.IStep.IAutotestItem.AutotestTemplate.Modified = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the clicked command for the context menu, then handles clicks on the up and down
        /// cells. It does nothing for a read-only autotest. focusedCommand is set before the
        /// in-cell check, so a click outside any cell also replaces it.
        /// </summary>
        private void gridView2_MouseUpClick(object sender, MouseEventArgs e)
        {
            /*If Autotest is loged than return*/
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            GridView view = sender as GridView;
            GridHitInfo hi = view.CalcHitInfo(e.Location);
            this.focusedCommand = view.GetRow(hi.RowHandle) as IATCommand;
            if (!hi.InRowCell)
            {
                return;
            }

            Point location = view.GridControl.PointToScreen(new Point(hi.RowInfo.Bounds.Right, hi.RowInfo.Bounds.Top));

            if ((this.focusedCommand?.Commands.IStep.IAutotestItem as Autotest)?.Readonly == false)
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Copy and delete follow the command's AllowCopyDelete. Paste needs an
                    // IATCommand on the shared clipboard, and nothing may be pasted after a result
                    // screen command.
                    this.bbiDeleteCommand.Enabled = this.focusedCommand.AllowCopyDelete && !this.focusedAutotest.Readonly;
                    this.bbiCopyCommand.Enabled = this.focusedCommand.AllowCopyDelete && !this.focusedAutotest.Readonly;
                    this.bbitPasteCommandBefore.Enabled = AutotestClipboard.ClipboardData is IATCommand && !this.focusedAutotest.Readonly;
                    this.bbiPasteCommandAfter.Enabled = AutotestClipboard.ClipboardData is IATCommand && !(this.focusedCommand is ATCResultScreenCommand) && !this.focusedAutotest.Readonly;
                    this.pmRightClickCommand.ShowPopup(location);
                }
            }

            DevExpress.Utils.DXMouseEventArgs ex = e as DevExpress.Utils.DXMouseEventArgs;
            GridHitInfo hit = view.CalcHitInfo(ex.Location);
            // Columns 1 and 2 are colUp and colDown, in the order they were added in the designer.
            // They are shown only in the command list that was last clicked, and
            // gridControl1_FocusedViewChanged hides them again.
            view.Columns[1].Visible = true;
            view.Columns[2].Visible = true;

            if (hit?.RowInfo?.RowKey is null)
                return;

            IATCommand command = hit.RowInfo.RowKey as IATCommand;
            int index = command.Commands.IndexOf(command);
            if (hit.Column.Name == "colUp")
            {
                if (index <= 0)
                {
                    return;
                }
                else if (command.Id == CommandId.ResultScreen && command.Commands.ElementAt(index - 1) is ATCSingleTest)
                {
                    return;
                }

                // Swaps the command with its neighbour by removing it and inserting it one place
                // earlier; a command at index 3 moves to 2.
                command.Commands.RemoveAt(index);
                command.Commands.Insert(index - 1, command);
                view.FocusedRowHandle = index;
            }
            else if (hit.Column.Name == "colDown")
            {
                if (index >= (command.Commands.Count - 1))
                {
                    return;
                }
                else if (command is ATCSingleTest && command.Commands.ElementAt(index + 1).Id == CommandId.ResultScreen)
                {
                    return;
                }
                // Moves the command one place later in the same way; a command at index 3 moves to
                // 4.
                command.Commands.RemoveAt(index);
                command.Commands.Insert(index + 1, command);
                view.FocusedRowHandle = index;
            }
        }

        /// <summary>
        /// When focus leaves a command list, its up and down columns are hidden, so the arrows show
        /// in only one step at a time.
        /// </summary>
        private void gridControl1_FocusedViewChanged(object sender, ViewFocusEventArgs e)
        {
            try
            {
                if (e.PreviousView?.Name == "gridView2")
                {
                    if ((e.PreviousView as GridView).Columns.Count >= 3)
                    {
                        (e.PreviousView as GridView).Columns[1].Visible = false;
                        (e.PreviousView as GridView).Columns[2].Visible = false;
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// Gives tooltips for the up and down cells of the focused command list, with the same
        /// position rules as the arrows, and none for a read-only autotest. The key joins row
        /// handle and column, so the tooltip controller treats each cell as its own object and
        /// refreshes when the mouse moves between cells.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (this.focusedAutotest.Readonly)
            {
                return;
            }

            if (e.Info == null && e.SelectedControl == this.gridControl1)
            {
                GridView view = this.gridControl1.FocusedView as GridView;
                GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);
                if (info.InRowCell && info.RowHandle != -1)
                {
                    if (info.Column != null)
                    {
                        if (info.Column.Name == "colUp")
                        {
                            IATCommand command = info.RowInfo.RowKey as IATCommand;
                            int index = command.Commands.IndexOf(command);
                            if (index <= 0)
                            {
                                return;
                            }
                            else if (command.Id == CommandId.ResultScreen && command.Commands.ElementAt(index - 1) is ATCSingleTest)
                            {
                                return;
                            }

                            string key = info.RowHandle.ToString() + " - " + info.Column?.ToString();
                            e.Info = new ToolTipControlInfo(key, ResourceDealer.Properties.Resources.MoveUp);
                        }
                        else if (info.Column.Name == "colDown")
                        {
                            IATCommand command = info.RowInfo.RowKey as IATCommand;
                            int index = command.Commands.IndexOf(command);
                            if (index >= (command.Commands.Count - 1))
                            {
                                return;
                            }
                            else if (command is ATCSingleTest && command.Commands.ElementAt(index + 1).Id == CommandId.ResultScreen)
                            {
                                return;
                            }
                            else
                            {
                                string key = info.RowHandle.ToString() + " - " + info.Column?.ToString();
                                e.Info = new ToolTipControlInfo(key, ResourceDealer.Properties.Resources.MoveDown);
                            }
                        }
                    }
                }
            }
        }

        #region IATCOmmands

        /// <summary>
        /// Stores the focused command in AutotestClipboard.ClipboardData, which the paste handlers
        /// and the context menu check.
        /// </summary>
        private void bbiCopyCommand_ItemClick(object sender, ItemClickEventArgs e)
        {
            AutotestClipboard.ClipboardData = this.focusedCommand;
        }

        /// <summary>
        /// Removes the command from the list that owns it, then marks the template modified and
        /// resizes the grid.
        /// </summary>
        private void bbiDeleteCommand_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.focusedCommand.Commands.Remove(this.focusedCommand);
            focusedAutotest.AutotestTemplate.SetModified();
            ResetScrollableControl();
        }

        /// <summary>
        /// Pastes the command on the clipboard next to the focused command, through
        /// CopyPasteManager with position 0 here and 1 in the "after" handler. Anything on the
        /// clipboard that is not an IATCommand is ignored.
        /// </summary>
        private void bbitPasteCommandBefore_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!(AutotestClipboard.ClipboardData is IATCommand))
            {
                return;
            }

            AutoSequenceEditor.AutotestEditors.CopyPasteManager manager = new AutoSequenceEditor.AutotestEditors.CopyPasteManager(AutotestClipboard.ClipboardData as IATCommand, this.focusedCommand);

            manager.CopyToPosition(0);

            ResetScrollableControl();

            focusedAutotest.AutotestTemplate.SetModified();
        }

        private void bbiPasteCommandAfter_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!(AutotestClipboard.ClipboardData is IATCommand))
            {
                return;
            }

            AutoSequenceEditor.AutotestEditors.CopyPasteManager manager = new AutoSequenceEditor.AutotestEditors.CopyPasteManager(AutotestClipboard.ClipboardData as IATCommand, this.focusedCommand);

            // Updates of the step view are batched during the paste, so it redraws once.
            this.gridView1.BeginUpdate();
            manager.CopyToPosition(1);
            this.gridView1.EndUpdate();
            ResetScrollableControl();

            focusedAutotest.AutotestTemplate.SetModified();
        }

        /// <summary>
        /// Every command list is kept scrolled to its top when its row count changes, because its
        /// own scroll bar is hidden and the outer control does the scrolling.
        /// </summary>
        private void gridView2_RowCountChanged(object sender, EventArgs e)
        {
            (sender as GridView).TopRowIndex = 0;
        }

        /// <summary>
        /// Turns wheel turns over either grid into scrolling of the outer control, held at 0 or
        /// above. At position 50 with Delta 120 the result is 0; at 300 with Delta 120 it is 180.
        /// </summary>
        private void gridView2_MouseWheel(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            if (this.xtraScrollableControl2.VerticalScroll.Value - e.Delta < 0)
            {
                this.xtraScrollableControl2.VerticalScroll.Value = 0;
                return;
            }

            this.xtraScrollableControl2.VerticalScroll.Value = this.xtraScrollableControl2.VerticalScroll.Value - e.Delta;
        }

        private void gridCommandsDefinitions_DragObjectStart(object sender, DevExpress.XtraGrid.Views.Base.DragObjectStartEventArgs e)
        {
        }

        #endregion IATCOmmands
    }
}
