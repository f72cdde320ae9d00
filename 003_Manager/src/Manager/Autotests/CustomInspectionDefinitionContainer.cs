using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Manager.AppUtility;
using Manager.Database.DataSets;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.Autotests
{
    /// <summary>
    /// The custom inspection editor of the autotest window: a file of custom inspection
    /// definitions is opened (or a new one started), definitions are added, renamed or removed
    /// with their items, and the file is saved.
    /// </summary>
    public class CustomInspectionDefinitionContainer : XtraForm
    {
        private const string FileFilter = "Custom inspections (*.xml)|*.xml|All files (*.*)|*.*";

        private CustomInspections inspections = new CustomInspections();

        private readonly GridControl gridInspections = new GridControl { Dock = DockStyle.Left, Width = 320 };
        private readonly GridControl gridItems = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView viewInspections;

        public CustomInspectionDefinitionContainer()
        {
            // The autotest window finds an open editor by this name.
            Name = "CustomInspectionContainer";
            Text = Resources.CustomInspection;
            Width = 900;
            Height = 600;

            viewInspections = new GridView(gridInspections);
            gridInspections.MainView = viewInspections;
            gridItems.MainView = new GridView(gridItems);
            viewInspections.FocusedRowChanged += (s, e) => ShowItems();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            buttons.Controls.Add(NewButton(Resources.Open, (s, e) => OpenFile()));
            buttons.Controls.Add(NewButton(Resources.Save, (s, e) => SaveFile()));
            buttons.Controls.Add(NewButton(Resources.NewItem, (s, e) => inspections.Add(new CustomInspectionDefinition())));
            buttons.Controls.Add(NewButton(Resources.Delete, (s, e) => RemoveFocused()));

            Controls.Add(gridItems);
            Controls.Add(gridInspections);
            Controls.Add(buttons);

            ShowInspections();
        }

        private static SimpleButton NewButton(string caption, EventHandler click)
        {
            var button = new SimpleButton { Text = caption, AutoSize = true };
            button.Click += click;
            return button;
        }

        private void ShowInspections()
        {
            gridInspections.DataSource = inspections;
            ShowItems();
        }

        private void ShowItems()
        {
            gridItems.DataSource = (viewInspections.GetFocusedRow() as CustomInspectionDefinition)?.InspectionItems;
        }

        private void RemoveFocused()
        {
            if (viewInspections.GetFocusedRow() is CustomInspectionDefinition inspection)
                inspections.Remove(inspection);
        }

        private void OpenFile()
        {
            using (var dialog = new XtraOpenFileDialog { Filter = FileFilter, InitialDirectory = CommonData.GetDefaultFolder() })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                inspections = new CustomInspections(dialog.FileName);
                ShowInspections();
            }
        }

        private void SaveFile()
        {
            using (var dialog = new XtraSaveFileDialog { Filter = FileFilter, FileName = inspections.FileName ?? string.Empty })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                inspections.Save(dialog.FileName);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Unsaved changes are saved when the user asks for it.
            if (inspections.Modified && Prompt.ShowMessageBoxQuestion(Messages.UnsavedChanges))
                SaveFile();
            base.OnFormClosing(e);
        }
    }
}
