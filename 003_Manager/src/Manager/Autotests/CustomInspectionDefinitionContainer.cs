/*
 * Edits a CustomInspections collection: the left grid lists inspections and the right grid shows
 * the items of the focused one. Each definition wraps an XElement. Adding or removing an item
 * changes that XML at once and sets Modified, while names typed in the grids reach the XML only at
 * save. Buttons in a top panel create, open and save a file and add or remove entries. Closing the
 * form offers to save when Modified is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Manager.AppUtility;
using Manager.Database.DataSets;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.Autotests
{
    /// <summary>
    /// The custom inspection editor: the custom inspections of one inspection data file (.indf,
    /// the file ATView offers for autotests), each with its items. Names are edited in the grids
    /// and written into the definitions when the file is saved.
    /// </summary>
    public class CustomInspectionDefinitionContainer : XtraForm
    {
        private readonly GridControl inspectionsGrid = new GridControl();
        private readonly GridView inspectionsView = new GridView();
        private readonly GridControl itemsGrid = new GridControl();
        private readonly GridView itemsView = new GridView();
        private readonly FlowLayoutPanel buttonsPanel = new FlowLayoutPanel();
        /// <summary>
        /// This is the document being edited. It is non-null from the constructor on and is
        /// replaced as a whole by SetInspections.
        /// </summary>
        private CustomInspections inspections;

        public CustomInspectionDefinitionContainer()
        {
            // The autotest window finds an open editor by this name.
            Name = "CustomInspectionContainer";
            Text = Resources.CustomInspection;
            Icon = DealerSpecificPropertiesBase.Current.DealerIcon;
            ClientSize = new Size(640, 480);

            // New binds an empty collection with no file name, so its first save asks where to
            // write.
            AddButton(Resources.NewDocument, (sender, e) => SetInspections(new CustomInspections()));
            AddButton(Resources.Open, (sender, e) => OpenFile());
            AddButton(Resources.Save, (sender, e) => SaveFile());
            // Inspections are added and removed on the collection itself, and no XElement is
            // touched here, unlike items in AddItem and RemoveItem.
            AddButton(Resources.CustomInspection + " +", (sender, e) => inspections.Add(new CustomInspectionDefinition()));
            // With no focused row, RemoveFocused does nothing.
            AddButton(Resources.CustomInspection + " -", (sender, e) => RemoveFocused(inspectionsView, x => inspections.Remove((CustomInspectionDefinition)x)));
            AddButton(Resources.NewItem, (sender, e) => AddItem());
            AddButton(Resources.Delete, (sender, e) => RemoveFocused(itemsView, x => RemoveItem((CustomInspectionItemDefinition)x)));
            buttonsPanel.Dock = DockStyle.Top;
            buttonsPanel.AutoSize = true;

            SetUpGrid(inspectionsGrid, inspectionsView, Resources.CustomInspection);
            inspectionsGrid.Dock = DockStyle.Left;
            inspectionsGrid.Width = 260;
            // Moving the focus rebinds the items grid. With no inspection focused the source is
            // null and the grid is empty.
            inspectionsView.FocusedRowChanged += (sender, e) => itemsGrid.DataSource = FocusedInspection()?.InspectionItems;
            SetUpGrid(itemsGrid, itemsView, Resources.Item);
            itemsGrid.Dock = DockStyle.Fill;

            // Docking is laid out from the last-added control back. The buttons panel takes the
            // top, the inspections grid the left, and the Fill grid gets what remains.
            Controls.Add(itemsGrid);
            Controls.Add(inspectionsGrid);
            Controls.Add(buttonsPanel);

            // Starting with an empty collection means the button handlers and OnFormClosing never
            // see a null inspections.
            SetInspections(new CustomInspections());
        }

        private void AddButton(string text, EventHandler click)
        {
            var button = new SimpleButton { Text = text, AutoSize = true };
            button.Click += click;
            buttonsPanel.Controls.Add(button);
        }

        private static void SetUpGrid(GridControl grid, GridView view, string caption)
        {
            grid.MainView = view;
            grid.ViewCollection.Add(view);
            view.GridControl = grid;
            view.OptionsView.ShowGroupPanel = false;
            // Both grids show only a Name column, bound to each row's Name property.
            view.Columns.Add(new GridColumn { FieldName = "Name", Caption = caption, Visible = true, VisibleIndex = 0 });
        }

        private void SetInspections(CustomInspections value)
        {
            inspections = value;
            inspectionsGrid.DataSource = inspections;
            // Rebinding moves the focused row, so the items grid is rebound to match it.
            itemsGrid.DataSource = FocusedInspection()?.InspectionItems;
        }

        private CustomInspectionDefinition FocusedInspection()
        {
            // The as cast yields null when no row is focused, which callers test with ?.
            return inspectionsView.GetFocusedRow() as CustomInspectionDefinition;
        }

        private static void RemoveFocused(GridView view, Action<object> remove)
        {
            var row = view.GetFocusedRow();
            if (row != null)
                remove(row);
        }

        /// <summary>
        /// A new item goes into the focused inspection's list and into its element, which is what
        /// the file keeps.
        /// </summary>
        private void AddItem()
        {
            var inspection = FocusedInspection();
            if (inspection == null)
                return;
            var item = new CustomInspectionItemDefinition();
            // The inspection's element must already contain an IT_BaseTests child, because the
            // item's element is appended there and Save writes that XML.
            inspection.XElement.Element(MStructure.IT_BaseTests.StringValue).Add(item.XElement);
            inspection.InspectionItems.Add(item);
            // Setting Modified makes closing the form ask about saving.
            inspections.Modified = true;
        }

        private void RemoveItem(CustomInspectionItemDefinition item)
        {
            // The focused item comes from the grid bound to the focused inspection's list, so this
            // removes it from the same list. XElement.Remove then detaches it from its parent.
            FocusedInspection()?.InspectionItems.Remove(item);
            item.XElement.Remove();
            inspections.Modified = true;
        }

        private void OpenFile()
        {
            using (var dialog = new XtraOpenFileDialog { DefaultExt = ".indf", AddExtension = true })
            {
                // The filter reads "<InspectionDataFile text> (indf)|*.indf".
                dialog.Filter = String.Format(Resources.InspectionDataFile + " ({0})|*.{0}", "indf");
                dialog.InitialDirectory = CommonData.GetDefaultFolder();
                if (dialog.ShowDialog() == DialogResult.Cancel)
                    return;
                SetInspections(new CustomInspections(dialog.FileName));
            }
        }

        /// <summary>
        /// The names edited in the grids go into the elements first; a file not saved before asks
        /// for its name.
        /// </summary>
        private void SaveFile()
        {
            var fileName = inspections.FileName;
            // An empty file name marks a document that has never been saved.
            if (string.IsNullOrEmpty(fileName))
            {
                using (var dialog = new XtraSaveFileDialog { DefaultExt = ".indf", AddExtension = true })
                {
                    dialog.Filter = String.Format(Resources.InspectionDataFile + " ({0})|*.{0}", "indf");
                    dialog.InitialDirectory = CommonData.GetDefaultFolder();
                    if (dialog.ShowDialog() == DialogResult.Cancel)
                        return;
                    fileName = dialog.FileName;
                }
            }

            foreach (var inspection in inspections)
            {
                // SetElementValue creates the Name child if it is missing and removes it if the
                // value is null.
                inspection.XElement.SetElementValue(MStructure.Name.StringValue, inspection.Name);
                foreach (var item in inspection.InspectionItems)
                    item.XElement.SetElementValue(MStructure.Name.StringValue, item.Name);
            }

            try
            {
                inspections.Save(fileName);
            }
            catch (Exception ex)
            {
                // A failed save is logged and shown, and the editor keeps its data.
                MLogger.WriteError("Error saving custom inspections", ex, true);
                Prompt.ShowMessageBoxError(ex.Message);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Unsaved changes are saved when the user asks for it.
            if (inspections.Modified && Prompt.ShowMessageBoxQuestion(Messages.UnsavedChanges))
                SaveFile();
            // e.Cancel is never set, so the form closes whether the user declines, cancels the
            // save dialog or the save fails.
            base.OnFormClosing(e);
        }
    }
}
