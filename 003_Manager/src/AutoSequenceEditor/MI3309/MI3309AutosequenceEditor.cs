/*
 * Edits one file of MI3309 autotests. The holder field holds the autotests of the open file, and
 * the wrapper field holds the editable rows of the autotest now shown. Control runs in a chain: a
 * group change raised by the holder calls ShowGroup, which fills the autotest list and shows the
 * first autotest. ShowAutotest binds the function grid, and moving the focused row binds the
 * properties grid. Any change to the rows marks the holder as modified, and saving or answering
 * the closing prompt is what clears it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace AutoSequenceEditor.MI3309
{
    /// <summary>
    /// Editor of the MI3309's autotests: a file of autotests is opened (or a new one started),
    /// each autotest of it lists every measurement the instrument offers, the checked ones are the
    /// autotest's steps with their parameters and limits, and the file is saved.
    /// </summary>
    public class MI3309AutosequenceEditor : XtraForm
    {
        private const string FileFilter = "MI3309 autotests (*.json)|*.json|All files (*.*)|*.*";

        /// <summary>
        /// Starting with a holder around a new group lets autotests be added and saved before any
        /// file is opened.
        /// </summary>
        private DeltaAutotestDescriptionHolder holder = new DeltaAutotestDescriptionHolder(new DeltaAtTestGroup());
        private AutotestWrapper wrapper;

        private readonly ListBoxControl lstAutotests = new ListBoxControl { Dock = DockStyle.Left, Width = 180 };
        private readonly GridControl gridFunctions = new GridControl { Dock = DockStyle.Fill };
        private readonly GridControl gridProperties = new GridControl { Dock = DockStyle.Right, Width = 320 };
        private readonly GridView viewFunctions;
        private readonly TextEdit txtName = new TextEdit { Width = 160 };

        public MI3309AutosequenceEditor()
        {
            Text = "MI3309";
            Width = 900;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;

            viewFunctions = new GridView(gridFunctions);
            gridFunctions.MainView = viewFunctions;
            gridProperties.MainView = new GridView(gridProperties);
            // Moving to another function row rebinds the properties grid to the parameters and
            // limits of that row.
            viewFunctions.FocusedRowChanged += (s, e) => ShowProperties();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            buttons.Controls.Add(NewButton(Resources.Open, (s, e) => OpenFile()));
            buttons.Controls.Add(NewButton(Resources.Save, (s, e) => SaveFile()));
            buttons.Controls.Add(txtName);
            buttons.Controls.Add(NewButton(Resources.NewAutotest, (s, e) => AddAutotest()));

            // The fill grid is added first because WinForms docks controls from the last added to
            // the first. This lets the buttons, the list and the properties grid claim their edges
            // before the function grid fills what is left.
            Controls.Add(gridFunctions);
            Controls.Add(gridProperties);
            Controls.Add(lstAutotests);
            Controls.Add(buttons);

            lstAutotests.SelectedIndexChanged += (s, e) => ShowAutotest(lstAutotests.SelectedItem as DeltaAtTests);
            // The subscription belongs to this holder only, so OpenFile adds it again for each
            // holder it loads.
            holder.SelectedAutotestGroupModified += (s, e) => ShowGroup();
        }

        private static SimpleButton NewButton(string caption, EventHandler click)
        {
            var button = new SimpleButton { Text = caption, AutoSize = true };
            button.Click += click;
            return button;
        }

        private void ShowGroup()
        {
            // Clearing the source first makes the list rebind even when the same AutoTests
            // collection is assigned again, as it is after AddAutotest.
            lstAutotests.DataSource = null;
            lstAutotests.DataSource = holder.SelectedAutotestGroup.AutoTests;
            lstAutotests.DisplayMember = nameof(DeltaAtTests.Name);
            ShowAutotest(holder.SelectedAutotestGroup.AutoTests.FirstOrDefault());
        }

        /// <summary>
        /// The autotest's rows: every measurement of the instrument, the autotest's own checked.
        /// </summary>
        private void ShowAutotest(DeltaAtTests autotest)
        {
            // A null autotest, as in an empty group, leaves both grids empty.
            wrapper = autotest == null ? null : new AutotestWrapper(autotest);
            gridFunctions.DataSource = wrapper?.EditableAutotest;
            if (wrapper != null)
                wrapper.EditableAutotest.ListChanged += (s, e) => holder.Modified = true;
            ShowProperties();
        }

        private void ShowProperties()
        {
            // When no row is focused, the cast gives null and the properties grid is cleared.
            gridProperties.DataSource = (viewFunctions.GetFocusedRow() as AutotestFunction)?.AutotestProperties;
        }

        private void AddAutotest()
        {
            // A blank name is ignored. The name is stored trimmed, and a name that is already in
            // use is still accepted.
            if (string.IsNullOrWhiteSpace(txtName.Text))
                return;
            holder.SelectedAutotestGroup.AutoTests.Add(new DeltaAtTests(txtName.Text.Trim()));
            holder.Modified = true;
            ShowGroup();
            // ShowGroup showed the first autotest, so selecting the last index then shows the one
            // just added.
            lstAutotests.SelectedIndex = holder.SelectedAutotestGroup.AutoTests.Count - 1;
        }

        private void OpenFile()
        {
            using (var dialog = new XtraOpenFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                using (var json = new SdkDeltaJsonFactory())
                {
                    var result = json.LoadFromJson(dialog.FileName);
                    // A failed load leaves the current holder and its modified flag as they were.
                    if (result.IsFailed)
                    {
                        Prompt.ShowMessageBoxError(Messages.FileIsEmptyOrCorrupted);
                        return;
                    }
                    // Replacing the holder drops the event wiring, so the subscription on the next
                    // line is required.
                    holder = new DeltaAutotestDescriptionHolder(result.Value);
                    holder.SelectedAutotestGroupModified += (s, e) => ShowGroup();
                    ShowGroup();
                }
            }
        }

        private void SaveFile()
        {
            using (var dialog = new XtraSaveFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                holder.Save(dialog.FileName);
                // The flag is cleared only after a path was chosen and Save returned, so a
                // cancelled dialog keeps the file marked as unsaved.
                holder.Modified = false;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Unsaved changes are saved when the user asks for it.
            if (holder.Modified && Prompt.ShowMessageBoxQuestion(Messages.UnsavedChanges))
                SaveFile();
            // The close is never cancelled here, whether or not the save went ahead.
            base.OnFormClosing(e);
        }
    }
}
