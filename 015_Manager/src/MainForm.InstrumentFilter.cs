/*
 * Part of the main ribbon window: it handles alert and update clicks, dropped database files,
 * launching a separate database explorer program, the tab icon and tooltip for each browser
 * document, and the instrument filter. The instrument filter flow runs through a grid-based
 * drop-down popup. Opening it loads the profiles for the current region, binds and sizes the grid,
 * and then shows it under the clicked bar item. Picking a row hides the popup and applies the
 * profile, either to the active browser or to the global filter on Constants for the current
 * region. The status bar caption follows the current instrument through
 * SetCurrentInstrumentCaptionToStatusBar. Instruments read from a device dialog go through
 * ApplyInstrumentFilter, which can also switch the current region.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Common;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Ion.Tools.Results;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using Manager.AppUtility.InstrumentFilter;
using IxvoTro.BaseStructures;
using Manager.Controls.Browser;
using Manager.Helpers;
using Manager.Util;
using Manager.WindowsComponents;
using IxvoTro.StructureTranslator.Models;
using ResourceDealer.Properties;

namespace Manager
{
    public partial class MainForm : RibbonForm
    {
        private void OnAlertControlAlertClick(object sender, AlertClickEventArgs e)
        {
            // The alert is closed first, so it does not stay on screen behind the modal about box.
            // Form.Modal is true while the box is shown through ShowDialog, so a second click does
            // not try to open it again.
            e.AlertForm.Close();
            if (!aboutBox.Modal)
            {
                aboutBox.ShowDialog();
            }
        }

        private void RibbonControl_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            // Turns off the ribbon's right-click customization menu every time it would appear.
            e.ShowCustomizationMenu = false;
        }

        private void barItemUpdateAvailable_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!aboutBox.Modal)
            {
                aboutBox.ShowDialog();
            }
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered for any dragged data. Data that is not a file list is then ignored
            // in the drop handler.
            e.Effect = DragDropEffects.Copy;
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // The "FileDrop" format gives the dropped paths as a string array. Anything else,
                // such as dragged text, makes the handler return without doing anything.
                if (!(e.Data.GetData("FileDrop") is string[] fileNames))
                    return;

                const int MaxFiles = 10;

                // With more than MaxFiles paths the user is asked whether to continue. Declining
                // cancels the whole drop. For example, 14 dropped files, once confirmed, open only
                // the first 10 in their dropped order.
                if (fileNames.Length > MaxFiles)
                    if (!Prompt.ShowMessageBoxQuestion(string.Format(Messages.OnlyFirstIFilesWillBeUsed, MaxFiles) +
                                                       Environment.NewLine + Messages.WantToStillContinue))
                        return;

                foreach (var fileName in fileNames.Take(MaxFiles))
                {
                    // An exception from any single file ends the loop, so the files after it are
                    // not opened and the error is only logged.
                    OpenDatabase(fileName, false);
                }
            }
            catch (Exception errD)
            {
                MLogger.WriteError("Error drop on main From", errD, true);
            }
        }

        private void btnExportDD_ItemClick(object sender, ItemClickEventArgs e)
        {
            var text = new StringBuilder();


            try
            {
               
                // Structure objects are sorted by Id, and each one's parameters are sorted by
                // parameter Id. Each output line then reads "Id:Name-->" followed by the
                // comma-terminated parameter Ids.
                var structureObjects = global::InterLayer.InterLayer.IntLayer.StructureObjects.OrderBy(x => x.Id);

                foreach (var structureObject in structureObjects)
                {
                    text.Append($"{structureObject.Id}:{structureObject.Name}-->");

                    var parameters = structureObject.Parameters.OrderBy(x => x.Parameter.Id);

                    foreach (var param in parameters)
                    {
                        text.Append($"{param.Parameter.Id},");
                    }

                    text.AppendLine();
                }
                
                // The relative file name resolves against the process's current working directory,
                // and any existing file there is overwritten.
                File.WriteAllText("test.txt", text.ToString());
            }
            catch (Exception err)
            {
                Console.WriteLine("error ExecuteExporting :" + err.Message);
            }
        }

        

        private void btnOpenPvDbExplorer_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only one instance of the explorer is allowed. If a process with that name is already
            // running, the user is warned and nothing is started.
            System.Diagnostics.Process processByName = System.Diagnostics.Process.GetProcessesByName("Ion.PvDbGui").FirstOrDefault();
            if (processByName != null)
            {

                MessageBox.Show(ResourceDealer.Properties.Messages.ExistingInstance, "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;

            }
            string currentCulture = Thread.CurrentThread.CurrentCulture.Name;
            System.Diagnostics.Process pvDbExplorerProcess = new System.Diagnostics.Process();
            pvDbExplorerProcess.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "PvDbExplorer\\exec\\Ion.PvDbGui.exe";

            string dbPath = AppDomain.CurrentDomain.BaseDirectory + "PvDbExplorer\\exec\\PublicDb\\PvPublicDb.db";
            // Four quoted arguments are passed: the database path, a path segment, a GUID string,
            // and the culture name of the UI thread (for example "de-DE"). The culture lets the
            // explorer start in the same culture.
            var processParams = $"\"{dbPath}\" \"Elsalix/PvDbExplorer/\" \"00000000-0000-0000-0000-000000000000\" \"{currentCulture}\"";
            pvDbExplorerProcess.StartInfo.Arguments = processParams;
            try
            {
                // The process is started on a separate single-threaded-apartment thread. A failure
                // to start is logged on that thread, so it never reaches the catch block below.
                Thread t = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        pvDbExplorerProcess.Start();
                    }
                    catch (Exception errStart)
                    {
                        MLogger.WriteError("Error starting PvDbExplorer", errStart, true);
                    }
                }));
                t.SetApartmentState(ApartmentState.STA);
                // As a foreground thread it keeps the application alive until Start returns, and
                // after that the thread ends.
                t.IsBackground = false;
                t.Start();

                
                DevExpress.XtraSplashScreen.SplashScreenManager.ShowDefaultWaitForm(ResourceDealer.Properties.Resources.PleaseWait, ResourceDealer.Properties.Resources.Loading);

                // BeginInvoke queues the close on the UI thread. It therefore runs only after this
                // handler returns, which includes the WaitForExit below, so the wait form stays
                // visible for up to about three seconds.
                this.BeginInvoke(new Action(() =>
                {

                    if (DevExpress.XtraSplashScreen.SplashScreenManager.Default != null &&
                        DevExpress.XtraSplashScreen.SplashScreenManager.Default.IsSplashFormVisible)
                        DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
                }));
                
                // This blocks the UI thread for at most 3000 ms, or less if the explorer exits
                // sooner.
                pvDbExplorerProcess.WaitForExit(3000);
            }
            catch
            {
                // Only a wait form that is actually visible is closed, so the catch does not act
                // on a splash manager that was never shown.
                if (DevExpress.XtraSplashScreen.SplashScreenManager.Default != null &&
                    DevExpress.XtraSplashScreen.SplashScreenManager.Default.IsSplashFormVisible)
                    DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
            }
        }

        private void DocumentManager1_DocumentActivate(object sender, DocumentEventArgs e)
        {
            // Only documents that host a Browser get an icon update. Other document types are left
            // as they are.
            if (e.Document?.Control is Browser browser)
                UpdateIcon(browser, e.Document);
        }

        public void UpdateIcon(Browser browser, BaseDocument document = null)
        {
            if (browser == null)
                return;
            
            try
            {
                // If the caller does not pass a document, it is found by searching the views for
                // one whose active document hosts this browser. No match leaves baseDocument null,
                // and the type check below then returns.
                var baseDocument = document ?? documentManager1.ViewCollection
                    .Where(a => a.ActiveDocument.Control.Equals(browser))
                    .Select(a => a.ActiveDocument).FirstOrDefault();

                if (!(baseDocument is Document tabPage))
                    return;

                // Cloud-backed sources get the cloud icon and a friendly location as the tooltip.
                // Every other source is treated as a file on the computer and its icon is cleared.
                if (browser.DatasourceTv?.CloudFileInfo is Database.GUIDataHelper.CloudFileInformation cloudInfo)
                {
                    tabPage.Image = Properties.Resources.cloud_16;
                    tabPage.TooltipTitle = "Cloud";
                    tabPage.Tooltip = cloudInfo.GetFriendlyLocation();
                }
                else
                {
                    tabPage.Image = null;
                    // The check is true when the archive's full path starts with the system temp
                    // folder. Because of "== true", a missing data source or path counts as false.
                    bool IsLocal() => browser.DatasourceTv?.FileArchiveInfo.FileInfo.FullName.StartsWith(Path.GetTempPath()) == true;

                    tabPage.TooltipTitle = "Computer";
                    // A file under the temp folder shows the data source name instead of its
                    // temporary path. Any other file shows its full path.
                    tabPage.Tooltip = IsLocal() ? browser.DatasourceTv?.Name : browser.DatasourceTv?.FileArchiveInfo.FileInfo.FullName;
                }
            }
            catch (Exception err)
            {
                MLogger.WriteError("Failed to update tab Icon", err, true);
            }
        }

        private void btnImportFromExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            MFile.OpenWithItsProgram("https://excel-to-solrerel.elsalix-cloud.com/");
        }

        private void btnImportUsrx_ItemClick(object sender, ItemClickEventArgs e)
        {
            listOrganizer1.ImportContentFromUsrxFile();
        }

        private void btnExportUsrx_ItemClick(object sender, ItemClickEventArgs e)
        {
            listOrganizer1.ExportContentToUsrxFile();
        }

        private void Constants_CurrentInstrumentChanged(object sender, EventArgs e)
        {
            SetCurrentInstrumentCaptionToStatusBar(sender as FullInstrumentProfile);
        }

        // needs to be called whenever the caption changes
        private void SetCurrentInstrumentCaptionToStatusBar(FullInstrumentProfile profile)
        {
            // The caption is blanked both when there is no profile and when the dealer setting
            // hides the instrument filter. This keeps a stale instrument name from staying in the
            // status bar.
            if (profile == null || !DealerSpecificProperties.ShowInstrumentFilterInMESM)
            {
                barScopeStaticInstrumentNameAndProfile.Caption = String.Empty;
                return;
            }

            if (profile is {Caption: not null})
            {
                barScopeStaticInstrumentNameAndProfile.Caption = profile.Caption ?? "";
            }
            else
            {
                // When the profile has no caption, the old caption is left unchanged and only an
                // error is logged.
                MLogger.WriteError($"MainForm.SetCurrentInstrumentCaptionToStatusBar(): profile information incomplete for instrument {profile?.Instrument?.Name} profile {profile?.Profile?.ProfileCode}", true);
            }
        }

        private void ApplyInstrumentForRegion(SimpleRegion region)
        {
            // When no instrument is resolved for the region, the first error is traced and both
            // the caption and the region's filter are reset to null.
            var instrumentResult = InstrumentHelper.GetInstrumentForRegion(region);
            if (instrumentResult.IsFailed)
            {
                MLogger.WriteTrace(instrumentResult.Errors.FirstOrDefault().Message);
                SetCurrentInstrumentCaptionToStatusBar(null);
                Constants.SetInstrumentFilter(null, region);
                return;
            }

            // On success the global filter is set before the caption. The caption is also set here
            // directly, whatever the CurrentInstrumentChanged handler does.
            Constants.SetInstrumentFilter(instrumentResult.Value, region);
            SetCurrentInstrumentCaptionToStatusBar(instrumentResult.Value);
        }

        private void TryAutoSelectSingleInstrumentProfile(SimpleRegion region)
        {
            // Nothing is auto-selected when the feature is hidden, when settings already store an
            // instrument for the region, or when the helper already resolves one.
            if (!DealerSpecificProperties.ShowInstrumentFilterInMESM)
                return;
            if (ApplicationSettings.InstrumentExistsForRegion(region))
                return;

            var profileGroup = InstrumentHelper.GetInstrumentsInRegion(region);
            if (profileGroup == null)
                return;

            if (InstrumentHelper.GetInstrumentForRegion(region).IsSuccess)
            {
                return;
                // we know, this region has an instrument. we don't have to search
            }
            
            // Taking at most two profiles is enough to tell "exactly one" apart from "several"
            // without listing every profile. For example, 5 profiles give a count of 2 and no
            // selection, while 1 profile gives a count of 1 and that profile becomes the filter.
            var profileTake = profileGroup.RetrieveAllProfiles().Take(2).ToList();

            if (profileTake.Count == 1)
            {
                Constants.SetInstrumentFilter(profileTake[0], region);
            }
        }

        private void ShowInstrumentsDropDownPopup(IEnumerable<IAreaGroupItem> commands, ItemClickEventArgs e)
        {
            instrumentsDropDownPopup.SuspendLayout();
            try
            {
                // The sequence is materialized once so that the checks below do not enumerate it
                // several times. An empty list shows no popup.
                var commandsList = commands as IList<IAreaGroupItem> ?? commands.ToList();
                if (!commandsList.Any())
                    return;

                // Grouping is turned off (-1) when no item has a group. Otherwise the group column
                // becomes the first grouping level.
                instrumentsGroupColumn.GroupIndex = commandsList.All(item => item.Group == null) ? -1 : 0;
                var popup = instrumentsDropDownPopup;
                var gridControl = instrumentsDropDownGridControl;
                gridControl.Visible = true;
                gridControl.Parent = this;
                // Clearing DataSource first forces the grid to rebind even when the same sequence
                // is assigned again.
                gridControl.DataSource = null;
                gridControl.DataSource = commands;
                if (gridControl.MainView.GetViewInfo() is GridViewInfo viewInfo)
                {
                    // The height is the smaller of the grid's full content height plus its bottom
                    // margin and the space below the clicked link minus 20 pixels. For example,
                    // with a client height of 800 and a link bottom of 120, the cap is 660, so
                    // content measured at 300 with a margin of 3 gives 303.
                    var size = new Size
                    {
                        Width = gridControl.Width,
                        Height = Math.Min(ClientSize.Height - e.Link.Bounds.Bottom - 20,
                            viewInfo.CalcRealViewHeight(new Rectangle(0, 0, gridControl.Width, Int32.MaxValue), true) +
                            gridControl.Margin.Bottom)
                    };
                    gridControl.Size = size;
                    popup.ClientSize = new Size(size.Width + popup.Margin.Left + popup.Margin.Right,
                        size.Height + popup.Margin.Bottom);
                }

                popup.Controls.Add(gridControl);
                gridControl.RefreshDataSource();
                // The popup opens in screen coordinates at the bottom-left corner of the clicked
                // bar link.
                popup.ShowPopup(PointToScreen(new Point(e.Link.Bounds.Left, e.Link.Bounds.Bottom)));
                gridControl.Anchor =
                    AnchorStyles.Top |
                    AnchorStyles.Left;
            }
            finally
            {
                // ResumeLayout runs in finally, so layout is restored even after the early return
                // for an empty list or an exception.
                instrumentsDropDownPopup.ResumeLayout();
            }
        }

        private void ResizeInstrumentsPopup(GridViewInfo viewInfo)
        {
            if (viewInfo == null)
                return;
            // This runs after a group expands or collapses and recomputes the height from the new
            // content. The cap is the full client height rather than the space below the link.
            GridControl gridControl = instrumentsDropDownGridControl;
            SizablePopupContainer popup = instrumentsDropDownPopup;
            var size = new Size
            {
                Width = gridControl.Width,
                Height = Math.Min(ClientSize.Height,
                    viewInfo.CalcRealViewHeight(new Rectangle(0, 0, gridControl.Width, Int32.MaxValue), true))
            };
            gridControl.Size = size;
            popup.ResizeForm(new Size(size.Width + popup.Margin.Left + popup.Margin.Right,
                size.Height + popup.Margin.Bottom));
        }

        private IEnumerable<AreaGroupItem<FullInstrumentProfile>> GetInstrumentProfiles(
            InstrumnetProfileGroup profileGroup)
        {
            // Each profile is wrapped as a grid item, with its Groups used for the grid's group
            // column.
            return AreaGroupItem<FullInstrumentProfile>.GenerateItems(profileGroup.RetrieveAllProfiles(),
                    profile => profile.Groups);
        }

        private void btnInstrumentFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            TryOpenFilterPopup(e);
        }

        private void instrumentsDropDownGridView_GroupRowCollapsed(object sender, RowEventArgs e)
        {
            ResizeInstrumentsPopup((sender as GridView)?.GetViewInfo() as GridViewInfo);
        }

        private void instrumentsDropDownGridView_GroupRowExpanded(object sender, RowEventArgs e)
        {
            ResizeInstrumentsPopup((sender as GridView)?.GetViewInfo() as GridViewInfo);
        }

        private void instrumentsDropDownGridView_KeyDown(object sender, KeyEventArgs e)
        {
            var gridView = (GridView) sender;
            // The arrow keys wrap around: Down on the last visible row jumps to the first row, and
            // Up on the first row jumps to the last visible row. Setting Handled stops the grid's
            // default move.
            if (e.KeyCode == Keys.Down && gridView.IsLastVisibleRow)
            {
                gridView.MoveFirst();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Up && gridView.IsFirstRow)
            {
                gridView.MoveLastVisible();
                e.Handled = true;
            }
        }

        private void instrumentsDropDownGridView_RowClick(object sender, RowClickEventArgs e)
        {
            try
            {
                var gridView = sender as GridView;
                // Clicks on group header rows only expand or collapse the group. They never select
                // a profile.
                if (gridView == null || gridView.IsGroupRow(e.RowHandle))
                    return;

                var gridRow = gridView.GetRow(e.RowHandle) as IAreaGroupItem;
                if (gridRow == null)
                    return;

                var popup = instrumentsDropDownPopup;
                // The popup is hidden before the filter is applied, whether or not the item turns
                // out to be a profile.
                popup.HidePopup();

                if (gridRow.GetItem() is FullInstrumentProfile profile)
                {
                    // An active browser gets the profile together with its own database region.
                    // Without a browser, the global filter for the current region is set instead.
                    if (ActiveMdiChild is BaseBrowser activeMdiChild)
                        activeMdiChild.SetInstrumentProfileFilter(profile, activeMdiChild.DatasourceTv.Header.DatabaseRegion);
                    else
                        Constants.SetInstrumentFilter(profile, Constants.CurrentRegion);
                }
            }
            catch (Exception error)
            {
                MLogger.WriteError(error.Message, error, true);
            }
        }

        private void bbiClearInstrument_ItemClick(object sender, ItemClickEventArgs e)
        {
            var browser = ActiveMdiChild as BaseBrowser;
            // With a browser that shows an instrument, the filter is cleared only when that
            // instrument matches the one stored for the browser's database region. If they do not
            // match, nothing is cleared.
            if (browser != null && browser.DisplayedInstrument != null)
            {
                var result = InstrumentHelper.GetInstrumentForRegion(browser.DatasourceTv.Header.DatabaseRegion);
                if (result.IsSuccess &&
                    InstrumentHelper.AreInstrumentsSame(browser.DisplayedInstrument, result.Value))
                {
                    Constants.ClearInstrumentFilter(browser.DatasourceTv.Header.DatabaseRegion);
                    browser.ClearDisplayedInstrument();
                }
            }
            else
            {
                // With no active browser, or one that shows no instrument, the filter for the
                // current region is cleared.
                Constants.ClearInstrumentFilter(Constants.CurrentRegion);
            }
        }

        private void TryOpenFilterPopup(ItemClickEventArgs e)
        {
            try
            {
                // A region with no profile group leaves the popup closed. Any exception is logged
                // instead of being passed on to the ribbon.
                InstrumnetProfileGroup profileGroup = InstrumentHelper.GetInstrumentsInRegion(Constants.CurrentRegion);
                if (profileGroup == null)
                    return;
                ShowInstrumentsDropDownPopup(GetInstrumentProfiles(profileGroup), e);
            }
            catch (Exception error)
            {
                MLogger.WriteError(error.Message, error, true);
            }
        }

        private void bbiOpenInstrumentFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            TryOpenFilterPopup(e);
        }


        private Result TryApplyInstrumentFilter(StructureInstrument instrumentData, bool allowChangeRegion = false)
        {
            // When the feature is hidden, success is reported without changing any state.
            if (!DealerSpecificProperties.ShowInstrumentFilterInMESM)
            {
                return Result.Ok();
            }
            
            var instrumentProfile = instrumentData.GetInstrumentProfile();

            var regionToApply = Constants.CurrentRegion;
            // The profile is in the wrong region when none of its regions equals the current one.
            // In that case the call either fails or, when allowed, moves to the instrument's child
            // region.
            if (instrumentProfile.InRegions.All(r => !r.Equal(regionToApply)))
            {
                if (!allowChangeRegion)
                {
                    return Result.Fail("Instrument region mismatch");
                }

                regionToApply = instrumentData.GetInstrumentChildRegion();                
            }

            var filterResult = InstrumentHelper.TryGetInstrumentFromNameAndProfile(
                instrumentData.MiName, instrumentData.ProfileCode, regionToApply);

            if (filterResult.IsSuccess)
            {
                // The current region is switched and saved as the default scope before the filter
                // is set, so the filter is applied to the region that is now current.
                Constants.SetCurrentRegion(regionToApply);
                ApplicationSettings.SetDefaultScope(regionToApply.Id);
                Constants.SetInstrumentFilter(filterResult.Value, regionToApply);
            }
            else
            {
                MLogger.WriteError("Failed to set instrument filter", filterResult, true);
            }

            return filterResult;
        }

        private Result ApplyInstrumentFilter(StructureInstrument instrumentData, bool interactive = false, bool force = false)
        {
            // An existing instrument is kept unless force is set. The same force flag also lets
            // the form-level path change the region.
            if (!force && Constants.CurrentInstrument != null)
                return Result.Ok();

            Result result;

            // An active browser applies the instrument through its own method. Only without a
            // browser does the form-level method with region switching run.
            if (ActiveMdiChild is BaseBrowser browser)
                result = browser.TryApplyInstrumentFilter(instrumentData);
            else
                result = TryApplyInstrumentFilter(instrumentData, force);

            if (interactive)
            {
                if (result.IsSuccess)
                    Prompt.ShowMessageBoxInfo(Messages.Instrument_filter_successfully_set);
                else
                    Prompt.ShowMessageBoxWarning(Messages.Failed_to_set_instrument_filter);
            }

            return result;
        }

        private void bbiAskInstrument_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The instrument is read inside a modal communication dialog. Its data is used
                // only when the sequence finishes with FinishedOK.
                var step = new Main.Communication.ReadInstrumentDataSequence(ResourceDealer.Properties.Resources.ReadInstrumentInfo);
                using (var communicationDialog = new Communication.CommunicationDialog(step))
                {
                    communicationDialog.ShowDialog();
                    if (step.SequenceState == Main.Communication.StepState.FinishedOK)
                    {
                        var instrumentFromStep = step.InstrumentData;
                        
                        // Both flags are true here, so a newly read instrument replaces any
                        // current one and the user sees a success or warning message.
                        ApplyInstrumentFilter(instrumentFromStep, true, true);
                    }
                }
            }
            catch (Exception errU)
            {
                MLogger.Logger.Error(errU, "Error getting instrument info or updating firmware!");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not during finalization, and the
            // base form is always disposed afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
