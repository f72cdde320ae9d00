using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Manager.Database.Autotests;
using Manager.Database.GUIDataHelper;
using Manager.Util;
using Manager.Util.UndoRedo;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.Autotests
{
    /// <summary>
    /// The document of one autotest collection (.atmpx) in the autotest editor: the collection's
    /// autotests on the left, the focused autotest in an ATView. A file that cannot be read shows
    /// the error and disposes the form in its constructor, so the container does not show it.
    /// </summary>
    public class AutotestForm : XtraForm
    {
        private readonly AutotestTemplate autotestTemplate;
        private readonly UserActionManager userActionManager = new UserActionManager(512);
        private readonly ListBoxControl autotestList = new ListBoxControl();
        private readonly ATView atView;

        public AutotestForm(string fileName, DataStorageType storageType, CloudFileInformation cloudFileInformation, bool createNew_ExistsUnsaved, bool readOnly = false)
        {
            // The view is made first: it fills the command catalogue that reading the file looks
            // its commands up in.
            atView = new ATView(userActionManager) { Dock = DockStyle.Fill, Enabled = !readOnly };
            try
            {
                if (createNew_ExistsUnsaved)
                {
                    autotestTemplate = new AutotestTemplate();
                    autotestTemplate.Name = fileName;
                }
                else
                {
                    autotestTemplate = new AutotestTemplate(fileName);
                }
                autotestTemplate.DataStorageType = storageType;
                autotestTemplate.CloudFileInfo = cloudFileInformation;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Can not open autotest file (" + fileName + ").", ex, true);
                Prompt.ShowMessageBoxError(Messages.ErrorOccured);
                Dispose();
                return;
            }

            Text = autotestTemplate.Name;
            Size = new Size(1000, 700);

            var buttonPanel = new PanelControl { Dock = DockStyle.Top, Height = 34 };
            var saveButton = new SimpleButton { Text = Resources.Save, Location = new Point(5, 5), Size = new Size(90, 24) };
            var saveAsButton = new SimpleButton { Text = Messages.SaveWithNewName, Location = new Point(100, 5), Size = new Size(90, 24) };
            var newAutotestButton = new SimpleButton { Text = Resources.NewAutotest, Location = new Point(195, 5), Size = new Size(90, 24), Enabled = !readOnly };
            saveButton.Click += (sender, e) => Save();
            saveAsButton.Click += (sender, e) => SaveAs();
            newAutotestButton.Click += (sender, e) => AddAutotest();
            buttonPanel.Controls.Add(saveButton);
            buttonPanel.Controls.Add(saveAsButton);
            buttonPanel.Controls.Add(newAutotestButton);

            autotestList.Dock = DockStyle.Left;
            autotestList.Width = 220;
            autotestList.DisplayMember = "Name";
            autotestList.DataSource = autotestTemplate.AutotestItems;
            autotestList.SelectedIndexChanged += AutotestList_SelectedIndexChanged;

            atView.SetAutotestTemplate(autotestTemplate);
            atView.AutotestChangeRequested += AtView_AutotestChangeRequested;

            Controls.Add(atView);
            Controls.Add(autotestList);
            Controls.Add(buttonPanel);

            autotestTemplate.ModifiedChanged += (sender, e) => UpdateCaption();
            Load += AutotestForm_Load;
        }

        public AutotestTemplate GetAutotestTemplate() => autotestTemplate;

        /// <summary>
        /// Saves to the file the collection came from; a new collection asks for a file first.
        /// </summary>
        public void Save()
        {
            if (autotestTemplate.IsVirtual)
            {
                SaveAs();
                return;
            }
            SaveTo(string.Empty);
        }

        public void SaveAs()
        {
            using (var dialog = new SaveFileDialog
            {
                Filter = "Autotests (*.atmpx)|*.atmpx",
                FileName = autotestTemplate.Name
            })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SaveTo(dialog.FileName);
            }
        }

        /// <summary>
        /// The template's XML is built from its tree first, as AutotestTemplate.Save expects; an
        /// empty path saves in place, another path makes the collection that file. An autotest that
        /// cannot be written is reported and nothing is saved.
        /// </summary>
        public void SaveTo(string path)
        {
            atView.UpdateAutotest();
            try
            {
                autotestTemplate.CreateAutotestTemplateXML(autotestTemplate.TreeViewLinks);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Can not save autotest file (" + autotestTemplate.Name + ").", ex, true);
                Prompt.ShowMessageBoxError(Messages.SavingError);
                return;
            }
            if (!string.IsNullOrEmpty(path))
            {
                autotestTemplate.Name = Path.GetFileName(path);
                // The collection becomes that file: later saves, Open of it and the last used
                // collection go there.
                autotestTemplate.FileArchiveInfo.FileInfo = new FileInfo(path);
            }
            autotestTemplate.Save();
            UpdateCaption();
        }

        /// <summary>
        /// A new autotest, with its header (named New autotest) and footer, at the root of the
        /// collection's tree; it is shown for editing.
        /// </summary>
        private void AddAutotest()
        {
            var autotest = new Autotest(autotestTemplate, AutotestTemplate.rootId);
            autotest.CreateInitialSteps();
            autotestTemplate.AutotestItems.Add(autotest);
            autotestTemplate.TreeViewLinks.Add(new AutotestLink(autotestTemplate, autotest.Name, AutotestTemplate.rootId, autotest.Id));
            autotestList.SelectedItem = autotest;
            atView.FillStepControls(autotest);
            atView.Refresh();
        }

        private void AutotestForm_Load(object sender, EventArgs e)
        {
            atView.Reload();
            // An empty collection hides the editor (FillStepControls(null)).
            atView.FillStepControls(autotestTemplate.AutotestItems.FirstOrDefault());
            atView.Refresh();
        }

        private void AutotestList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (autotestList.SelectedItem is Autotest autotest)
            {
                atView.FillStepControls(autotest);
                atView.Refresh();
            }
        }

        private void AtView_AutotestChangeRequested(object sender, AutotestChangeRequestedEventArgs e)
        {
            autotestList.SelectedItem = e.Autotest;
            atView.FillStepControls(e.Autotest);
            atView.Refresh();
        }

        private void UpdateCaption()
        {
            Text = autotestTemplate.Name + (autotestTemplate.Modified ? " *" : string.Empty);
        }
    }
}
