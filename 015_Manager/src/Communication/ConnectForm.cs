/*
 * A dialog that reads the connected instrument when it is first shown, names it, and lists the
 * projects and autotests stored on it; the entry the user opens is downloaded and passed to a
 * caller-supplied callback. Connect runs the read sequence inside a modal CommunicationDialog. On
 * success it stores the instrument in Model, raises ModelChanged, records any firmware update in
 * FwUpdateInfo, and then calls ListStorage. ShowProjects, ShowAutotests, OpenMainForm and
 * OpenAutotestForm must be set before the form is shown, because they are read only during listing
 * and opening. Each listing and each download builds its own aggregator on the loaded connection
 * and disposes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.StorageBlocks;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Main.Communication;
using Manager.Main.Updating;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.Communication
{
    /// <summary>
    /// Connects to the instrument, names it, and lists the projects and autotests that it keeps;
    /// the one the user opens is downloaded and handed to the window that shows it.
    /// </summary>
    public class ConnectForm : XtraForm
    {
        /// <summary>
        /// Hands the instrument read by Connect to ModelChanged subscribers, typed as object so
        /// callers cast it themselves.
        /// </summary>
        public class ModelChangedEventArgs : EventArgs
        {
            public ModelChangedEventArgs(object data)
            {
                Data = data;
            }

            /// <summary>
            /// The instrument read from the connection.
            /// </summary>
            public object Data { get; }
        }

        private readonly LabelControl instrumentLabel = new LabelControl();
        private readonly ListBoxControl storageList = new ListBoxControl();
        private readonly SimpleButton btnOpen = new SimpleButton();
        private readonly SimpleButton btnClose = new SimpleButton();

        public event EventHandler<ModelChangedEventArgs> ModelChanged;

        /// <summary>
        /// Builds the layout in code. The Close button has DialogResult.Cancel and is also the
        /// form's CancelButton, so both a click and Escape close the dialog without running any
        /// handler of this class.
        /// </summary>
        public ConnectForm()
        {
            Text = Resources.ConnectedWith;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 360);

            instrumentLabel.Dock = DockStyle.Top;
            instrumentLabel.Padding = new Padding(6);
            storageList.Dock = DockStyle.Top;
            storageList.Height = 280;
            // A double-click and the Open button go through the same method, so both behave the
            // same way and both ignore a click with nothing selected.
            storageList.DoubleClick += (sender, e) => OpenSelected();
            btnOpen.Text = Resources.Open;
            btnOpen.Location = new Point(244, 326);
            btnOpen.Click += (sender, e) => OpenSelected();
            btnClose.Text = Resources.Close;
            btnClose.Location = new Point(330, 326);
            btnClose.DialogResult = DialogResult.Cancel;

            // The order of adding matters for docking: the control added later sits lower in the
            // z-order and docks first, so instrumentLabel takes the top edge and the 280-pixel
            // list docks directly below it.
            Controls.Add(storageList);
            Controls.Add(instrumentLabel);
            Controls.Add(btnOpen);
            Controls.Add(btnClose);
            CancelButton = btnClose;
        }

        /// <summary>
        /// Projects on the instrument are listed.
        /// </summary>
        public bool ShowProjects { get; set; }

        /// <summary>
        /// Autotests on the instrument are listed.
        /// </summary>
        public bool ShowAutotests { get; set; }

        /// <summary>
        /// The instrument last read; null until the connection is made.
        /// </summary>
        public object Model { get; set; }

        /// <summary>
        /// Opens a downloaded autotest, given its file path.
        /// </summary>
        public Func<object, int> OpenAutotestForm { get; set; }

        /// <summary>
        /// Opens a downloaded project, given its data.
        /// </summary>
        public Func<object, int> OpenMainForm { get; set; }

        /// <summary>
        /// A newer firmware found for the connected instrument, else null.
        /// </summary>
        public FwUpdateInfo FwUpdateInfo { get; private set; }

        /// <summary>
        /// Connect runs only after base.OnShown, so the form is already visible and can own the
        /// modal communication dialog. Running it here instead of in the constructor means it runs
        /// once, on first display.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Connect();
        }

        /// <summary>
        /// The read sequence runs while the dialog is modal; its result is read only after the
        /// dialog closes. A null InstrumentData closes this form at once, so nothing is listed and
        /// ModelChanged is never raised.
        /// </summary>
        private void Connect()
        {
            var sequence = new ReadInstrumentDataSequence(Resources.ReadingInstrumentData);
            using (var dialog = new CommunicationDialog(sequence))
            {
                dialog.ShowDialog(this);
            }

            var instrument = sequence.InstrumentData;
            if (instrument == null)
            {
                Close();
                return;
            }

            Model = instrument;
            // The label reads, for example, the ConnectedWith text, a space, the instrument name,
            // then the serial number in parentheses.
            instrumentLabel.Text = Resources.ConnectedWith + " " + instrument.MiName + " (" + instrument.SerialNumber + ")";
            // Subscribers are told about the instrument before the storage list is filled, so they
            // hear about it even if listing fails afterwards.
            ModelChanged?.Invoke(this, new ModelChangedEventArgs(instrument));
            // The null-conditional check covers a sequence that produced no update result; in that
            // case, and when no update was found, FwUpdateInfo stays null.
            if (sequence.UpdateFwNeeded?.FoundUpdate == true)
                FwUpdateInfo = new FwUpdateInfo(instrument, sequence.UpdateFwNeeded.Update);

            ListStorage();
        }

        /// <summary>
        /// Clears the list before reading, so a failed read leaves it empty rather than showing the
        /// previous instrument's entries. The wait cursor stays for as long as the aggregator is in
        /// use.
        /// </summary>
        private void ListStorage()
        {
            storageList.Items.Clear();
            using (new WaitCursor())
            using (var aggregator = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper(null).LoadConnection(), true))
            {
                var blocks = aggregator.GetProjectsAndBackupFilesFromInstrument();
                // A failed read is shown to the user and listing stops; the form stays open with
                // an empty list.
                if (blocks.IsFailed)
                {
                    Prompt.ShowMessageBox(blocks);
                    return;
                }

                // Starts from an empty sequence and appends projects first, then autotests, so
                // projects always come first. With both flags false the list stays empty.
                IEnumerable<object> shown = Enumerable.Empty<object>();
                if (ShowProjects)
                    shown = shown.Concat(blocks.Value.OfType<ProjectStorageBlock>());
                if (ShowAutotests)
                    shown = shown.Concat(blocks.Value.OfType<AutoSequenceStorageBlock>());
                storageList.Items.AddRange(shown.ToArray());
            }
        }

        /// <summary>
        /// Downloads the selected entry into a temporary file and hands it on: a project opens in a
        /// new document, an autotest in the autotest window.
        /// </summary>
        private void OpenSelected()
        {
            // Nothing happens when no entry is selected, for example after a double-click on an
            // empty part of the list.
            var selected = storageList.SelectedItem;
            if (selected == null)
                return;

            try
            {
                using (new WaitCursor())
                using (var aggregator = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper(null).LoadConnection(), true))
                {
                    if (selected is ProjectStorageBlock project)
                    {
                        // Downloads the project in the current language's id, or with -1 when no
                        // current language is set.
                        var file = aggregator.DownloadProject(Constants.CurrentLanguage?.Id ?? -1, project);
                        if (file.IsFailed)
                        {
                            Prompt.ShowMessageBox(file);
                            return;
                        }

                        // Wraps the downloaded zip as project data named after the entry's file
                        // name without extension; for example, a FullName ending in "Plant A.mpx"
                        // gives "Plant A". IsDirty is set to true, so the data counts as changed
                        // from the start.
                        var data = new ListTreeViewData(new ZipFileInfo(file.Value));
                        data.Name = Path.GetFileNameWithoutExtension(project.FullName);
                        data.FileArchiveInfo.IsVirtual = true;
                        data.IsDirty = true;
                        // When OpenMainForm is not set, the download is discarded silently; the
                        // callback's int result is ignored.
                        OpenMainForm?.Invoke(data);
                    }
                    else if (selected is AutoSequenceStorageBlock autotest)
                    {
                        var file = aggregator.DownloadAutoSequence(autotest);
                        if (file.IsFailed)
                        {
                            Prompt.ShowMessageBox(file);
                            return;
                        }

                        // The autotest callback receives the full path of the downloaded file, not
                        // the storage block.
                        OpenAutotestForm?.Invoke(file.Value.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while downloading or opening is logged with the flag set to
                // true; failures returned as results were already reported through Prompt above.
                MLogger.WriteError("Error opening from the instrument", ex, true);
            }
        }
    }
}
