/*
 * Shows one autotest step as a rounded panel whose command area holds one CommandControl per
 * command of IStep. FillWithCommands builds the controls from IStep.Commands, and UpdateStep
 * writes the panel's current order back to that list. Drops on the header area, the tail area, the
 * command area or a command are reported through CommandDragDrop with a DropPosition; this control
 * moves nothing itself. A right mouse-up on a command records it in focusedCommandControl and
 * opens a menu. Copy stores that control in AutotestClipboard, while delete and paste only raise
 * events for subscribers. A double-click opens the matching editor dialog and marks the template
 * modified.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Manager.Database.Autotests;
using Manager.DevHelper;
using Manager.Helpers;
using Manager.InspectionControls;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Manager.Autotests
{
    public partial class StepControl : RoundedUserControl
    {
        /// <summary>
        /// Carries the DropPosition so one handler can tell which area of the step received the
        /// drop.
        /// </summary>
        public delegate void CommandDragEventHandler(object sender, DropPosition dropPosition, DragEventArgs e);

        /// <summary>
        /// Raised with First for panel1, Last for panel2, and Insert for the command area or any
        /// command control.
        /// </summary>
        public event CommandDragEventHandler CommandDragDrop;

        /// <summary>
        /// myObject is the control forwarded from cmd_OnUpDownButtonClicked; sender is this step
        /// control.
        /// </summary>
        public delegate void CommandUpDownBtnHandler(object sender, Object myObject, UpDownArgs myArgs);

        public event CommandUpDownBtnHandler CommandUpDownButtonClicked;

        /// <summary>
        /// Carries no command; the target is the control in FocusedCommandControl, set at the
        /// right-click that opened the menu.
        /// </summary>
        public event EventHandler CommandDeleteClicked;

        /// <summary>
        /// Like the delete event, the target command comes from FocusedCommandControl and the data
        /// from AutotestClipboard.
        /// </summary>
        public event EventHandler CommandPasteBefore;

        public event EventHandler CommandPasteAfter;

        /// <summary>
        /// Raised only by clicking picStepSettings, which the step constructor hides for header and
        /// footer steps.
        /// </summary>
        public event EventHandler StepSettingsClicked;

        /// <summary>
        /// Written on every mouse-up over a command, becoming null if the sender is not a
        /// CommandControl. It stays set after the menu closes, so Copy and the event subscribers
        /// read the control that was last clicked.
        /// </summary>
        private CommandControl focusedCommandControl;

        private IATStep iStep;
        public IATStep IStep
        {
            get => iStep;
            // Also copies the step's AllowDrag onto this control, so a null step throws here.
            private set
            {
                iStep = value;
                this.AllowDrag = value.AllowDrag;
            }
        }

        /// <summary>
        /// The designer wires DragOver, but the DragDrop handlers are attached here, each mapping
        /// an area to its DropPosition. DefaultColor captures BackColor after the resources have
        /// set it. Any failure is logged and then rethrown.
        /// </summary>
        public StepControl()
        {
            try
            {
                InitializeComponent();
                panel1.DragDrop += (sender, e) => { OnCommandDragDrop(DropPosition.First, e); };
                panel2.DragDrop += (sender, e) => { OnCommandDragDrop(DropPosition.Last, e); };
                commandInStepPanel.DragDrop += (sender, e) => { OnCommandDragDrop(DropPosition.Insert, e); };
                this.DefaultColor = BackColor;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on create Step Control", ex, true);
                throw ex;
            }

        }

        /// <summary>
        /// Numbers the CommandControls in the collection from 0 in collection order and skips other
        /// controls; for example, [command, label, command] gets indexes 0 and 1.
        /// </summary>
        private void repairIndexes(Control.ControlCollection controlCollection)
        {
            int counter = 0;
            foreach (var item in controlCollection)
            {
                if (item is CommandControl)
                {
                    (item as CommandControl).Command.Index = counter++;
                }

            }
        }
        /// <summary>
        /// Chains to this() so the panels exist, and sets IStep before FillWithCommands reads it.
        /// </summary>
        public StepControl(IATStep istep) : this()
        {
            this.IStep = istep;
            if (IStep is HeaderStep || IStep is FooterStep)
            {
                picStepSettings.Visible = false;
            }
            FillWithCommands();
        }

        /// <summary>
        /// Appends to the panel without clearing it, so a second call adds a second set of
        /// controls. Errors are logged and swallowed, so the panel may keep only the commands
        /// before the one that failed.
        /// </summary>
        public void FillWithCommands()
        {
            try
            {
                foreach (IATCommand cmd in IStep.Commands)
                {
                    // Commands with Id 8 or 9 never get a CommandControl, so they are absent from
                    // the panel; UpdateStep keeps them by adding them after the panel's commands.
                    if (cmd.Id == 8 || cmd.Id == 9)
                    {
                        continue;
                    }
                    CommandControl commandControl = new CommandControl(cmd, false);
                    // Each shown command is tied back to this step as its ParentStep.
                    commandControl.Command.ParentStep = IStep;
                    commandControl.MouseUp += commandControl_MouseUp;
                    commandControl.DragOver += cmd_DragOver;
                    commandControl.MouseDoubleClick += CommandControl_MouseDoubleClick;
                    commandControl.DragDrop += cmd_DragDrop;
                    commandControl.UpDownButtonClicked += cmd_OnUpDownButtonClicked;
                    commandInStepPanel.Controls.Add(commandControl);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on fill Commands " + ex.Message, true);
            }
            commandInStepPanel.Invalidate();
        }

        

        /// <summary>
        /// A drop onto an existing command is reported as Insert, the same as the empty command
        /// area; the subscriber works out the spot from e.
        /// </summary>
        public void cmd_DragDrop(object sender, DragEventArgs e)
        {
            OnCommandDragDrop(DropPosition.Insert, e);
        }

        public void cmd_OnUpDownButtonClicked(object sender, UpDownArgs e)
        {
            this.OnCommandUpDownButtonClicked(sender, e);
        }
        /// <summary>
        /// Over a command, only a CommandControl dragged from outside this step's panel is accepted
        /// as a move. Reordering within the same step is refused here. Without a DragDropInfo, the
        /// effect is left as it was.
        /// </summary>
        public void cmd_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DragDropInfo)))
            {
                e.Effect = DragDropEffects.Move;
                DragDropInfo dragDropInfo = (DragDropInfo)e.Data.GetData(typeof(DragDropInfo));
                try
                {
                    // If the info has no Control, the exception is caught and logged, and the
                    // effect stays Move from the line above.
                    if (dragDropInfo.Control.Parent == commandInStepPanel)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    if (dragDropInfo.Control is CommandControl)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error on command drag over" + ex.Message, true);

                }
            }
        }

        /// <summary>
        /// Returns the panel index of the first command with exactly this runtime type and Id, or
        /// -1. The foreach casts every child to CommandControl, so any other child throws.
        /// </summary>
        private int getCommandById(int id, Type type)
        {
            foreach (CommandControl cc in this.commandInStepPanel.Controls)
            {
                if (cc.Command.GetType().Equals(type) && cc.Command.Id.Equals(id))
                {
                    return this.commandInStepPanel.Controls.IndexOf(cc);
                }
            }
            return -1;
        }

        /// <summary>
        /// The panel1 handlers raise this control's own Click and Mouse events, so a press on the
        /// header area acts like a press on the step itself.
        /// </summary>
        private void panel1_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Draws the title at (7, 3) on top of the base painting; a header step shows
        /// Resources.FirstStep instead of its Name.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gr = e.Graphics;
            if (IStep is HeaderStep)
            {
                gr.DrawString(Resources.FirstStep, DevExpress.Utils.AppearanceObject.DefaultFont, Brushes.Black, 7, 3);
            }
            else
            {
                gr.DrawString(IStep.Name, DevExpress.Utils.AppearanceObject.DefaultFont, Brushes.Black, 7, 3);
            }
        }

        /// <summary>
        /// Any failure, including the "step error" for a non-command child, is rethrown wrapped in
        /// "Error on updateStep". For example, panel [A, B] with hidden X yields A=0, B=1, X=2.
        /// </summary>
        internal void UpdateStep()
        {
            try
            {
                // Commands is cleared first and refilled in panel order, so each Index equals its
                // control's position in the panel, starting at 0; commands with Id 8 or 9, which
                // have no control, are added after them. A control that is not a
                // CommandControl throws, leaving Commands holding only the entries added before
                // it.
                var unshownCommands = new List<IATCommand>();
                foreach (IATCommand cmd in IStep.Commands)
                {
                    if (cmd.Id == 8 || cmd.Id == 9)
                    {
                        unshownCommands.Add(cmd);
                    }
                }
                IStep.Commands.Clear();
                for (int i = 0; i < commandInStepPanel.Controls.Count; i++)
                {
                    IATCommand iAtCommand = (commandInStepPanel.Controls[i] as CommandControl)?.Command;
                    if (!(iAtCommand is null))
                    {
                        iAtCommand.Index = i;
                        IStep.Commands.Add(iAtCommand);
                    }
                    else
                    {
                        throw new Exception("step error");
                    }
                }
                foreach (IATCommand cmd in unshownCommands)
                {
                    // The current count continues the numbering after the shown commands.
                    cmd.Index = IStep.Commands.Count;
                    IStep.Commands.Add(cmd);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Error on updateStep", ex);
            }
        }

        private void StepControl_Resize(object sender, EventArgs e)
        {
            // Repaints the whole control on resize so OnPaint redraws the title.
            base.Invalidate();
        }

        private void panel1_MouseLeave(object sender, EventArgs e)
        {
            // Hides any hint from toolTipController1 when the pointer leaves the header panel.
            this.toolTipController1.HideHint();
        }

        /// <summary>
        /// The focus is recorded before the read-only check, so left clicks and clicks in read-only
        /// autotests still change FocusedCommandControl. A null IAutotestItem counts as editable.
        /// </summary>
        public void commandControl_MouseUp(object sender, MouseEventArgs e)
        {
            focusedCommandControl = sender as CommandControl;
            if (((Autotest)IStep.IAutotestItem)?.Readonly ?? false)
            {
                return;
            }
            if ((!(focusedCommandControl is null)) && e.Button == MouseButtons.Right)
            {
                // Flow commands with Id 7, 12 or 16 cannot be deleted or copied, and nothing may
                // be pasted after them; pasting before them is still allowed.
                var special = focusedCommandControl.Command as ATCFlowCommand is ATCFlowCommand
                    && ((focusedCommandControl.Command as ATCFlowCommand).Id == 7
                     || (focusedCommandControl.Command as ATCFlowCommand).Id == 12
                     || (focusedCommandControl.Command as ATCFlowCommand).Id == 16);
                // Measurement commands are also excluded from delete and copy.
                bbiDelete.Visibility = (focusedCommandControl != null && !(focusedCommandControl.Command is ATCMeasurement) && !special).GetVisibility();
                bbiCopy.Visibility = (focusedCommandControl != null && !(focusedCommandControl.Command is ATCMeasurement) && !special).GetVisibility();
                // Paste items are enabled only while the clipboard holds a CommandControl, which
                // Copy puts there.
                bbiPasteBefore.Enabled = (AutotestClipboard.ClipboardData is CommandControl);
                bbiPasteAfter.Enabled = (AutotestClipboard.ClipboardData is CommandControl) && !special;
                // The click point is relative to the command control, so it is converted to screen
                // coordinates for the popup.
                pmRightClick.ShowPopup(focusedCommandControl.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Picks the editor by command type, and any other type does nothing. A read-only autotest
        /// opens measurement and flow or control editors in Readonly mode, while both inspection
        /// editors always use ReadonlySwitching.
        /// </summary>
        public void CommandControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var command = (sender as CommandControl)?.Command;
            if (command is null)
            {
                return;
            }

            var editMode = FunctionControlEditMode.Edit;
            var autotest = (Autotest)IStep.IAutotestItem;
            if (autotest?.Readonly == true)
            {
                editMode = FunctionControlEditMode.Readonly;
            }

            using (new WaitCursor())
            {
                if (command is ATCMeasurement)
                {
                    using (EditFunctionNew editFunctionNew = new EditFunctionNew(((ATCMeasurement)command).Measurement, command, null, true, editMode))
                    {
                        editFunctionNew.FilterParameterItems(new int[] { 1, 2, 3 });
                        if (editFunctionNew.ShowDialog() != DialogResult.Cancel)
                        {
                            // The measurement's Modified flag is read before LoadXMLData, and |=
                            // never clears a flag that the autotest already has set.
                            autotest.Modified |= ((ATCMeasurement)command).Measurement.Modified;
                            ((ATCMeasurement)command).Measurement.LoadXMLData();
                            IStep.IAutotestItem.AutotestTemplate.Modified = true;
                        }
                    }
                    return;
                }
                if (command is ATCInspection)
                {
                    using (EditInspection editInspection = new EditInspection(((ATCInspection)command).Inspection, FunctionControlEditMode.ReadonlySwitching))
                    {
                        if (editInspection.ShowDialog() != DialogResult.Cancel)
                        {
                            IStep.IAutotestItem.AutotestTemplate.Modified = true;
                        }
                        return;
                    }
                }
                if (command is ATCCustomInspection)
                {
                    using (EditCustomInspection editCustomInspection = new EditCustomInspection(((ATCCustomInspection)command).CustomInspection, FunctionControlEditMode.ReadonlySwitching))
                    {
                        if (editCustomInspection.ShowDialog() != DialogResult.Cancel)
                        {
                            IStep.IAutotestItem.AutotestTemplate.Modified = true;
                        }
                        return;
                    }
                }
                if (command is ATCFlowCommand || command is ATCControl)
                {
                    using (AutotestCommandDetailForm autotestCommandDetailForm = new AutotestCommandDetailForm(this.IStep.IAutotestItem.AutotestTemplate, command, editMode))
                    {
                        // Only OK commits the values, whereas the measurement and inspection
                        // branches accept any result other than Cancel.
                        if (autotestCommandDetailForm.ShowDialog() == DialogResult.OK)
                        {
                            autotestCommandDetailForm.CommitValues();
                            IStep.IAutotestItem.AutotestTemplate.Modified = true;
                        }
                    }
                    return;
                }
            }
        }

        private void bbiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing is removed here; the subscriber deletes the focused command.
            this.OnCommandDeleteClicked(EventArgs.Empty);
        }

        private void bbiCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Stores the right-clicked CommandControl object itself, which is what the paste items
            // test for.
            AutotestClipboard.ClipboardData = focusedCommandControl;
        }

        private void bbiPastebefore_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.OnCommandPasteBefore(e);
        }
        private void bbiPasteafter_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.OnCommandPasteAfter(e);
        }

        /// <summary>
        /// Shared by panel1 and panel2. They accept only controls whose parent is named
        /// "commandDefinitionflowLayoutPanel", so commands from this or other steps are refused
        /// there. A DragDropInfo with no Control or parent throws.
        /// </summary>
        private void panel1_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(DragDropInfo)))
            {
                if ((((DragDropInfo)e.Data.GetData(typeof(DragDropInfo))).Control).Parent.Name == "commandDefinitionflowLayoutPanel")
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        #region events
        private void spinLoop_EditValueChanged(object sender, EventArgs e)
        {
        }

        private void commandInStepPanel_DragOver(object sender, DragEventArgs e)
        {
            // GetData returns null when no DragDropInfo is present, giving no effect.
            object cmdData = e.Data.GetData(typeof(DragDropInfo));
            // Unlike cmd_DragOver, the command area accepts any CommandControl, including one from
            // this same panel, so reordering is possible here.
            if (cmdData != null && (cmdData as DragDropInfo).Control is CommandControl)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {

                e.Effect = DragDropEffects.None;
            }

        }

        private void lblLoop_MouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        #endregion
        /// <summary>
        /// With no subscriber, a drop has no effect.
        /// </summary>
        protected void OnCommandDragDrop(DropPosition dropPosition, DragEventArgs e)
        {
            if (this.CommandDragDrop != null)
            {
                this.CommandDragDrop(this, dropPosition, e);
            }
        }
        /// <summary>
        /// Gives callers direct access to the command controls; UpdateStep takes the command order
        /// from this panel.
        /// </summary>
        public FlowLayoutPanel CommandInStepPanel
        {
            get
            {
                return this.commandInStepPanel;
            }
        }

        /// <summary>
        /// Raised with this step as sender and the original command control as myObject.
        /// </summary>
        protected virtual void OnCommandUpDownButtonClicked(object myObject, UpDownArgs e)
        {
            if (CommandUpDownButtonClicked != null)
            {
                CommandUpDownButtonClicked(this, myObject, e);
            }
        }

        public DevExpress.Utils.ToolTipController ToolTipController1
        {
            get
            {
                return this.toolTipController1;
            }
        }

        public CommandControl FocusedCommandControl
        {
            get
            {
                return focusedCommandControl;
            }
        }

        /// <summary>
        /// Sender is this step, not the menu item.
        /// </summary>
        protected virtual void OnCommandDeleteClicked(EventArgs e)
        {
            if (this.CommandDeleteClicked != null)
            {
                this.CommandDeleteClicked(this, e);
            }
        }

        protected virtual void OnCommandPasteBefore(EventArgs e)
        {
            if (this.CommandPasteBefore != null)
            {
                this.CommandPasteBefore(this, e);
            }
        }

        protected virtual void OnCommandPasteAfter(EventArgs e)
        {
            if (this.CommandPasteAfter != null)
            {
                this.CommandPasteAfter(this, e);
            }
        }

        protected virtual void OnStepSettingsClicked(EventArgs e)
        {
            if (this.StepSettingsClicked != null)
            {
                this.StepSettingsClicked(this, e);
            }
        }

        /// <summary>
        /// First empties the command panel and then every direct child, bar dock controls included,
        /// disposing each. This runs whatever the disposing flag is. Index 0 is removed each time
        /// because removal shifts the collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            while (commandInStepPanel.Controls.Count > 0)
            {
                var c = commandInStepPanel.Controls[0];
                commandInStepPanel.Controls.Remove(c);
                c.Dispose();
            }
            while (Controls.Count > 0)
            {
                var c = Controls[0];
                Controls.Remove(c);
                c.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Forwards the settings picture click as StepSettingsClicked.
        /// </summary>
        private void picStepSettings_Click(object sender, EventArgs e)
        {
            OnStepSettingsClicked(e);
        }
    }
}
