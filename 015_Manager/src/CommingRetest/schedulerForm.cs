/*
 * Lists retest entries from a local SQLite database in a read-only grid, filtered by a date range
 * and the current region, and lets the user open the source archives, merge selected entries into
 * new documents, print, or export to PDF. Load sets the default range with isLoading set so the
 * date handlers stay quiet, then GenerateEvents queries and binds once; afterwards every date
 * change re-runs that query. Reload clears both tables and runs SchedulerStarter, whose static
 * Started and Finished events show the marquee, block closing, and finally re-query and re-enable
 * the ribbon. The SQLite connection is created in Load, opened on demand and closed in FormClosed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Printing;
using DevExpress.XtraGrid.Views.Grid.EditForm.Helpers;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using CustomColumnDisplayTextEventArgs = DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.Properties;
using Manager.Util;
using Manager.WindowsComponents;
using SchedulerDataLayer;
using static Manager.AppUtility.DealerSpecificPropertiesBase;

namespace Manager.CommingRetest
{
    public partial class schedulerForm : RibbonForm
    {
        /// <summary>
        /// Dealer-specific settings, read once when the form is built; the constructor takes the
        /// window icon from them.
        /// </summary>
        private readonly DealerSpecificPropertiesBase dealerSpecificProperties = Current;

        /// <summary>
        /// Host window: every document this form opens or creates goes through its
        /// AddNewMDIAndOpen.
        /// </summary>
        private MainForm mainForm;

        /// <summary>
        /// Created in SchedForm_Load rather than in the constructor, so GenerateEvents and
        /// sqlDelete must not run before Load; both open its connection only if it is not already
        /// open.
        /// </summary>
        private SqliteConnector sqliteConnector;

        /// <summary>
        /// Memo editor that Load assigns to every grid column so long cell text wraps, together
        /// with RowAutoHeight set in InitializeComponent.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit _RepositoryItemMemoEdit;

        /// <summary>
        /// Widest allowed filter span; both date handlers pull the other end back to this many
        /// months from the edited one when it is exceeded.
        /// </summary>
        private int maxIntervalInMonths = 48;
        /// <summary>
        /// True while Load writes the two date editors, so their EditValueChanged handlers return
        /// without checking or querying.
        /// </summary>
        private bool isLoading;

        private delegate void MarqueProgressBarStoppedDelegate(bool stopped);

        public schedulerForm(MainForm _mainForm)
        {
            // With a null main form the constructor returns before InitializeComponent, leaving no
            // controls and no scheduler subscriptions.
            if (_mainForm == null)
                return;
            InitializeComponent();
            Icon = dealerSpecificProperties.DealerIcon;
            this.mainForm = _mainForm;
            this.ribbon.ShowFullScreenButton = DevExpress.Utils.DefaultBoolean.False;

            // These are static events, so the handlers are removed in FormClosed; otherwise the
            // scheduler would keep a reference to the closed form and call into its controls.
            SchedulerStarter.Started += Starter_Started;
            SchedulerStarter.Finished += Starter_Finished;
        }

        private void SchedForm_Load(object sender, System.EventArgs e)
        {
            using (new Manager.WindowsComponents.WaitCursor())
            {
                try
                {
                    this.SetMarqueProgressBarRunning(true);

                    this.sqliteConnector = new SqliteConnector();

                    // Default range runs from today to the same day next month, both at midnight.
                    this.isLoading = true;
                    this.dateFrom.EditValue = DateTime.Today.Date;
                    this.dateTo.EditValue = DateTime.Today.AddMonths(1).Date;
                    // Each editor or label is placed 5 pixels right of the previous control, so
                    // labels whose text width differs do not overlap the editors.
                    this.dateFrom.Left = lblFrom.Right + 5;
                    this.lblTo.Left = dateFrom.Right + 5;
                    this.dateTo.Left = lblTo.Right + 5;
                    this.isLoading = false;

                    // The single initial query runs only after both dates are set and isLoading is
                    // cleared.
                    this.GenerateEvents();
                    this.SetMarqueProgressBarRunning(false);

                    // An empty menu replaces the editors' default right-click menu; adding it to
                    // components ties its disposal to the form.
                    ContextMenu contextMenu = new ContextMenu();
                    this.components.Add(contextMenu);
                    this.dateFrom.Properties.ContextMenu = contextMenu;
                    this.dateTo.Properties.ContextMenu = contextMenu;

                    this._RepositoryItemMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
                    _RepositoryItemMemoEdit.WordWrap = true;
                    gridControl1.RepositoryItems.Add(this._RepositoryItemMemoEdit);
                    // Begin/EndDataUpdate bracket the column changes so the view refreshes once
                    // instead of per column.
                    this.gridControl1.MainView.BeginDataUpdate();
                    foreach (DevExpress.XtraGrid.Columns.GridColumn item in this.gridView1.Columns)
                    {
                        item.ColumnEdit = this._RepositoryItemMemoEdit;
                        item.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
                    }
                    this.gridControl1.MainView.EndDataUpdate(); 
                }
                catch (Exception ex)
                {
                    // Clears the flag so the date handlers work again, then rethrows, so the
                    // failure leaves Load.
                    this.isLoading = false;
                    throw;
                }
           }
        }

        /// <summary>
        /// Reads the visible retest rows in the date range for the current region, joined with
        /// their file path, and binds them to the grid or shows the no-retests label. It can be
        /// called off the UI thread, for example from Starter_Finished, hence the InvokeRequired
        /// branch.
        /// </summary>
        private void GenerateEvents()
        {
            using (new WaitCursor())
            {
                try
                {
                    // The connection stays open after the query and is reused by later calls.
                    if (this.sqliteConnector.SqliteConnection.State != System.Data.ConnectionState.Open)
                    {
                        this.sqliteConnector.SqliteConnection.Open();
                    }

                    this.gridControl1.SuspendLayout();

                    // Both range ends are inclusive, and only rows whose file exists in Files are
                    // returned because of the inner join.
                    string _query = "select RetestDates.Caption, RetestDates.AppID, RetestDates.Location, RetestDates.RetestDate, RetestDates.TestDate, RetestDates.SOUniqueId,  " +
                                    "Files.FullPath, Files.ModifiedDate from RetestDates Join Files On RetestDates.FileId=Files.Id WHERE Visible='1' AND RetestDate >= @dateFrom" +
                                    " AND RetestDate <= @dateTo" +
                                    "  AND RegionId LIKE @regionId";

                    SQLiteCommand command = new SQLiteCommand(_query, this.sqliteConnector.SqliteConnection);
                    // Dates are passed as text, so the bound includes the editors' time part; with
                    // the midnight values Load sets, a stored value later on the dateTo day
                    // compares greater than the upper bound.
                    command.Parameters.AddWithValue("@dateFrom", this.dateFrom.DateTime.ToString("yyyy-MM-ddTHH:mm:ss"));
                    command.Parameters.AddWithValue("@dateTo", this.dateTo.DateTime.ToString("yyyy-MM-ddTHH:mm:ss"));
                    // Takes only the first character of the region Id and appends a wildcard, so
                    // an Id of 42 yields "4%", matching any RegionId starting with 4.
                    command.Parameters.AddWithValue("@regionId", Constants.CurrentRegion.Id.ToString()[0] + "%");

                    DataTable dt = new DataTable();
                    // The reader's key columns (a file's path) repeat in the joined rows, so the
                    // table is loaded without their constraints.
                    new DataSet { EnforceConstraints = false }.Tables.Add(dt);
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        dt.Load(reader);
                    }
                    // Disposed after the reader's using block has closed the reader.
                    command.Dispose();

                     // HasRows is read once into a local so the UI-thread lambdas below all see
                     // the same value as the table they bind.
                     bool hasRows = dt.Rows.Count > 0;
                     // Off the UI thread each control update is marshalled with Invoke; the
                     // DataTable itself was filled on the calling thread.
                     if (this.gridControl1.InvokeRequired)
                     {
                         this.gridControl1.Invoke(new EventHandler((a, b) =>
                         {
                             if (hasRows)
                             {
                                 this.gridControl1.Visible = true;
                                 this.gridControl1.DataSource = dt;
                             }
                             else
                                 this.gridControl1.Visible = false;
                         }));

                         this.lblNoRetests.Invoke(new EventHandler((a, b) =>
                         {
                             this.lblNoRetests.Visible = !hasRows;
                         }));
                         this.ribbon.Invoke(new EventHandler((a, b) =>
                         {
                             this.btnCreateSolrerel.Enabled = hasRows;
                             this.btnOpenFile.Enabled = this.gridView1.SelectedRowsCount > 0 & hasRows;
                             this.btnPrintPreview.Enabled = hasRows;
                             this.btnPrint.Enabled = hasRows;
                             this.btnToPDF.Enabled = hasRows;
                         }));
                    }
                    else
                    {
                        // With no rows the previous DataSource is kept but the grid is hidden and
                        // the label shown instead.
                        if (hasRows)
                            this.gridControl1.DataSource = dt;
                        this.gridControl1.Visible = hasRows;
                        this.lblNoRetests.Visible = !hasRows;
                        this.btnCreateSolrerel.Enabled = hasRows;
                        // Open File needs both a current selection and a non-empty result.
                        this.btnOpenFile.Enabled = this.gridView1.SelectedRowsCount > 0 & hasRows;
                        this.btnPrintPreview.Enabled = hasRows;
                        this.btnPrint.Enabled = hasRows;
                        this.btnToPDF.Enabled = hasRows;
                    }

                    this.gridControl1.ResumeLayout();
                }
                catch (Exception ex)
                {
                    // Any failure is logged and shown as a locked-database warning, and the grid
                    // keeps its previous state.
                    MLogger.WriteError("Creating events", ex, true);
                    Prompt.ShowMessageBoxWarning(ResourceDealer.Properties.ErrorMessages.DatabaseLocked);
                }
            }
        }

        /// <summary>
        /// Builds one new document per database region from the selected rows. Each distinct
        /// FullPath is loaded once and cached in masterTVDs with its tree form; each row's
        /// SOUniqueId node is copied, with empty children and images, into its region's document.
        /// Example: two rows from file A in region 1 and one from file B in region 2 load A and B
        /// once each and open two documents numbered 1 and 2.
        /// </summary>
        private void CreateSOLRERELFile(object sender, System.EventArgs e)
        {
            List<Tuple<string, ListTreeViewData, RecursiveTreeViewdataCollection>> masterTVDs = new List<Tuple<string, ListTreeViewData, RecursiveTreeViewdataCollection>>();
            List<Tuple<int, ListTreeViewData>> regionTVDs = new List<Tuple<int, ListTreeViewData>>();
            Tuple<int, ListTreeViewData> regionTVD = null;

            // Negative handles are group rows, since the view groups one column; only data rows
            // are used.
            IEnumerable<int> selRows = this.gridView1.GetSelectedRows().Where(x => x >= 0);

            if (!selRows.Any())
            {
                Prompt.AutoCloseMessageBox(ResourceDealer.Properties.Messages.NoRowIsSelected, 3000);
                return;
            }
            using (new WaitCursor())
            {
                try
                {
                    int newDocumentCount = 0;
                    foreach (int selRow in selRows)
                    {
                        string filePath = (string)this.gridView1.GetRowCellValue(selRow, "FullPath");
                        string soId = (string)this.gridView1.GetRowCellValue(selRow, "SOUniqueId");

                        if (!masterTVDs.Any(x => x.Item1.Equals(filePath)))
                        {
                            ZipFileInfo masterZipFI = new ZipFileInfo(new System.IO.FileInfo(filePath));
                            ListTreeViewData masterTVD = new ListTreeViewData(masterZipFI);

                            // Region documents are keyed by the integer RegionHelper returns for
                            // the archive header's region.
                            regionTVD = regionTVDs.FirstOrDefault(x => x.Item1 == RegionHelper.GetRegionValue(masterTVD.Header.DatabaseRegion));
                            if (regionTVD == null)
                            {
                                // The counter only grows when a new region document is made, so
                                // document numbers follow first appearance of each region.
                                newDocumentCount++;
                                regionTVD = new Tuple<int, ListTreeViewData>(RegionHelper.GetRegionValue(masterTVD.Header.DatabaseRegion), DatasourceHelper.NewDatasource(true));
                                regionTVD.Item2.Header = new Header(masterTVD.Header.DatabaseRegion);
                                regionTVD.Item2.Name = ResourceDealer.Properties.Resources.NewDocument + " " + newDocumentCount.ToString();
                                regionTVDs.Add(regionTVD);
                            }

                            // The flat data is converted to a tree so the row's node can be found
                            // by id with FindById.
                            RecursiveTreeViewdataCollection copy =
                            RecursiveTreeViewData.FlatObjectsToRecursiveObjects(masterTVD);



                            masterTVDs.Add(new Tuple<string, ListTreeViewData, RecursiveTreeViewdataCollection>(filePath, masterTVD,
                                copy));
                        }

                        RecursiveTreeViewdataCollection masterTVD1 = masterTVDs.FirstOrDefault(x => x.Item1.Equals(filePath))?.Item3;

                        // A row whose SOUniqueId is not in its archive is skipped without a
                        // message.
                        RecursiveTreeViewData item = masterTVD1?.FindById(soId);

                        if (item != null)
                        {
                            // Looked up again here because regionTVD may still point at the
                            // document of another region from an earlier row when this row's file
                            // was already cached.
                            regionTVD = regionTVDs.First(x => x.Item1 == RegionHelper.GetRegionValue(masterTVDs.First(y => y.Item1.Equals(filePath)).Item2.Header.DatabaseRegion));
                            ListTreeViewDataMask masterMask = new ListTreeViewDataMask(regionTVD.Item2);
                            // The mask writes into the region document; images are copied from
                            // this row's source archive.
                            masterMask.AddRecursiveTreeViewDataAndCopyEmptyChildreen(item);

                            masterMask.CopyImagesFromZipFile(masterTVDs.FirstOrDefault(x => x.Item1.Equals(filePath))?.Item2);
                        }
                    }


                    foreach (Tuple<int, ListTreeViewData> rTVD in regionTVDs)
                    {
                        // GetTempFileName returns a rooted path, so Combine yields that path
                        // unchanged; the document is saved there, marked virtual and opened in the
                        // main window.
                        rTVD.Item2.FileArchiveInfo.SaveToFile(Path.Combine(Path.GetTempPath(), Path.GetTempFileName()));
                        rTVD.Item2.FileArchiveInfo.IsVirtual = true;
                        this.mainForm.AddNewMDIAndOpen(rTVD.Item2);
                    }

                    // Source archives are disposed only after every row has been copied, since the
                    // image copy reads them inside the loop.
                    foreach (Tuple<string, ListTreeViewData, RecursiveTreeViewdataCollection> tvds in masterTVDs)
                    {
                        tvds.Item2.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged; documents already opened in the main window stay open.
                    MLogger.WriteError("Error creating file from schediler events", ex, true);
                }
            }
        }

        /// <summary>
        /// Opens the archive of each selected row in its own window and focuses the row's node by
        /// SOUniqueId. Two rows from the same file open two windows. More than five selected rows
        /// are cut to the first five after a notice; with seven selected, five windows open.
        /// </summary>
        private void OpenFile()
        {
            IEnumerable<int> selRows = this.gridView1.GetSelectedRows().Where(x => x >= 0);

            if (selRows.Count() == 0)
            {
                Prompt.AutoCloseMessageBox(ResourceDealer.Properties.Messages.NoRowIsSelected, 3000);
                return;
            }
            if (selRows.Count() > 5)
            {
                Prompt.AutoCloseMessageBox(string.Format(ResourceDealer.Properties.Messages.OnlyFirstItemsWillBeUsed, 5), 3000);
                selRows = selRows.Take(5);
            }

            using (new WaitCursor())
            {
                try
                {
                    foreach (int selRow in selRows)
                    {
                        string filePath = (string)this.gridView1.GetRowCellValue(selRow, "FullPath");
                        string soId = (string)this.gridView1.GetRowCellValue(selRow, "SOUniqueId");


                        ListTreeViewData tvd = new ListTreeViewData(new ZipFileInfo(new System.IO.FileInfo(filePath)));
                        // A freshly loaded archive starts unmodified.
                        tvd.IsDirty = false;

                        BaseBrowser browser = this.mainForm.AddNewMDIAndOpen(tvd, true);
                        browser.Focus();
                        // Focuses the node and then calls the browser's focus-change handler
                        // directly with the same node.
                        browser.GetTreeList().SetFocusedNode(browser.GetTreeList().FindNodeByKeyID(soId));
                        browser.treeList1_FocusedNodeChanged(browser.GetTreeList().FindNodeByKeyID(soId));
                    }
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error Open file in scheduler form ", ex, true);
                }
            }
        }

        private void btnCreateSolrerel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // CreateSOLRERELFile ignores its arguments, so nulls are passed.
            this.CreateSOLRERELFile(null, null);
        }

        private void btnReload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (new WaitCursor())
            {
                // Ribbon and date editors are disabled first; Starter_Finished re-enables them.
                this.EnableRibbon(false);

                // Waits up to 3000 ms for the scheduler's shared sem; on timeout a locked-database
                // warning is shown and no reload happens.
                if (!SchedulerStarter.sem.Wait(3000))
                {
                    Prompt.ShowMessageBoxWarning(ResourceDealer.Properties.ErrorMessages.DatabaseLocked + Environment.NewLine + ResourceDealer.Properties.Messages.TryAgainLater);
                    return;
                }
                // Released right away, so the wait only checks that it could be taken.
                SchedulerStarter.sem.Release();

                this.SetMarqueProgressBarRunning(true);

                // Both tables and the grid source are cleared before the scheduler runs; the
                // re-query happens in Starter_Finished.
                this.sqlDelete();

                using (SchedulerStarter starter = new SchedulerStarter())
                {
                    starter.StartScheduler();
                }
            }
        }

        /// <summary>
        /// While the scheduler runs, the disabled Close button also makes FormClosing cancel any
        /// close.
        /// </summary>
        private void Starter_Started(object sender, EventArgs e)
        {
            this.SetMarqueProgressBarRunning(true);
            this.btnClose.Enabled = false;
        }

        /// <summary>
        /// Re-queries the grid, then hides the marquee and re-enables closing, ribbon and date
        /// editors.
        /// </summary>
        private void Starter_Finished(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                this.GenerateEvents();
            }

            this.SetMarqueProgressBarRunning(false);
            this.btnClose.Enabled = true;
            this.EnableRibbon(true);
        }

        private delegate void EnableRibbonDelegate(bool enable);
        /// <summary>
        /// Off the UI thread it re-invokes itself through Invoke and returns, so the control
        /// changes always run on the UI thread.
        /// </summary>
        private void EnableRibbon(bool enable)
        {
            if (InvokeRequired)
            {
                Invoke(new EnableRibbonDelegate(EnableRibbon), enable);
                return;
            }
            this.ribbon.Enabled = enable;
            this.dateFrom.Enabled = enable;
            this.dateTo.Enabled = enable;
        }

        /// <summary>
        /// Same marshalling pattern; shows the status-bar marquee and runs its animation when
        /// running is true, hides and stops it otherwise.
        /// </summary>
        private void SetMarqueProgressBarRunning(bool running)
        {
            if (this.InvokeRequired)
            {
                Invoke(new MarqueProgressBarStoppedDelegate(this.SetMarqueProgressBarRunning), running);
                return;
            }

            if (!running)
            {
                this.marqueeBarEdit.Visibility = BarItemVisibility.Never;
            }
            else
            {
                this.marqueeBarEdit.Visibility = BarItemVisibility.Always;
            }
            (this.marqueeBarEdit.Edit as RepositoryItemMarqueeProgressBar).Stopped = !running;
        }

        private void btnClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Close is cancelled by FormClosing while the button is disabled.
            this.Close();
        }


        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            IEnumerable<int> selRows = (sender as GridView).GetSelectedRows().Where(x => x >= 0);
            // Nothing happens when only group rows are selected.
            if (!selRows.Any()) return;
            this.OpenFile();
        }

        private void btnOpenFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.OpenFile();
        }


        /// <summary>
        /// When dateFrom moves past dateTo, or dateTo lies more than 48 months after it, dateTo is
        /// set to dateFrom plus 48 months and both messages can appear. Setting dateTo fires
        /// dateTo_EditValueChanged, which checks again and queries before this handler's own query
        /// runs.
        /// </summary>
        private void dateFrom_EditValueChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            bool setDateTo = false;
            if (this.dateFrom.DateTime > this.dateTo.DateTime)
            {
                Prompt.ShowMessageBoxCheck("TooLongDateFilterInterval", ResourceDealer.Properties.Messages.DateIntervalIsWrong, ResourceDealer.Properties.Resources.InfoCaption, false);
                setDateTo = true;
            }
            // Compare returns -1 when dateFrom plus 48 months is earlier than dateTo, that is when
            // the span is too long.
            if (DateTime.Compare(new DateTime(this.dateFrom.DateTime.Ticks).AddMonths(this.maxIntervalInMonths), this.dateTo.DateTime) == -1)
            {
                Prompt.ShowMessageBoxCheck("TooLongDateFilterInterval", string.Format(ResourceDealer.Properties.Messages.TooLongDateFilterInterval, this.maxIntervalInMonths), ResourceDealer.Properties.Resources.InfoCaption, false);
                setDateTo = true;
            }
            if (setDateTo)
                dateTo.EditValue = new DateTime(dateFrom.DateTime.Ticks).AddMonths(this.maxIntervalInMonths);
            using (new WaitCursor())
            {
                GenerateEvents();
            }
        }

        /// <summary>
        /// Mirror of the dateFrom handler: on a reversed or too-long range dateFrom is set to
        /// dateTo minus 48 months, which fires dateFrom_EditValueChanged and its query first.
        /// </summary>
        private void dateTo_EditValueChanged(object sender, EventArgs e)
        {
            bool setDateFrom = false;
            if (this.isLoading)
                return;
            if (this.dateFrom.DateTime > this.dateTo.DateTime)
            {
                Prompt.ShowMessageBoxCheck("TooLongDateFilterInterval", ResourceDealer.Properties.Messages.DateIntervalIsWrong, ResourceDealer.Properties.Resources.InfoCaption, false);
                setDateFrom = true;
            }
            if (DateTime.Compare(new DateTime(this.dateFrom.DateTime.Ticks).AddMonths(this.maxIntervalInMonths), this.dateTo.DateTime) == -1)
            {
                Prompt.ShowMessageBoxCheck("TooLongDateFilterInterval", string.Format(ResourceDealer.Properties.Messages.TooLongDateFilterInterval, this.maxIntervalInMonths), ResourceDealer.Properties.Resources.InfoCaption, false);
                setDateFrom = true;
            }
            if (setDateFrom)
                this.dateFrom.EditValue = new DateTime(this.dateTo.DateTime.Ticks).AddMonths(-this.maxIntervalInMonths);
            using (new WaitCursor())
            {
                GenerateEvents();
            }
        }

        private void gridControl1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void btnDeleteAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Clears the tables only after the user confirms the question.
            if (Prompt.ShowMessageBoxQuestion(ResourceDealer.Properties.Messages.DeleteAllItems))
            {
                this.sqlDelete();
            }
        }

        /// <summary>
        /// Deletes every row of Files and RetestDates in one transaction held on the connector; the
        /// grid source is cleared only after the commit. On SQLiteException the transaction is
        /// rolled back, a failed rollback is ignored, and the transaction is disposed; other
        /// exception types propagate.
        /// </summary>
        private void sqlDelete()
        {
            try
            {
                if (this.sqliteConnector.SqliteConnection.State != System.Data.ConnectionState.Open)
                {
                    this.sqliteConnector.SqliteConnection.Open();
                }

                this.sqliteConnector.Transaction = this.sqliteConnector.SqliteConnection.BeginTransaction();
                this.sqliteConnector.ExecuteNonQuery("Delete from Files");
                this.sqliteConnector.ExecuteNonQuery("Delete from RetestDates");
                this.sqliteConnector.Transaction.Commit();
                this.gridControl1.DataSource = null;
            }
            catch (SQLiteException ex)
            {
                if (this.sqliteConnector.Transaction != null)
                {
                    try
                    {
                        this.sqliteConnector.Transaction.Rollback();
                    }
                    catch (SQLiteException)
                    {

                    }
                    finally
                    {
                        this.sqliteConnector.Transaction.Dispose();
                    }
                }
            }
        }

        private void schedulerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while a scheduler run has the Close button disabled.
            if (!this.btnClose.Enabled)
            {
                e.Cancel = true;
            }
        }

        private void schedulerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detaches from the static scheduler events and closes the connection Load created.
            SchedulerStarter.Finished -= Starter_Finished;
            SchedulerStarter.Started -= Starter_Started;
            this.sqliteConnector.SqliteConnection.Close();
        }

        private void gridView1_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            // A right click on a data row opens the menu with Open, Create and Reload at the click
            // point, converted from grid to screen coordinates.
            if (e.Button == MouseButtons.Right && e.HitInfo.InDataRow)
            {
                this.popupMenu1.ShowPopup(this.gridControl1.PointToScreen(e.Location));
            }
        }

        private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {

            if (e.Column == this.colTestDate)
            {
                // A missing test date or DateTime.MinValue shows as an empty cell instead of a
                // date.
                if ((e.Value == null) || ((DateTime)e.Value == DateTime.MinValue))
                {
                    e.DisplayText = "";
                }
            }
        }

        private void date_KeyUp(object sender, KeyEventArgs e)
        {
            DateEdit datePicker = sender as DateEdit;
            // Enter commits the typed date through validation, which raises EditValueChanged and
            // its range checks and query.
            if (e.KeyCode == Keys.Return)
            {
                datePicker.DoValidate();
            }
        }

        /// <summary>
        /// Wired to the Print Preview button in InitializeComponent.
        /// </summary>
        private void btnToPDF_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowGridPreview(gridControl1);
        }

        /// <summary>
        /// Shows the ribbon print preview when the grid reports that printing is available,
        /// otherwise an error box.
        /// </summary>
        void ShowGridPreview(GridControl grid)
        {
            //Check whether the GridControl can be previewed.
            if (!grid.IsPrintingAvailable)
            {
                MessageBox.Show("The 'DevExpress.XtraPrinting' library is not found", "Error");
                return;
            }

            grid.ShowRibbonPrintPreview();
        }

        private void gridView1_PrintInitialize(object sender, PrintInitializeEventArgs e)
        {
            // Hands the grid's printing system to the shared print helper each time a print
            // starts.
            DevHelper.PrintHelper.SetPrintingCommand(e.PrintingSystem as PrintingSystemBase);
        }

        private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            // Turns off the ribbon's right-click customization menu.
            e.ShowCustomizationMenu = false;
        }

        /// <summary>
        /// Wired to the Print button in InitializeComponent; opens the print dialog after the same
        /// availability check as the preview.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!gridControl1.IsPrintingAvailable)
            {
                MessageBox.Show("The 'DevExpress.XtraPrinting' library is not found", "Error");
                return;
            }

            // Opens the Print dialog.
            gridControl1.PrintDialog();
        }

        /// <summary>
        /// Wired to the PDF button in InitializeComponent. The suggested name is the form caption
        /// with asterisks removed, and the file goes to the default folder unless the user changes
        /// it.
        /// </summary>
        private void btnToPDF_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            try
            {
                using (XtraSaveFileDialog dialog = new XtraSaveFileDialog())
                {
                    dialog.DefaultExt = ".pdf";
                    dialog.AddExtension = true;
                    dialog.Filter = string.Format("Pdf files ({0})|*.{0}", "pdf");
                    dialog.FileName = Text.Replace("*", ""); ;
                    dialog.InitialDirectory = CommonData.GetDefaultFolder();
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Adds .pdf unless the trimmed name already ends with it in any letter
                        // case: "report" becomes "report.pdf", "Report.PDF" is kept.
                        var file = new FileInfo(dialog.FileName.Trim().ToLower().EndsWith(".pdf") ? dialog.FileName.Trim() : dialog.FileName.Trim() + ".pdf");

                        using (var ms = new MemoryStream())
                        {
                            // The grid is exported to memory first, then copied from the start
                            // into the file, which File.Create creates or overwrites.
                            this.gridControl1.ExportToPdf(ms);
                            using (FileStream fs = System.IO.File.Create(file.FullName))
                            {
                                ms.Seek(0, SeekOrigin.Begin);
                                ms.CopyTo(fs);
                                fs.Close();
                            }
                        }
                    }
                    
                }
            }
            catch (Exception exception)
            {
                // The exception is written to the console and rethrown to the caller.
                Console.WriteLine(exception);
                throw;
            }
            
        }

        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            GridView view = sender as GridView;
            // Enables Open File whenever any row, group rows included, is selected, without regard
            // to whether the last query returned rows.
            this.btnOpenFile.Enabled = view.SelectedRowsCount > 0;
        }
    }
}
