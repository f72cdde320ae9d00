/*
 * Provides a DevExpress user control for viewing and editing the shared license collection in
 * PomocnikZaDovoljenja.Licenses. A master grid lists instrument licenses by serial number, and a
 * detail grid lists each license's keys. Manual entry and .lic import both go through
 * AddLicenseKey, then StoreLicenses persists the collection and RefreshDataSource redraws the
 * grid. SelectedRowsManager combines checkbox selections across expanded and collapsed masters,
 * and both right-click delete and export read from it. InitializeComponent must run before the
 * manager is created, and the Load handler binds the grid to the shared collection.
 */
using AppUtility.Licenses;
using DevExpress.Data;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using static Manager.AppUtility.ApplicationSettings;
using Manager.Communication;
using Manager.DevHelper.Helper;
using Manager.Main.Communication;
using Manager.Util;
using Manager.WindowsComponents;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Manager.AppUtility.Licenses;
using Manager.Util.Exceptions;

namespace Manager
{
    public class LicenseManager : XtraUserControl
    {
        private readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Tracks child-key selections for gridView1; created in the constructor once the designer
        /// has built the view.
        /// </summary>
        private readonly SelectedRowsManager selectionManager;
        /// <summary>
        /// Row handle under the last right-click, or -1 when the last mouse press missed a row; the
        /// delete menu item acts only when this is not -1.
        /// </summary>
        private int selectedRowHandler = -1;
        /// <summary>
        /// The view, master or detail, that received the last right-click; the delete fallback
        /// removes this view's focused row.
        /// </summary>
        private GridView selectedView;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblInstalledLicenses;
        private DevExpress.XtraGrid.GridControl gridLicenses;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.GroupControl gcAddLicense;
        private DevExpress.XtraEditors.SimpleButton btnAddNewLicense;
        private DevExpress.XtraEditors.LabelControl lblLicenseKey;
        private DevExpress.XtraEditors.LabelControl lblSerial;
        private DevExpress.XtraEditors.TextEdit txtKey;
        private DevExpress.XtraEditors.TextEdit txtSerial;
        private DevExpress.Utils.ImageCollection imageCollection24;
        private DevExpress.XtraGrid.Views.Grid.GridView licenseKeysView;
        private DevExpress.XtraGrid.Columns.GridColumn colKey;
        private DevExpress.XtraGrid.Columns.GridColumn colFeature;
        private DevExpress.XtraGrid.Columns.GridColumn colSerialNumber;
        private DevExpress.XtraEditors.SimpleButton importLicensesButton;
        private DevExpress.XtraEditors.SimpleButton btnSyncLic;
        private DevExpress.Utils.ImageCollection imageCollection16;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem btnDeleteLicense;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.PictureEdit btnStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.SimpleButton exportLicensesButton;

        /// <summary>
        /// Outcome of AddLicenseKey; AddLicense and the import loop each branch on it to choose a
        /// message or count.
        /// </summary>
        private enum AddLicenseKeyResult
        {
            Success = 0,
            AlreadyAdded = 1,
            InvalidKey = 2,
        }

        /// <summary>
        /// Keeps checkbox selections of detail rows while their master rows are collapsed, because
        /// a collapsed master has no detail view to hold a selection. Saved indices are moved into
        /// the detail view when the row expands and read back from it when it collapses.
        /// </summary>
        private class SelectedRowsManager : IDisposable
        {
            /// <summary>
            /// The master view whose expand/collapse events are subscribed; set to null on Dispose
            /// so the handlers are detached only once.
            /// </summary>
            private GridView view;
            /// <summary>
            /// Relation index passed to GetDetailView, taken from the view's default relation at
            /// construction.
            /// </summary>
            private readonly int relationIndex;
            /// <summary>
            /// Maps a master row to the data-source indices of its selected keys; a null value
            /// marks a row whose saved selection was cleared or moved into an expanded detail view.
            /// </summary>
            private readonly Dictionary<int, HashSet<int>> selectedChildRow = new Dictionary<int, HashSet<int>>();

            /// <summary>
            /// Makes a second Dispose call do nothing.
            /// </summary>
            private bool isDisposed;

            /// <summary>
            /// Subscribes to collapse and expand so selections survive the detail view going away
            /// and coming back.
            /// </summary>
            public SelectedRowsManager(GridView view)
            {
                this.view = view;
                this.view.MasterRowCollapsing += this.View_MasterRowCollapsing;
                this.view.MasterRowExpanded += this.View_MasterRowExpanded;
                this.relationIndex = view.DefaultRelationIndex;
            }

            /// <summary>
            /// Returns true as soon as one master row has a selected key, either saved in the
            /// dictionary (collapsed row) or selected in its live detail view (expanded row).
            /// </summary>
            public bool AnySelected()
            {
                var anySelected = false;

                for (int i = 0; i < view.RowCount; i++)
                {
                    var childView = view.GetDetailView(i, this.relationIndex) as GridView;
                    var row = view.GetVisibleRowHandle(i);

                    // No detail view means the row is collapsed, so only the saved set can show a
                    // selection.
                    if (childView == null)
                    {
                        if (this.selectedChildRow.ContainsKey(row) && this.selectedChildRow[row] != null)
                        {
                            anySelected = this.selectedChildRow[row].Any();
                        }

                        if (anySelected)
                        {
                            break;
                        }
                        continue;
                    }

                    if (childView.SelectedRowsCount > 0)
                    {
                        anySelected = true;
                        break;
                    }
                }

                return anySelected;
            }


            /// <summary>
            /// Yields the selected keys lazily in master-row order; callers that change the
            /// collection while iterating first copy the result with ToList, as the delete handler
            /// does.
            /// </summary>
            public IEnumerable<LicenseKey> GetSelectedLicenseKeys()
            {
                for (int i = 0; i < view.RowCount; i++)
                {
                    var childView = view.GetDetailView(i, this.relationIndex) as GridView;
                    var row = view.GetVisibleRowHandle(i);

                    if (childView == null)
                    {
                        if (this.selectedChildRow.ContainsKey(row) && this.selectedChildRow[row] != null)
                        {
                            // Saved values are indices into the master's LicenseKeys list, so the
                            // key is read back by position.
                            var parentRow = (InstrumentLicense)this.view.GetRow(row);

                            foreach (var item in this.selectedChildRow[row])
                            {
                                // Example: a saved set {0, 2} on a license with keys [A, B, C]
                                // yields A and then C.
                                yield return parentRow.LicenseKeys[item];
                            }
                        }
                    }
                    else
                    {
                        // Expanded rows are read straight from the detail view, whose row objects
                        // are LicenseKey instances.
                        foreach (var item in childView.GetSelectedRows())
                        {
                            yield return (LicenseKey)childView.GetRow(item);
                        }
                    }
                }
            }

            /// <summary>
            /// Clears the master selection, all saved child sets and the selection of every open
            /// detail view, leaving AnySelected false.
            /// </summary>
            public void ClearSelection()
            {
                this.view.ClearSelection();
                this.selectedChildRow.Clear();
                for (int i = 0; i < view.RowCount; i++)
                {
                    (this.view.GetDetailView(i, this.relationIndex) as GridView)?.ClearSelection();
                }
            }

            /// <summary>
            /// Copies the master checkbox state down to the keys: open detail views are selected or
            /// cleared directly, and collapsed rows get a saved set instead.
            /// </summary>
            public void UpdateSelection()
            {
                for (int i = 0; i < this.view.RowCount; i++)
                {
                    var selected = this.view.IsRowSelected(i);

                    // An expanded row already has a live detail view, so nothing is saved for it.
                    if (this.view.GetMasterRowExpanded(i))
                    {
                        if (selected)
                        {
                            (this.view.GetDetailView(i, relationIndex) as GridView)?.SelectAll();
                        }
                        else
                        {
                            (this.view.GetDetailView(i, relationIndex) as GridView)?.ClearSelection();
                        }
                        continue;
                    }

                    // A checked collapsed row counts as having every key selected; example: three
                    // keys give the saved set {0, 1, 2}.
                    if (selected)
                    {
                        var masterRow = this.view.GetRow(i) as InstrumentLicense;

                        if(masterRow != null)
                        {
                            var selectedChildRows = new HashSet<int>();
                            for (int j = 0; j < masterRow.LicenseKeys.Count; j++)
                            {
                                selectedChildRows.Add(j);
                            }
                            this.selectedChildRow[i] = selectedChildRows;
                        }
                    }
                    else
                    {
                        // An unchecked row's saved set is nulled rather than removed, which
                        // AnySelected and GetSelectedLicenseKeys both treat as no selection.
                        if (this.selectedChildRow.ContainsKey(i))
                        {
                            this.selectedChildRow[i] = null;
                        }
                    }
                }
            }

            /// <summary>
            /// On expansion, the saved indices for this row are turned back into selections in the
            /// newly created detail view.
            /// </summary>
            private void View_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
            {
                if (!this.selectedChildRow.ContainsKey(e.RowHandle) || this.selectedChildRow[e.RowHandle] == null)
                {
                    return;
                }

                var selectedRows = selectedChildRow[e.RowHandle];
                // The entry is nulled before reselecting, so from now on the live detail view is
                // the only record of this row's selection.
                this.selectedChildRow[e.RowHandle] = null;
                if (!selectedRows.Any())
                {
                    return;
                }

                var view = (sender as GridView)?.GetDetailView(e.RowHandle, this.relationIndex) as GridView;
                if (view == null)
                {
                    return;
                }

                for (int i = 0; i < view.RowCount; i++)
                {
                    var row = view.GetVisibleRowHandle(i);
                    // Matches by data-source index, because visible order in the detail view can
                    // differ from list order.
                    if (selectedRows.Contains(view.GetDataSourceRowIndex(row)))
                    {
                        view.SelectRow(row);
                    }
                }
            }

            /// <summary>
            /// Before the detail view is destroyed, its selected rows are saved as data-source
            /// indices; an empty selection leaves any older entry as it was.
            /// </summary>
            private void View_MasterRowCollapsing(object sender, MasterRowCanExpandEventArgs e)
            {
                var childView = (sender as GridView)?.GetDetailView(e.RowHandle, this.relationIndex) as GridView;

                if(childView == null)
                {
                    return;
                }

                var selectedRows = new HashSet<int>();

                // GetSelectedRows returns view row handles, which are mapped to list positions so
                // they can be restored after expansion.
                childView.GetSelectedRows().ForEach(row => selectedRows.Add(childView.GetDataSourceRowIndex(row)));
                if (selectedRows.Any())
                {
                    this.selectedChildRow[e.RowHandle] = selectedRows;
                }
            }

            /// <summary>
            /// Detaches both event handlers and drops the view; the lock and flag make repeated
            /// calls harmless.
            /// </summary>
            public void Dispose()
            {
                lock(this)
                {
                    if(!isDisposed)
                    {
                        if (this.view != null)
                        {
                            this.view.MasterRowCollapsing -= this.View_MasterRowCollapsing;
                            this.view.MasterRowExpanded -= this.View_MasterRowExpanded;
                            this.view = null;
                        }
                        this.isDisposed = true;
                    }
                }
            }
        }

        /// <summary>
        /// InitializeComponent must come first because it creates gridView1, which the selection
        /// manager subscribes to.
        /// </summary>
        public LicenseManager()
        {
            InitializeComponent();
            this.selectionManager = new SelectedRowsManager(this.gridView1);
        }

        public void HideSyncLicButton()
        {
            btnSyncLic.Visible = false;
        }

        /// <summary>
        /// Does nothing unless both the key and serial boxes have text.
        /// </summary>
        private void btnAddNewLicense_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtKey.Text) ||
                string.IsNullOrEmpty(txtSerial.Text))
            {
                return;
            }

            this.AddLicense(txtSerial.Text, txtKey.Text);
        }

        /// <summary>
        /// Validates and adds one serial/key pair; on success it persists the collection, thanks
        /// the user and clears the input boxes and status icon.
        /// </summary>
        private void AddLicense(string serial, string key)
        {
            // One SysHashRoot instance is used for the whole check and disposed when the add ends.
            using (var syshashRoot = new SysHashRoot())
            {
                try
                {
                    // Serial and key are trimmed here, and AddLicenseKey trims them again before
                    // validating.
                    switch (this.AddLicenseKey(syshashRoot, serial.Trim(), key.Trim()))
                    {
                        case AddLicenseKeyResult.AlreadyAdded:
                            Prompt.ShowMessageBoxError(string.Format(ResourceDealer.Properties.Messages.LicenseAlreadyEntered, serial.Trim()));
                            break;
                        case AddLicenseKeyResult.InvalidKey:
                            Prompt.ShowMessageBoxError(string.Format(ResourceDealer.Properties.Messages.LicensesInvalid, serial.Trim()));
                            break;
                        default:
                            // The collection is persisted only on success, so a rejected or
                            // duplicate key changes nothing on disk.
                            this.StoreLicenses();
                            this.Invoke(new Action(() => { Prompt.ShowMessageBoxInfo(ResourceDealer.Properties.Messages.ThanxForPurchase); }));
                            this.txtKey.Text = string.Empty;
                            this.txtSerial.Text = string.Empty;
                            // An empty 24x24 bitmap blanks the valid/invalid status icon shown
                            // next to the key box.
                            this.btnStatus.Image = new System.Drawing.Bitmap(24, 24);

                            break;
                    }
                }
                catch (MessageBoxException ex)
                {
                    // A MessageBoxException's text is shown and the key text is selected so the
                    // user can retype it; any other exception ends the attempt without a message.
                    Prompt.ShowMessageBoxInfo(ex.Message);
                    this.txtKey.Focus();
                    this.txtKey.Select(0, this.txtKey.Text.Length);
                }
                catch (Exception)
                { }
            }
            // Runs after every outcome, so the grid reflects whatever ended up in the collection.
            this.gridLicenses.RefreshDataSource();
        }

        /// <summary>
        /// Persists the shared license collection; called after add, import and delete.
        /// </summary>
        private void StoreLicenses()
        {
            global::AppUtility.Licenses.PomocnikZaDovoljenja.Licenses.StoreLicenses();
        }

        /// <summary>
        /// Updates the status icon when focus leaves the key box: blank if either box is empty,
        /// image 0 when IsValidKey returns 1, otherwise image 1.
        /// </summary>
        private void txtKey_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtKey.Text) ||
                string.IsNullOrEmpty(txtSerial.Text))
            {
                this.btnStatus.Image = new System.Drawing.Bitmap(24, 24);
                return;
            }

            using (var syshashRoot = new SysHashRoot())
            {
                // Only IsValidKey is consulted here, without the older-key check that
                // AddLicenseKey also tries.
                if (syshashRoot.IsValidKey(this.txtSerial.Text, this.txtKey.Text) == 1)
                {
                    this.btnStatus.Image = imageCollection24.Images[0]; //          base_checkmark_32.png
                }
                else
                {
                    this.btnStatus.Image = imageCollection24.Images[1]; //          delete.png
                }
            }
        }

        /// <summary>
        /// Binds the grid to the shared collection; a failure is only logged, leaving the grid
        /// empty.
        /// </summary>
        private void LicenseManager_Load(object sender, EventArgs e)
        {
            try
            {
                this.gridLicenses.DataSource = global::AppUtility.Licenses.PomocnikZaDovoljenja.Licenses;
            }
            catch
            {
                MLogger.WriteError("Error on Load License Manager");
            }
        }

        /// <summary>
        /// Imports every line of one or more .lic files, counts successful adds, collects serials
        /// of invalid keys, persists once and then reports.
        /// </summary>
        private void ImportLicensesButton_Click(object sender, EventArgs e)
        {
            var invalidLicenses = new StringBuilder();
            string[] fileNames;
            // Multiselect lets several files go into a single import; the dialog starts in the
            // database folder from application settings.
            using (var openFileDialog = new XtraOpenFileDialog { InitialDirectory = ApplicationSettingsPoco.DatabasePathFolder, Filter = "License files (*.lic)|*.lic", Multiselect = true })
            {
                if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                fileNames = openFileDialog.FileNames;
            }

            try
            {
                int addedCount = 0;
                using (var syshashRoot = new SysHashRoot())
                {
                    foreach (var filename in fileNames)
                    {
                        // Each line is expected as serial;key, the same layout
                        // ExportSelectedLiceses writes.
                        foreach (var row in File.ReadAllLines(filename))
                        {
                            // A line without a semicolon makes the index 1 lookup throw, which
                            // jumps to the outer catch; keys added before that stay in memory but
                            // StoreLicenses is skipped.
                            var splittedRow = row.Split(';');
                            var serijska = splittedRow[0].Trim();
                            var kljuc = splittedRow[1].Trim();
                            // Duplicates (AlreadyAdded) are neither counted nor reported as
                            // invalid, so re-importing a file can end with the "none added"
                            // message.
                            var addResult = this.AddLicenseKey(syshashRoot, serijska, kljuc);
                            if (addResult == AddLicenseKeyResult.Success)
                            {
                               addedCount++;
                            }
                            else if (addResult == AddLicenseKeyResult.InvalidKey)
                            {
                                invalidLicenses.AppendLine(serijska.Trim());
                            }
                        }
                    }
                }

                // Persisted once after all files rather than per line.
                this.StoreLicenses();

                // Any invalid serial takes precedence: the error lists them one per line and no
                // success count is shown, even if some keys were added.
                if (invalidLicenses.Length != 0)
                {
                    this.Invoke(new Action(() => { Prompt.ShowMessageBoxError(string.Format(ResourceDealer.Properties.Messages.LicensesInvalid, invalidLicenses)); }));
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        if (addedCount > 0)
                        {
                            // The imported count is shown in a self-closing box, then after a
                            // one-second pause a thank-you prompt follows.
                            AutoCloseMessageBox.ShowInfo(string.Format(ResourceDealer.Properties.Messages.LicensesImported, addedCount));
                            Thread.Sleep(1000);
                            Prompt.ShowMessageBoxInfo(ResourceDealer.Properties.Messages.ThanxForPurchase);
                        }
                        else
                        {
                            Prompt.ShowMessageBoxInfo(ResourceDealer.Properties.Messages.LicensesNotAdded);
                        }
                    }));
                }
            }
            catch
            {
                // Covers dialog-independent failures such as unreadable files or malformed lines.
                this.Invoke(new Action(() => { Prompt.ShowMessageBoxError(ResourceDealer.Properties.ErrorMessages.LicensesImportError); }));
            }

            this.gridLicenses.RefreshDataSource();
        }

        /// <summary>
        /// Decides whether a serial/key pair can be added and adds it to the shared collection as
        /// the string "serial;key".
        /// </summary>
        private AddLicenseKeyResult AddLicenseKey(SysHashRoot syshashRoot, string serijska, string kljuc)
        {
            var key = kljuc.Trim();
            // A result of 1 accepts the key; any other result falls through to the older-format
            // check below.
            if (syshashRoot.IsValidKey(serijska.Trim(), key) != 1)
            {
                // Only keys beginning with "0" or "1" get a second check with IsValidOldKey; every
                // other rejected key is invalid straight away.
                if (key.StartsWith("0") || key.StartsWith("1"))
                {
                    using (var izracunDovoljenj = new IzracunDovoljenj())
                    {
                        if (izracunDovoljenj.IsValidOldKey(serijska.Trim(), kljuc.Trim()) != 1)
                        {
                            return AddLicenseKeyResult.InvalidKey;
                        }
                    }
                }
                else
                {
                    return AddLicenseKeyResult.InvalidKey;
                }
            }

            // Duplicates are detected by key alone, so the same key under a different serial is
            // still reported as AlreadyAdded.
            if (global::AppUtility.Licenses.PomocnikZaDovoljenja.Licenses.ContainsLicenseKey(key))
            {
                return AddLicenseKeyResult.AlreadyAdded;
            }

            // A false result from Add is reported as InvalidKey, the same as a failed validation.
            if (!global::AppUtility.Licenses.PomocnikZaDovoljenja.Licenses.Add(serijska.Trim() + ";" + key))
            {
                return AddLicenseKeyResult.InvalidKey;
            }

            return AddLicenseKeyResult.Success;
        }

        /// <summary>
        /// Runs the sequence named by the SynchronizeLic resource inside a modal communication
        /// dialog, then refreshes the grid; any exception shows a message and is logged.
        /// </summary>
        private void btnSyncLic_Click(object sender, EventArgs e)
        {
            try
            {
                IStepSequence sequence = new ReadInstrumentDataSequence(ResourceDealer.Properties.Resources.SynchronizeLic);
                this.Invoke(new Action(() =>
                {
                    using (CommunicationDialog dialog = new CommunicationDialog(sequence))
                        dialog.ShowDialog();
                }));
            }
            catch
            {
                Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.ErrorSyncLic);
                MLogger.WriteError("Error synchronizing licenses");
            }

            this.gridLicenses.RefreshDataSource();
        }

        #region RightClick

        /// <summary>
        /// Shared by master and detail views: a right-click on a row or empty row stores the view
        /// and row handle and opens the delete popup at the cursor.
        /// </summary>
        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Reset on every press, so a left click or a miss disables delete until the next
            // right-click on a row.
            this.selectedRowHandler = -1;
            if (e.Button == MouseButtons.Right)
            {
                this.selectedView = (GridView)sender;
                GridHitInfo info = this.selectedView.CalcHitInfo(e.X, e.Y);
                if (info.HitTest == GridHitTest.EmptyRow || info.HitTest == GridHitTest.Row)
                {
                    this.selectedRowHandler = info.RowHandle;
                    this.popupMenu1.ShowPopup(this.PointToScreen(e.Location));
                }
            }
        }

        /// <summary>
        /// Removes either every checked key or, when nothing is checked, the focused row of the
        /// right-clicked view, then drops licenses left without keys and persists.
        /// </summary>
        private void btnDeleteLicense_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.selectedRowHandler != -1)
            {
                try
                {
                    // Checked keys take priority; each is removed from its own parent license's
                    // key list.
                    if (this.selectionManager.AnySelected())
                    {
                        // ToList takes the whole selection before removal, because the lazy
                        // enumeration reads the lists being changed.
                        foreach (var license in this.selectionManager.GetSelectedLicenseKeys().ToList())
                        {
                            license.InstrLicense.LicenseKeys.Remove(license);
                        }
                    }
                    else
                    {
                        if (this.selectedView.IsValidRowHandle(this.selectedView.FocusedRowHandle))
                        {
                            this.selectedView.DeleteRow(selectedView.FocusedRowHandle);
                        }
                    }

                    // Walks backwards so RemoveAt does not shift indices that the loop has not
                    // reached yet.
                    for (var licenseIndex = global::AppUtility.Licenses.PomocnikZaDovoljenja.Licenses.Count - 1; licenseIndex >= 0; licenseIndex--)
                    {
                        if (!global::AppUtility.Licenses.PomocnikZaDovoljenja.Licenses[licenseIndex].LicenseKeys.Any())
                        {
                            global::AppUtility.Licenses.PomocnikZaDovoljenja.Licenses.RemoveAt(licenseIndex);
                        }
                    }

                    // Saved selection indices would point at wrong keys after removal, so all
                    // selection state is reset.
                    this.selectionManager.ClearSelection();

                    this.gridLicenses.RefreshDataSource();
                }
                catch
                {
                    MLogger.WriteError("Delete license was not succesfull");
                }

                // Runs even when the removal threw, persisting whatever state the collection
                // reached.
                this.StoreLicenses();
            }
        }
        #endregion

        /// <summary>
        /// Shows keys in groups of five separated by dashes without changing the stored value;
        /// example: ABCDEFGHIJKL becomes ABCDE-FGHIJ-KL.
        /// </summary>
        private void LicenseKeysView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
                if (e.Column.Name.Equals("colKey"))
                {
                    LicenseKey details = (sender as GridView)?.GetRow(e.RowHandle) as LicenseKey;
                    if (details != null)
                    {
                        // The regex appends a dash after each full group of five, and TrimEnd
                        // removes the trailing one left when the length is a multiple of five.
                        e.DisplayText = Regex.Replace(details.Key, @".{5}", "$0-").TrimEnd('-');
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
            }
        }

        /// <summary>
        /// Mirrors detail selection onto the master checkbox of the focused master row: none
        /// selected unchecks it, all selected checks it, and a partial selection leaves it
        /// unchanged.
        /// </summary>
        private void LicenseKeysView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            try
            {
                var childview = sender as GridView;
                var parentView = childview?.ParentView as GridView;
                if (parentView == null)
                {
                    return;
                }

                if (childview.SelectedRowsCount == 0)
                {
                    parentView.UnselectRow(parentView.FocusedRowHandle);
                }
                else if (childview.SelectedRowsCount == childview.RowCount)
                {
                    // Checking the master fires GridView1_SelectionChanged, whose UpdateSelection
                    // selects every key again, which agrees with the full selection that caused
                    // it.
                    parentView.SelectRow(parentView.FocusedRowHandle);
                }

                // Export is enabled only while at least one key is selected anywhere.
                this.exportLicensesButton.Enabled = this.selectionManager.AnySelected();
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
            }
        }

        /// <summary>
        /// Pushes master checkbox changes down to the keys and then updates the export button.
        /// </summary>
        private void GridView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                this.selectionManager.UpdateSelection();
                this.exportLicensesButton.Enabled = this.selectionManager.AnySelected();
            }
            catch (Exception exception)
            {
                this.logger.Error(exception);
            }
        }

        /// <summary>
        /// Writes the selected keys to a chosen .lic file, clears the selection and shows a
        /// self-closing confirmation; failures are only logged.
        /// </summary>
        private void ExportLicensesButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Guards against a click while nothing is selected, even if the button is still
                // enabled.
                if (!this.selectionManager.AnySelected())
                {
                    return;
                }

                using (var saveFileDialog = new XtraSaveFileDialog()
                {
                    Filter = "License files (*.lic)|*.lic",
                    OverwritePrompt = true,
                    AddExtension = true,
                    CheckPathExists = true,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                })
                {
                    // An extra FileOk handler from DialogHelper runs before the dialog closes with
                    // OK.
                    saveFileDialog.FileOk += Manager.DevHelper.Helper.DialogHelper.SaveDialog_FileOk;
                    if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    this.ExportSelectedLiceses(saveFileDialog.FileName);
                    // Cleared only after the file has been written.
                    this.selectionManager.ClearSelection();
                    AutoCloseMessageBox.ShowInfo(ResourceDealer.Properties.Messages.LicensesExported);
                }
            }
            catch (Exception exception)
            {
                this.logger.Error(exception);
            }
        }

        /// <summary>
        /// Writes one "serial;dashed key" line per selected key, replacing the whole file.
        /// </summary>
        private void ExportSelectedLiceses(string filenameWithPath)
        {
            // Also covers an empty name; the exception reaches the caller's catch and is logged.
            if (string.IsNullOrEmpty(filenameWithPath))
            {
                throw new ArgumentNullException(nameof(filenameWithPath));
            }

            var licensesBuilder = new StringBuilder();
            foreach (var license in this.selectionManager.GetSelectedLicenseKeys())
            {
                // Uses the same five-character grouping as the grid display, so exported keys look
                // like the ones on screen.
                string formattedLicense = Regex.Replace(license.Key, @".{5}", "$0-").TrimEnd('-');
                licensesBuilder.AppendLine(license.InstrLicense.SerialNumber + ";" + formattedLicense);
            }
            // WriteAllText creates or overwrites the file; overwriting was already confirmed by
            // the dialog's OverwritePrompt.
            File.WriteAllText(filenameWithPath, licensesBuilder.ToString());
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the bar manager, image
        /// collections and popup menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-level grid: gridView1 lists licenses by SerialNumber, sorted ascending, and
        /// licenseKeysView shows the LicenseKeys relation with Key and FeatureSet.Name columns,
        /// both using checkbox multi-select. It also wires the right-click popup with its delete
        /// item, the status picture, the key/serial editors and all event handlers, and pairs each
        /// BeginInit with an EndInit before layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseManager));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.licenseKeysView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFeature = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridLicenses = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.lblInstalledLicenses = new DevExpress.XtraEditors.LabelControl();
            this.gcAddLicense = new DevExpress.XtraEditors.GroupControl();
            this.exportLicensesButton = new DevExpress.XtraEditors.SimpleButton();
            this.btnStatus = new DevExpress.XtraEditors.PictureEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnDeleteLicense = new DevExpress.XtraBars.BarButtonItem();
            this.importLicensesButton = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddNewLicense = new DevExpress.XtraEditors.SimpleButton();
            this.lblLicenseKey = new DevExpress.XtraEditors.LabelControl();
            this.lblSerial = new DevExpress.XtraEditors.LabelControl();
            this.txtKey = new DevExpress.XtraEditors.TextEdit();
            this.txtSerial = new DevExpress.XtraEditors.TextEdit();
            this.imageCollection24 = new DevExpress.Utils.ImageCollection(this.components);
            this.btnSyncLic = new DevExpress.XtraEditors.SimpleButton();
            this.imageCollection16 = new DevExpress.Utils.ImageCollection(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.licenseKeysView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcAddLicense)).BeginInit();
            this.gcAddLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSerial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // licenseKeysView
            // 
            this.licenseKeysView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKey,
            this.colFeature});
            this.licenseKeysView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.licenseKeysView.GridControl = this.gridLicenses;
            this.licenseKeysView.Name = "licenseKeysView";
            this.licenseKeysView.OptionsBehavior.AutoExpandAllGroups = true;
            this.licenseKeysView.OptionsCustomization.AllowColumnMoving = false;
            this.licenseKeysView.OptionsCustomization.AllowGroup = false;
            this.licenseKeysView.OptionsCustomization.AllowQuickHideColumns = false;
            this.licenseKeysView.OptionsDetail.ShowDetailTabs = false;
            this.licenseKeysView.OptionsMenu.EnableColumnMenu = false;
            this.licenseKeysView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.licenseKeysView.OptionsSelection.MultiSelect = true;
            this.licenseKeysView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.licenseKeysView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.False;
            this.licenseKeysView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.licenseKeysView.OptionsView.ShowGroupPanel = false;
            this.licenseKeysView.OptionsView.ShowIndicator = false;
            this.licenseKeysView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.LicenseKeysView_CustomDrawCell);
            this.licenseKeysView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.LicenseKeysView_SelectionChanged);
            this.licenseKeysView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridView_MouseDown);
            // 
            // colKey
            // 
            resources.ApplyResources(this.colKey, "colKey");
            this.colKey.FieldName = "Key";
            this.colKey.Name = "colKey";
            this.colKey.OptionsColumn.AllowEdit = false;
            this.colKey.OptionsColumn.AllowFocus = false;
            this.colKey.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colKey.OptionsColumn.AllowMove = false;
            this.colKey.OptionsColumn.AllowShowHide = false;
            this.colKey.OptionsColumn.ReadOnly = true;
            // 
            // colFeature
            // 
            resources.ApplyResources(this.colFeature, "colFeature");
            this.colFeature.FieldName = "FeatureSet.Name";
            this.colFeature.Name = "colFeature";
            this.colFeature.OptionsColumn.AllowEdit = false;
            this.colFeature.OptionsColumn.AllowFocus = false;
            this.colFeature.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colFeature.OptionsColumn.AllowShowHide = false;
            this.colFeature.OptionsColumn.ReadOnly = true;
            // 
            // gridLicenses
            // 
            resources.ApplyResources(this.gridLicenses, "gridLicenses");
            this.gridLicenses.Cursor = System.Windows.Forms.Cursors.Default;
            gridLevelNode1.LevelTemplate = this.licenseKeysView;
            gridLevelNode1.RelationName = "LicenseKeys";
            this.gridLicenses.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridLicenses.MainView = this.gridView1;
            this.gridLicenses.Name = "gridLicenses";
            this.gridLicenses.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gridLicenses.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.licenseKeysView});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSerialNumber});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView1.GridControl = this.gridLicenses;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowColumnResizing = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSerialNumber, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.GridView1_SelectionChanged);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridView_MouseDown);
            // 
            // colSerialNumber
            // 
            resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
            this.colSerialNumber.FieldName = "SerialNumber";
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.OptionsColumn.AllowEdit = false;
            this.colSerialNumber.OptionsColumn.AllowFocus = false;
            this.colSerialNumber.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // lblInstalledLicenses
            // 
            resources.ApplyResources(this.lblInstalledLicenses, "lblInstalledLicenses");
            this.lblInstalledLicenses.Name = "lblInstalledLicenses";
            // 
            // gcAddLicense
            // 
            resources.ApplyResources(this.gcAddLicense, "gcAddLicense");
            this.gcAddLicense.Controls.Add(this.exportLicensesButton);
            this.gcAddLicense.Controls.Add(this.btnStatus);
            this.gcAddLicense.Controls.Add(this.importLicensesButton);
            this.gcAddLicense.Controls.Add(this.btnAddNewLicense);
            this.gcAddLicense.Controls.Add(this.lblLicenseKey);
            this.gcAddLicense.Controls.Add(this.lblSerial);
            this.gcAddLicense.Controls.Add(this.txtKey);
            this.gcAddLicense.Controls.Add(this.txtSerial);
            this.gcAddLicense.Name = "gcAddLicense";
            // 
            // exportLicensesButton
            // 
            resources.ApplyResources(this.exportLicensesButton, "exportLicensesButton");
            this.exportLicensesButton.Name = "exportLicensesButton";
            this.exportLicensesButton.Click += new System.EventHandler(this.ExportLicensesButton_Click);
            // 
            // btnStatus
            // 
            resources.ApplyResources(this.btnStatus, "btnStatus");
            this.btnStatus.MenuManager = this.barManager1;
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Properties.AllowFocused = false;
            this.btnStatus.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnStatus.Properties.Appearance.Options.UseBackColor = true;
            this.btnStatus.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnStatus.Properties.NullText = resources.GetString("btnStatus.Properties.NullText");
            this.btnStatus.Properties.ReadOnly = true;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnDeleteLicense});
            this.barManager1.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // btnDeleteLicense
            // 
            resources.ApplyResources(this.btnDeleteLicense, "btnDeleteLicense");
            this.btnDeleteLicense.Id = 0;
            this.btnDeleteLicense.Name = "btnDeleteLicense";
            this.btnDeleteLicense.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteLicense_ItemClick);
            // 
            // importLicensesButton
            // 
            resources.ApplyResources(this.importLicensesButton, "importLicensesButton");
            this.importLicensesButton.Name = "importLicensesButton";
            this.importLicensesButton.Click += new System.EventHandler(this.ImportLicensesButton_Click);
            // 
            // btnAddNewLicense
            // 
            resources.ApplyResources(this.btnAddNewLicense, "btnAddNewLicense");
            this.btnAddNewLicense.Name = "btnAddNewLicense";
            this.btnAddNewLicense.Click += new System.EventHandler(this.btnAddNewLicense_Click);
            // 
            // lblLicenseKey
            // 
            resources.ApplyResources(this.lblLicenseKey, "lblLicenseKey");
            this.lblLicenseKey.Name = "lblLicenseKey";
            // 
            // lblSerial
            // 
            resources.ApplyResources(this.lblSerial, "lblSerial");
            this.lblSerial.Name = "lblSerial";
            // 
            // txtKey
            // 
            this.txtKey.CausesValidation = false;
            resources.ApplyResources(this.txtKey, "txtKey");
            this.txtKey.Name = "txtKey";
            this.txtKey.Leave += new System.EventHandler(this.txtKey_Leave);
            // 
            // txtSerial
            // 
            resources.ApplyResources(this.txtSerial, "txtSerial");
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Properties.Mask.EditMask = resources.GetString("txtSerial.Properties.Mask.EditMask");
            this.txtSerial.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtSerial.Properties.Mask.MaskType")));
            // 
            // imageCollection24
            // 
            resources.ApplyResources(this.imageCollection24, "imageCollection24");
            this.imageCollection24.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection24.ImageStream")));
            this.imageCollection24.Images.SetKeyName(0, "base_checkmark_32.png");
            this.imageCollection24.Images.SetKeyName(1, "delete.png");
            this.imageCollection24.Images.SetKeyName(2, "refresh_16.png");
            // 
            // btnSyncLic
            // 
            resources.ApplyResources(this.btnSyncLic, "btnSyncLic");
            this.btnSyncLic.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnSyncLic.ImageOptions.ImageIndex")));
            this.btnSyncLic.ImageOptions.ImageList = this.imageCollection16;
            this.btnSyncLic.Name = "btnSyncLic";
            this.btnSyncLic.Click += new System.EventHandler(this.btnSyncLic_Click);
            // 
            // imageCollection16
            // 
            this.imageCollection16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection16.ImageStream")));
            this.imageCollection16.Images.SetKeyName(0, "refresh_16.png");
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDeleteLicense)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // LicenseManager
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnSyncLic);
            this.Controls.Add(this.gcAddLicense);
            this.Controls.Add(this.gridLicenses);
            this.Controls.Add(this.lblInstalledLicenses);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "LicenseManager";
            this.Load += new System.EventHandler(this.LicenseManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.licenseKeysView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcAddLicense)).EndInit();
            this.gcAddLicense.ResumeLayout(false);
            this.gcAddLicense.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSerial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
