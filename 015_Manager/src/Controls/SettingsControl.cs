/*
 * Builds the settings screen: it copies the stored application settings into tabbed editors, lets
 * the user change them, and on Save writes them back to the settings object, the two property
 * stores and a serialized file. On Load, InitializeComponent2 fills the database, report,
 * delimiter and affiliation-grid fields, LoadSettings fills the region, global-parameter, language
 * and cloud fields, and LoadLogoImage shows the saved logos. The isLoading flag ties these steps
 * together: several change handlers ignore events until loading has finished. Some edits reach
 * ApplicationSettings at once (region choice, shortened-measurement count, expanded basic report)
 * and chosen logos go to ".tmp" files; SaveSettings commits all of it, while Cancel reloads the
 * stored state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common;
using DevExpress.Utils.CommonDialogs;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;
using Manager.DevHelper.AdvancedGUI;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureParameters;
using static InterLayer.InterLayer;
using Manager.AppUtility;
using Manager.Cloud;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Helpers;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using WaitForm = IndependentControls.WaitFormAutoWidth;
using Settings = Manager.Main.Properties.Settings;

namespace Manager.Controls
{
    public partial class SettingsControl : XtraUserControl
    {
        /// <summary>
        /// Sets the visibility of the license tab, the professional report tab and the
        /// operator/location header editors from the dealer-specific properties. It runs from the
        /// constructor, so LoadSettings later overrides the license tab and license manager
        /// visibility with the LicensingDisabled flag.
        /// </summary>
        private void ShowHideComponents()
        {
            tabPageLicense.PageVisible = DealerSpecificProperties.SettingsControl_tabPageLicensePageVisible;
            licenseManager1.Visible = DealerSpecificProperties.SettingsControl_licenseManager1Visible;
            tabProReport.PageVisible = DealerSpecificProperties.SettingsControl_tabProReport;
            
            // Operator and location share one flag, so the two pick buttons, their labels and
            // their memo editors are always shown or hidden together.
            new Control[] {  btnGetOperator, btnGetLocation, lblField1, lblField2, memoOperator, memoLocation }.ForEach(a =>
            {
                a.Visible = DealerSpecificProperties.SettingsControl_tabReport_OperatorLocationVisibility;
            });
        }

        /// <summary>
        /// Lets the host subscribe to the close request. The same private delegate is raised by
        /// both Cancel and Save, so a subscriber cannot tell from the event which button closed the
        /// control.
        /// </summary>
        public event EventHandler BtnCloseClicked
        {
            add { btnCloseHandler += value;  }
            remove { btnCloseHandler -= value; }
        }

        /// <summary>
        /// Captured once when the control is created, so all visibility and feature checks in this
        /// control use the dealer profile that was current at that moment.
        /// </summary>
        DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;
        private EventHandler btnCloseHandler;
        /// <summary>
        /// Stays true from construction until SettingsControl_Load has run LoadSettings and
        /// LoadLogoImage.
        /// </summary>
        private bool isLoading = true;
        Delimiters delimiters = new Delimiters();

        public SettingsControl()
        {
            InitializeComponent();
            ShowHideComponents();
        }

        /// <summary>
        /// Fills the region, global-parameter, language and cloud parts of the screen. Any
        /// exception is logged and skips every step after the one that failed, so a broken region
        /// list also leaves the cloud fields empty.
        /// </summary>
        private void LoadSettings()
        {
            tabPageLicense.PageVisible = !DealerSpecificProperties.LicensingDisabled;
            licenseManager1.Visible = !DealerSpecificProperties.LicensingDisabled;
            // The cloud tab depends on the region that is current while loading. Changing the
            // region later in this screen does not show or hide the tab again.
            tabCloud.PageVisible = DealerSpecificProperties.IsCloudSupporting(Constants.CurrentRegion);
            var fileVers = FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(GetType()).Location);
            var buildVers = fileVers.FileBuildPart;

            try
            {
                // fill ScopeWork list in ApplicationSettings
                if (ApplicationSettings.ApplicationSettingsPoco.ScopeWorkDictionary.Count == 0)
                {
                    // Seeds one ScopeWork per database region when none are stored. Each entry
                    // pairs the region Id with the Id of its first child region, so every region
                    // needs at least one child here.
                    foreach (var region in IntLayer.DbRegions)
                    {
                        ApplicationSettings.ApplicationSettingsPoco.ScopeWorkDictionary.Add(new ScopeWork(
                                                                                                           region.Id,
                                                                                                           region
                                                                                                               .ChildRegions
                                                                                                               [0].Id));
                    }
                }

                ApplicationSettings.ApplicationSettingsPoco.GlobalParameterColl.GetByRegion(Constants.CurrentRegion);
                // SetDefaultValues runs on every load, before the collection is bound to the
                // property grid.
                ApplicationSettings.ApplicationSettingsPoco.GlobalParameterColl.SetDefaultValues();

                if (DealerSpecificProperties.GlobalSettingsVisible)
                {
                    // The global tab is shown only when the dealer allows it and at least one
                    // parameter is visible in the current region; in every other case it is
                    // hidden.
                    if (ApplicationSettings.ApplicationSettingsPoco.GlobalParameterColl.
                        Where(x => x.VisibleInCurrentRegion).Count() > 0)
                    {
                        globalSettingsPropertyGrid.SelectedObject = ApplicationSettings.ApplicationSettingsPoco.
                                                                        GlobalParameterColl;
                        globalSettingsPropertyGrid.Refresh();
                        tabPageGlobal.PageVisible = true;
                    }
                    else tabPageGlobal.PageVisible = false;
                }
                else
                {
                    tabPageGlobal.PageVisible = false;
                }

                // Region tabs must exist before the tab selection below can find one. Languages
                // are built next so that the language radio group already has its items when its
                // size is set.
                CreateRegionContainer();
                CreateLanguageContainer();

                //Select tab based on previously selected location
                xtraTabRegionSettings.SelectedTabPage = xtraTabRegionSettings.TabPages.FirstOrDefault(p =>
                    (p.Tag as DataBaseRegion).Id == ApplicationSettings.GetDefaultChildRegion().Id);

                // Runs inside the try block, so a failure while building the regions or languages
                // leaves the operator and location memos empty.
                FillPrintoutHeaderFields();

                // The endpoint label only shows a value; nothing in this control writes it back.
                CurrentApiEndpointValue.Text = DealerSpecificProperties.CloudApiEndpoint;
                txtCloudPwd.EditValue = ApplicationSettings.ApplicationSettingsPoco.CloudPwd;
                cloudAsDefaultSaveLocation.Checked = ApplicationSettings.ApplicationSettingsPoco.CloudAsDefaultSaveLocation;

                // Setting Checked here raises expandedBasicReportCheckBox_CheckedChanged, which
                // writes the same value straight back into the settings.
                expandedBasicReportCheckBox.Checked = ApplicationSettings.ApplicationSettingsPoco.BasicReportExpanded;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error loading settings", ex, true);
            }
        }

        /// <summary>
        /// The stored texts pass through AddCarriageReturnNearLF here and through
        /// RemoveCarriageReturn in AddValuesToApplicationSettings, so a change to one conversion
        /// should be matched in the other.
        /// </summary>
        private void FillPrintoutHeaderFields()
        {
            memoOperator.EditValue = ApplicationSettings.ApplicationSettingsPoco.Operator.
                AddCarriageReturnNearLF();
            memoLocation.EditValue = ApplicationSettings.ApplicationSettingsPoco.Location.AddCarriageReturnNearLF();
        }

        /// <summary>
        /// Fills the language radio group with one item per supported culture, ordered by native
        /// name, and preselects the culture whose LCID matches the current culture.
        /// </summary>
        private void CreateLanguageContainer()
        {
            var cultureInfos = DealerSpecificProperties.GetSupportedCultures();

            // With zero or one culture there is nothing to choose, so the whole tab is hidden and
            // the radio group keeps no items.
            if (cultureInfos.Count <= 1)
            {
                tabLanguage.PageVisible = false;
                return;
            }

            foreach (CultureInfo language in cultureInfos.OrderBy(x => x.NativeName))
            {
               radioGroupLanguages.Properties.Items.Add(new RadioGroupItem(language, language.NativeName));
            }
            // If no supported culture matches the current LCID, FirstOrDefault gives null and no
            // language is selected. Setting the value raises radioGroupLanguages_EditValueChanged,
            // which returns early while isLoading is true.
            radioGroupLanguages.EditValue =
                cultureInfos.FirstOrDefault(x => x.LCID == CultureInfo.CurrentCulture.LCID);
            UpdateRadioGroupSize(radioGroupLanguages, radioGroupLanguages.Width);
        }

        /// <summary>
        /// Creates one tab per database region. Each tab holds a radio group listing that region's
        /// child regions, and both the page and the group keep the region in Tag.
        /// </summary>
        private void CreateRegionContainer()
        {
            XtraTabPage page = null;
            RadioGroup rGroup = null;

            foreach (var region in IntLayer.DbRegions)
            {
                page = xtraTabRegionSettings.TabPages.Add(region.Caption);
                page.Tag = region;
                rGroup = new RadioGroup();
                rGroup.Tag = region;
                // The fixed name "region" is what xtraTabRegionSettings_SelectedPageChanged
                // searches for with Controls.Find to reach the group on a page.
                rGroup.Name = "region";

                foreach (var childregion in region.ChildRegions)
                {
                    rGroup.Properties.Items.Add(CreateRadioGroupItem(childregion));
                }

                // The group is added to the page before UpdateRadioGroupSize runs, because that
                // method reads the parent's BackColor.
                page.Controls.Add(rGroup);

                // The stored selection is applied before the change handler is attached, so
                // preselecting a child region does not rewrite ScopeWork or
                // Constants.CurrentRegion.
                SetEditValue(rGroup, region, ApplicationSettings.ApplicationSettingsPoco.ScopeWorkDictionary.GetChildRegion(region.Id));
                rGroup.EditValueChanged += radioGroup_EditValueChanged;

                UpdateRadioGroupSize(rGroup, 200);

            }
        }

        /// <summary>
        /// Writes the chosen child region into the ScopeWork entry of the group's region and makes
        /// it the current region at once, before Save is pressed.
        /// </summary>
        private void radioGroup_EditValueChanged(object sender, EventArgs e)
        {
            RadioGroup rGroup = sender as RadioGroup;

            // update ScopeWork to ApplicationSetting
            // find the active region from famous tag
            ScopeWork workItem = ApplicationSettings.ApplicationSettingsPoco.ScopeWorkDictionary.FirstOrDefault(r => r.Region == (rGroup.Tag as DataBaseRegion).Id);
            // When no ScopeWork entry exists for the region, only Constants.CurrentRegion changes;
            // no new entry is added.
            if (workItem != null)
            {
                // update value
                workItem.ChildRegion = (rGroup.EditValue as DataBaseRegion).Id;
            }
            Constants.CurrentRegion = (rGroup.EditValue as DataBaseRegion).GetSimpleRegion();
        }

        /// <summary>
        /// Selects the stored child region in the group. A missing Id leaves the group with no
        /// selection, and when the lookup by Id throws, the first child region is selected.
        /// </summary>
        private void SetEditValue(RadioGroup rGroup, DataBaseRegion region, int? childRegionId)
        {
            if (!childRegionId.HasValue)
                return;

            try
            {
                rGroup.EditValue = region.ChildRegions.GetById(childRegionId.Value);
            }
            catch
            {
                rGroup.EditValue = region.ChildRegions[0];
            }
        }

        private RadioGroupItem CreateRadioGroupItem(DataBaseRegion childregion)
        {
            return (new RadioGroupItem(childregion, childregion.Caption));
        }

        /// <summary>
        /// Sizes the group to 24 pixels per item; for example, three child regions give a height of
        /// 72. The group takes its parent's BackColor, so it must already have a parent.
        /// </summary>
        private void UpdateRadioGroupSize(RadioGroup rGroup, int width)
        {
            rGroup.SuspendLayout();
            int height = 24;
            rGroup.Width = width;
            rGroup.BackColor = rGroup.Parent.BackColor;
            rGroup.Height = rGroup.Properties.Items.Count * height;
            rGroup.ResumeLayout(true);
        }

        /// <summary>
        /// Puts the group at a fixed 10-pixel offset from the top left of its container.
        /// </summary>
        private void CenterRadioGroup(RadioGroup rGroup)
        {
            rGroup.Left = 10;
            rGroup.Top = 10;
        }

        /// <summary>
        /// Loads the database, report, cloud-independent report and delimiter settings into their
        /// editors. It also builds the affiliation grids and lays out the controls below them.
        /// </summary>
        private void InitializeComponent2()
        {
             textEditDatabasePath.Text = ApplicationSettings.ApplicationSettingsPoco.DatabasePathFolder;
            checkUsedatabasePath.Checked = ApplicationSettings.ApplicationSettingsPoco.UseDatabasePathFolder;
            checkCreateReportsNubersOfPages.Checked = ApplicationSettings.ApplicationSettingsPoco.CreateReportsNubersOfPages;
            txtCuttedChrs.EditValue = ApplicationSettings.ApplicationSettingsPoco.BasicReportCuttedMeasurement;
            // This dealer flag is applied on every load, so any visibility set in the designer for
            // the basic report tab does not hold at runtime.
            tabBasicReport.PageVisible = DealerSpecificProperties.BasicReportVisible;

            chkShowAllMeasurement.Checked = ApplicationSettings.ApplicationSettingsPoco.ProReportShowAllMeasurementInReports;
            // The lookup lists a fresh Delimiters collection. The stored delimiter is matched by
            // Caption, and when nothing matches, for example when "NewLine" is stored, the first
            // entry is selected.
            var source = new TypedBindingList<CaptionNamePair>((IList<CaptionNamePair>)new Delimiters(), new[] { "Caption" }, "DelimiterList");
            lookUpDelimiter.Properties.DataSource = source;

            // Sleceted delimiter
            string luDelimiter = ApplicationSettings.ApplicationSettingsPoco.Delimiter;
            lookUpDelimiter.EditValue = (lookUpDelimiter.Properties.DataSource as TypedBindingList<CaptionNamePair>).FirstOrDefault(x => x.Caption.Equals(luDelimiter)) ?? source[0];

            ProReportAffiliationDataSelection selection;

            // The "Custom" tag of the custom-data radio is parsed into the enum. Custom is checked
            // only when the stored selection equals that value, and automatic is checked
            // otherwise.
            Enum.TryParse(chkUseCustomData.Tag as string, out selection);
            chkUseCustomData.Checked = ApplicationSettings.ApplicationSettingsPoco.ProReportAffiliationDataSelection == selection;
            pnlAffiliationFromFileGrids.Enabled = chkUseCustomData.Checked;
            chkAutomaticDataSelection.Checked = !chkUseCustomData.Checked;
            // "NewLine" is the exact text SaveSettings stores when the each-data-row radio is
            // checked, so the two must stay the same.
            chkEachDataRow.Checked = ApplicationSettings.ApplicationSettingsPoco.Delimiter.Equals("NewLine");
            chkDelimiterSelector.Checked = !chkEachDataRow.Checked;


            // One selection grid is created for each structure parameter whose value type is
            // StructureType.
            var parameters = IntLayer.StructureParameters.Where(x => x.ValueDataType.Id == (int)DataBaseValueDataType.StructureType);

            int left = 0;
            int maxheight = 200;
            // Grids are placed left to right with a 10-pixel gap, each as tall as its view needs.
            // The panel gets the tallest height, or at least 200, plus 10; for example, grids
            // needing 150 and 260 pixels give a panel of 270.
            foreach (var parameter in parameters)
            {
                using (var helper = new AffiliationFromFileDataSelectionGridCreator(parameter))
                {
                    helper.GridControl.Left = left;

                    var viewInfo = helper.GridControl.Views[0].GetViewInfo() as GridViewInfo;
                    // A grid without GridViewInfo ends the whole method, so later grids are not
                    // added and the layout lines below do not run.
                    if (viewInfo == null)
                         return;
                    int height = viewInfo.CalcRealViewHeight(pnlAffiliationFromFileGrids.ClientRectangle, true);
                    maxheight = Math.Max(maxheight, height);

                    helper.GridControl.Height = height;

                    pnlAffiliationFromFileGrids.Controls.Add(helper.GridControl);

                    left = helper.GridControl.Right + 10;
                }
            }

            pnlAffiliationFromFileGrids.Height = maxheight + 10;

            // The delimiter controls are stacked under the panel, whose height depends on the
            // grids. lookUpDelimiter shares chkDelimiterSelector's Top so that the two sit on one
            // row.
            lbldatapresentation.Top = pnlAffiliationFromFileGrids.Bottom + 5;
            chkEachDataRow.Top = lbldatapresentation.Bottom + 5;
            chkDelimiterSelector.Top = chkEachDataRow.Bottom + 5;
            lookUpDelimiter.Top = chkEachDataRow.Bottom + 5;
        }

        /// <summary>
        /// Copies every editor value into ApplicationSettings, rebuilds the region and affiliation
        /// lists, commits pending logo files and persists everything. Exceptions are shown in a
        /// message box instead of being thrown, so callers carry on as if the save succeeded.
        /// </summary>
        public void SaveSettings()
        {
            try
            {
                // save settings
                ApplicationSettings.ApplicationSettingsPoco.DatabasePathFolder = textEditDatabasePath.Text;
                ApplicationSettings.ApplicationSettingsPoco.UseDatabasePathFolder = checkUsedatabasePath.Checked;

                ApplicationSettings.ApplicationSettingsPoco.CreateReportsNubersOfPages = checkCreateReportsNubersOfPages.Checked;
                ApplicationSettings.ApplicationSettingsPoco.CloudPwd = txtCloudPwd.Text;
                ApplicationSettings.ApplicationSettingsPoco.CloudAsDefaultSaveLocation = cloudAsDefaultSaveLocation.Checked;
                //store ScopeWork to ApplicationSettings
                // search tabs for DataBaseRegions

                // clear scopework
                ApplicationSettings.ApplicationSettingsPoco.ScopeWorkDictionary.Clear();
                // ScopeWork is rebuilt from the radio group on each region tab, pairing the parent
                // region Id with the selected child Id. A group with no selection adds no entry.
                foreach (object o in xtraTabRegionSettings.TabPages)
                {
                    foreach(Control c in (o as XtraTabPage).Controls)
                    {
                        if (c is RadioGroup)
                        {
                            DataBaseRegion region = (c as RadioGroup).EditValue as DataBaseRegion;

                            if (region is DataBaseRegion)
                            {
                                ApplicationSettings.ApplicationSettingsPoco.ScopeWorkDictionary.Add(new ScopeWork((region.Parrent).Id,region.Id));
                            }
                        }
                    }
                    
                }

                ApplicationSettings.ApplicationSettingsPoco.ProReportShowAllMeasurementInReports = chkShowAllMeasurement.Checked;
                ProReportAffiliationDataSelection value;
                // Only one of the two affiliation radios can be checked, so the checked one's Tag
                // decides the stored enum value. If parsing fails, TryParse leaves the enum at its
                // default value.
                Enum.TryParse(chkUseCustomData.Checked ? chkUseCustomData.Tag as string : chkAutomaticDataSelection.Tag as string, out value);
                ApplicationSettings.ApplicationSettingsPoco.ProReportAffiliationDataSelection = value;
                // When a specific delimiter is chosen, its Caption is stored, which is the same
                // field InitializeComponent2 uses to find it again.
                ApplicationSettings.ApplicationSettingsPoco.Delimiter = chkEachDataRow.Checked ? "NewLine" : (lookUpDelimiter.EditValue as CaptionNamePair).Caption;
                ApplicationSettings.ApplicationSettingsPoco.AffiliationFromFileAttributes.Clear();
                // Every control in the panel is cast to GridControl, which holds because
                // InitializeComponent2 adds only grids to it. Each grid's DataTable name is parsed
                // as the parameter Id, and each selected row adds one entry with that Id and the
                // row's "Id" column.
                foreach (GridControl grid in pnlAffiliationFromFileGrids.Controls)
                {
                    if (grid != null)
                    {
                        int[] selectedRow = (grid.Views[0] as GridView).GetSelectedRows();
                        int paramid = int.Parse((grid.DataSource as DataTable).TableName);
                        foreach (var rowhandle in selectedRow)
                        {
                            DataRow dr = (grid.Views[0] as GridView).GetDataRow(rowhandle);
                            ApplicationSettings.ApplicationSettingsPoco.AffiliationFromFileAttributes.Add(new AffFromFileAttElement(paramid, (Int32)dr["Id"]));
                        }
                    }
                }

                // Logo buttons write only ".tmp" files. Here each pending file is copied over its
                // final name and then deleted, so a chosen logo takes effect only when the user
                // saves.
                var fileName = Path.Combine(Constants.ApplicationDataFolder, Constants.PrintoutLogoFileName + ".tmp");
                if (File.Exists(fileName))
                {
                    File.Copy(fileName, Path.Combine(Constants.ApplicationDataFolder, Constants.PrintoutLogoFileName), true);
                    File.Delete(fileName);
                }
                fileName = Path.Combine(Constants.ApplicationDataFolder, Constants.BasicReportLogo1FileName + ".tmp");
                if (File.Exists(fileName))
                {
                    File.Copy(fileName, Path.Combine(Constants.ApplicationDataFolder, Constants.BasicReportLogo1FileName), true);
                    File.Delete(fileName);
                }
                fileName = Path.Combine(Constants.ApplicationDataFolder, Constants.BasicReportLogo2FileName + ".tmp");
                if (File.Exists(fileName))
                {
                    File.Copy(fileName, Path.Combine(Constants.ApplicationDataFolder, Constants.BasicReportLogo2FileName), true);
                    File.Delete(fileName);
                }


                Properties.Settings.Default.Save();
                Settings.Default.Save();

                // Runs after both property stores are saved, so the serialized settings and the
                // property stores are written in the same save.
                ApplicationSettings.Serialize();

                if (DealerSpecificProperties.IsCloudSupporting(Constants.CurrentRegion))
                {
                    // The cloud agent restarts so that it picks up the new key and save location.
                    CloudAgent.Restart();
                }

            }
            catch (NullReferenceException nre)
            {
                MessageBox.Show($"null value Ex: { nre.StackTrace }");
            }
            catch (Exception ex)
            {
                MessageBox.Show($"ex.InnerException.StackTrace: { ex.InnerException?.StackTrace }");
                Manager.Util.MLogger.Logger.Error("InstrumentSettingsForm: Can not write to Settings -- " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The dialog opens at the stored folder, not at the text in the box, and the chosen path
        /// goes only into the text box until SaveSettings stores it.
        /// </summary>
        private void btnDatabasePath_Click(object sender, EventArgs e)
        {
            try
            {
                XtraFolderBrowserDialog xfdbd = new XtraFolderBrowserDialog { DialogStyle = FolderBrowserDialogStyle.Wide, SelectedPath = ApplicationSettings.ApplicationSettingsPoco.DatabasePathFolder };
                if (xfdbd.ShowDialog() == DialogResult.OK)
                {
                    textEditDatabasePath.Text = xfdbd.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                MLogger.Logger.Error("UserSettingsForm: Can not open folder dialog -- " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Selects the top-level tab whose Tag equals the group name. The designer sets the tags
        /// "Database", "GUI" and "Licenses"; tabs without a tag are skipped, and an unknown name
        /// leaves the selection as it was.
        /// </summary>
        internal void ExpandTabControl(string settingsGroup)
        {
            //Check which page is active
            foreach (XtraTabPage page in xtraTabControl1.TabPages)
            {
                if (page.Tag != null && page.Tag.ToString().Equals(settingsGroup))
                {
                    this.xtraTabControl1.SelectedTabPage = page;
                }
            }
        }


        /// <summary>
        /// No action is taken when the top-level tab changes.
        /// </summary>
        private void TabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
        }

        /// <summary>
        /// Loading runs only outside the designer. The layout lines that follow depend on label
        /// sizes that the resources have already set.
        /// </summary>
        private void SettingsControl_Load(object sender, EventArgs e)
        {
            textEditDatabasePath.Enabled = Constants.DALVORIX;
            if (!DesignMode)
            {
                // InitializeComponent2 must run before LoadSettings: it fills the delimiter list
                // and builds the affiliation grids, and LoadSettings then adds the region tabs.
                // isLoading stays true until all of this has run, so the region-tab, cloud-key and
                // language handlers ignore the changes that loading itself causes.
                InitializeComponent2();
                this.LoadSettings();
                LoadLogoImage();
                isLoading = false;
                // The count box is placed 10 pixels to the right of its label and on the same row,
                // three pixels below lblShorten.
                txtCuttedChrs.Left = lblShortenNumber.Right + 10;

                lblShortenNumber.Top = lblShorten.Bottom + 3;
                txtCuttedChrs.Top = lblShortenNumber.Top;
                // The header tab is hidden unless the dealer offers classic reports.
                tabHeader.PageVisible = DealerSpecificProperties.ClassicReportsAvailable;
            }
        }


        /// <summary>
        /// Shows each of the three committed logo files that exists; a missing file leaves its
        /// picture editor empty. Pending ".tmp" files are not read here.
        /// </summary>
        private void LoadLogoImage()
        {
            var fileinfo1 = new FileInfo(Path.Combine(Constants.ApplicationDataFolder, Constants.PrintoutLogoFileName));
            if (fileinfo1.Exists)
            {
                using (var stream = new FileStream(fileinfo1.FullName, FileMode.Open, FileAccess.Read))
                {
                    picLogoEdit.Image = Image.FromStream(stream);
                }
            }
            var fileinfo2 = new FileInfo(Path.Combine(Constants.ApplicationDataFolder, Constants.BasicReportLogo1FileName));

            if (fileinfo2.Exists)
            {
                using (var stream = new FileStream(fileinfo2.FullName, FileMode.Open, FileAccess.Read))
                {
                    picLogo1.Image = Image.FromStream(stream);
                }
            }
            var fileinfo3 = new FileInfo(Path.Combine(Constants.ApplicationDataFolder, Constants.BasicReportLogo2FileName));

            if (fileinfo3.Exists)
            {
                using (var stream = new FileStream(fileinfo3.FullName, FileMode.Open, FileAccess.Read))
                {
                    picLogo2.Image = Image.FromStream(stream);
                }
            }
        }

        /// <summary>
        /// Discards in-memory changes by reloading the serialized settings and both property
        /// stores, then raises the close event.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ApplicationSettings.TryDeserialize();
            Properties.Settings.Default.Reload();
            Settings.Default.Reload();

            btnCloseHandler?.Invoke(this, e);
        }

        /// <summary>
        /// The operator and location texts are copied into the settings first, so that SaveSettings
        /// serializes them. The close event follows a completed SaveSettings call.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                AddValuesToApplicationSettings();
                SaveSettings();

                btnCloseHandler?.Invoke(this, e);
            }
            catch (Exception exception)
            {
                MLogger.Logger.Error(exception, nameof(btnSave_Click));
            }
        }

        /// <summary>
        /// Makes the selected tab's region current. It uses the child region chosen in that tab's
        /// group, or the region's first child when none is chosen, and stores its Id as the default
        /// scope.
        /// </summary>
        private void xtraTabRegionSettings_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // find the active region and childregion comboBox on the selected tab page
            if (isLoading) return;
            var region = (DataBaseRegion)e.Page.Tag;
            var foundControls = e.Page.Controls.Find("region", false);
            if (foundControls.Count() != 0)
            {
                // When the tab has no group named "region", the first database region's first
                // child becomes current and DefaultScope is left unchanged.
                Constants.CurrentRegion = (((foundControls[0] as RadioGroup).EditValue as DataBaseRegion) ?? region.ChildRegions[0]).GetSimpleRegion();
                ApplicationSettings.ApplicationSettingsPoco.DefaultScope = Constants.CurrentRegion.Id;  
            }
            else Constants.CurrentRegion = IntLayer.DbRegions[0].ChildRegions[0].GetSimpleRegion();
        }

        /// <summary>
        /// Every global-parameter row is displayed with the combo repository item. A row whose
        /// descriptor is read-only is marked read-only.
        /// </summary>
        private void globalSettingsPropertyGrid_CustomRecordCellEdit(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            var paramPropDesc = (sender as PropertyGridControl).GetPropertyDescriptor(e.Row) as GlobalParameterDescriptor;
            e.RepositoryItem = repositoryCombo;
            if (paramPropDesc != null && paramPropDesc.IsReadOnly)
            {
                e.Row.Properties.ReadOnly = true;
            }
        }

        /// <summary>
        /// All rows share the single lookup repository item, so each time a cell enters edit mode
        /// the item is set up again for that row: its text style, its Tag and, when the parameter
        /// has values, its data source.
        /// </summary>
        private void globalSettingsPropertyGrid_CustomRecordCellEditForEditing(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            var paramPropDesc = (sender as PropertyGridControl).GetPropertyDescriptor(e.Row) as GlobalParameterDescriptor;
            e.RepositoryItem = repositoryItemLookUpEdit1;
            if (paramPropDesc != null)
            {
                // Free typing is allowed only for parameters that accept custom values; otherwise
                // the user must pick from the list.
                if (!paramPropDesc.m_Property.AllowCustomValues)
                {
                    (e.RepositoryItem as RepositoryItemLookUpEdit).TextEditStyle =
                        TextEditStyles.DisableTextEditor;
                }
                else
                {
                    (e.RepositoryItem as RepositoryItemLookUpEdit).TextEditStyle =
                        TextEditStyles.Standard;
                }
                e.RepositoryItem.Tag = paramPropDesc;

                // The list is filtered by the current region, with Constants.Nadstandard passed
                // negated as the second argument. Items are keyed by KeyStringName and shown by
                // Caption.
                if (paramPropDesc.m_Property.Values.Count != 0)
                {
                    (e.RepositoryItem as RepositoryItemLookUpEdit).DataSource =
                        paramPropDesc.m_Property.Values.GetByRegion(Constants.CurrentRegion,!Constants.Nadstandard);
                    (e.RepositoryItem as RepositoryItemLookUpEdit).ValueMember = "KeyStringName";
                    (e.RepositoryItem as RepositoryItemLookUpEdit).DisplayMember = "Caption";
                }
            }
        }

        /// <summary>
        /// Switches the UI thread culture at once. It writes the language name to Program.ini and
        /// asks for a restart only when that name differs from the stored one. Any failure is
        /// logged without details of the exception.
        /// </summary>
        private void radioGroupLanguages_EditValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;
            var radioGroup = sender as DevExpress.XtraEditors.RadioGroup;

            try
            {
                if (radioGroup != null)
                {
                    using (new WaitCursor())
                    {
                        Thread.CurrentThread.CurrentCulture = radioGroup.EditValue as CultureInfo;
                        Thread.CurrentThread.CurrentUICulture = radioGroup.EditValue as CultureInfo;

                        var settings = new IniFile(Constants.ApplicationDataFolder + @"\Program.ini");
                        if (settings.Read("Language") != (radioGroup.EditValue as CultureInfo).Name)
                        {
                            settings.Write("Language", (radioGroup.EditValue as CultureInfo).Name);
                            Prompt.ShowMessageBoxInfo(Messages.PleaseRestart);
                        }
                    }
                }
            }
            catch
            {
                MLogger.WriteError("Error setting culture",true);
            }
        }

        /// <summary>
        /// Runs before SaveSettings in btnSave_Click. The memo values are assumed to be non-null
        /// here.
        /// </summary>
        internal void AddValuesToApplicationSettings()
        {
            ApplicationSettings.ApplicationSettingsPoco.Operator = memoOperator.EditValue.ToString().RemoveCarriageReturn();
            ApplicationSettings.ApplicationSettingsPoco.Location = memoLocation.EditValue.ToString().RemoveCarriageReturn();
        }

        /// <summary>
        /// Opens a non-modal picker sized to its grid. The window closes, and is disposed, either
        /// when it loses activation or after a row click copies that row into the operator memo.
        /// </summary>
        private void btnGetOperator_Click(object sender, EventArgs e)
        {
            var formToShowKeTemp = new XtraForm() {IconOptions = {ShowIcon = false}, ShowInTaskbar = false};
            formToShowKeTemp.Deactivate += form_Deactivate;
            var control = CreateControl(2);
            formToShowKeTemp.Width = control.gridControl1.Size.Width;
            formToShowKeTemp.Controls.Add(control);
            
            formToShowKeTemp.StartPosition = FormStartPosition.CenterScreen;
            control.gridView1.RowClick += (sender1, e1) => RowClick(sender1, e1, formToShowKeTemp, memoOperator);
            formToShowKeTemp.Visible = true;
        }

        /// <summary>
        /// Same picker as the operator button, built with data-source argument 0 and writing into
        /// the location memo.
        /// </summary>
        private void btnGetLocation_Click(object sender, EventArgs e)
        {
            var formToShowKeTemp = new XtraForm() {IconOptions = {ShowIcon = false}, ShowInTaskbar = false};
            formToShowKeTemp.Deactivate += form_Deactivate;
            var control = CreateControl(0);
            formToShowKeTemp.Width = control.gridControl1.Size.Width;
            formToShowKeTemp.Controls.Add(control);
            
            formToShowKeTemp.StartPosition = FormStartPosition.CenterScreen;
            control.gridView1.RowClick += (sender1, e1) => RowClick(sender1, e1, formToShowKeTemp, memoLocation);
            formToShowKeTemp.Visible = true;
        }

        /// <summary>
        /// Builds a read-only grid with whole-row highlighting and the first row focused, so that a
        /// single click selects a row without opening an editor.
        /// </summary>
        private static AffiliationFromFileControl CreateControl(int paramid)
        {
            var control = new AffiliationFromFileControl()
            {
                AutoSize = true,
            };
            control.SetDataSource(paramid);
            control.HideUpperPanelControl();
            control.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            control.gridView1.OptionsSelection.EnableAppearanceFocusedRow = true;
            control.gridView1.OptionsSelection.EnableAppearanceHideSelection = false;
            control.gridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            control.gridView1.OptionsBehavior.Editable = false;
            control.gridView1.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            control.gridView1.FocusedRowHandle = 0;
            control.gridView1.Focus();
            control.gridView1.OptionsBehavior.ReadOnly = true;

            control.Dock = DockStyle.Fill;
            control.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            return control;
        }

        /// <summary>
        /// Disposing the popup when it loses activation means that clicking elsewhere cancels the
        /// pick.
        /// </summary>
        private void form_Deactivate(object sender, EventArgs e)
        {
            (sender as XtraForm).Dispose();
        }

        /// <summary>
        /// Joins the clicked row's non-empty values with ", "; for example, the values "A", "" and
        /// "B" give "A, B".
        /// </summary>
        private void RowClick(object sender1, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e1, XtraForm form, MemoEdit memoEdit)
        {
            var dr = new GenericValueParameter((sender1 as DevExpress.XtraGrid.Views.Grid.GridView).GetRow(e1.RowHandle));
            memoEdit.EditValue = string.Join(", ", dr.Values.Where(x => !string.IsNullOrEmpty(x.Value)).Select(y => y.Value));
            form.Dispose();
        }

        /// <summary>
        /// Loads the chosen image without scaling and shows it. It saves a PNG copy as the pending
        /// ".tmp" printout logo, which SaveSettings commits. Cancelling the dialog changes nothing.
        /// </summary>
        private void btnChangeLogo_Click(object sender, EventArgs e)
        {
            string openpath = null;

            using (XtraOpenFileDialog dialog = new XtraOpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                openpath = dialog.FileName;
            }

            try
            {
                using (var stream = new FileStream(openpath, FileMode.Open, FileAccess.Read))
                {
                    Image img = Image.FromStream(stream);
                    picLogoEdit.Image = img;
                    img.Save(Path.Combine(Constants.ApplicationDataFolder, Constants.PrintoutLogoFileName + ".tmp"), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("SettingsControl.btnChangeLogo_Click", ex, true);
            }
        }

        /// <summary>
        /// Shows a SimpleNode value by its Caption; any other value keeps its default text.
        /// </summary>
        private void repositoryItemLookUpEdit1_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
           if (e.Value != null && e.Value is SimpleNode)
            {
                e.DisplayText = ((SimpleNode)e.Value).Caption;
            }
        }

        private void repositoryItemLookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves the popup to the current value before it opens: SimpleNode values are matched by
        /// KeyStringName and other values by Caption. When there is no match, the first row is
        /// used.
        /// </summary>
        private void repositoryItemLookUpEdit1_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int rowindex = 0;
            var lookupEditor = sender as LookUpEdit;
            if (lookupEditor.EditValue is SimpleNode)
                rowindex = lookupEditor.Properties.GetDataSourceRowIndex("KeyStringName", (lookupEditor.EditValue as SimpleNode).KeyStringName);
            else
                rowindex = lookupEditor.Properties.GetDataSourceRowIndex("Caption", lookupEditor.EditValue);

            if (rowindex < 0) rowindex = 0;
            lookupEditor.ItemIndex = rowindex;
        }

        /// <summary>
        /// Scales the chosen image with MImage.ScaleImage, passing 200 and 150. It shows the result
        /// and saves it as a PNG to the pending ".tmp" file for the first basic-report logo.
        /// </summary>
        private void btnBrowse1_Click(object sender, EventArgs e)
        {
            string openpath = null;

            using (XtraOpenFileDialog dialog = new XtraOpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                openpath = dialog.FileName;
            }

            try
            {
                using (var stream = new FileStream(openpath, FileMode.Open, FileAccess.Read))
                {
                    Image img = MImage.ScaleImage(Image.FromStream(stream),200,150);
                    picLogo1.Image = img;
                    img.Save(Path.Combine(Constants.ApplicationDataFolder, Constants.BasicReportLogo1FileName + ".tmp"), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("SettingsControl.btnBrowse1_Click", ex, true);
            }
        }

        /// <summary>
        /// Same as btnBrowse1_Click, but for the second basic-report logo.
        /// </summary>
        private void btnBrowse2_Click(object sender, EventArgs e)
        {
            string openpath = null;

            using (XtraOpenFileDialog dialog = new XtraOpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                openpath = dialog.FileName;
            }

            try
            {
                using (var stream = new FileStream(openpath, FileMode.Open, FileAccess.Read))
                {
                    Image img = MImage.ScaleImage(Image.FromStream(stream), 200, 150);
                    picLogo2.Image = img;
                    img.Save(Path.Combine(Constants.ApplicationDataFolder, Constants.BasicReportLogo2FileName + ".tmp"), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("SettingsControl.btnBrowse2_Click", ex, true);
            }
        }

        private void btnClearLogoImage_Click(object sender, EventArgs e)
        {
            ClearLogoImage(Constants.PrintoutLogoFileName, picLogoEdit);
        }

        private void btnClearLogo1_Click(object sender, EventArgs e)
        {
            ClearLogoImage(Constants.BasicReportLogo1FileName, picLogo1);
        }

        private void btnClearLogo2_Click(object sender, EventArgs e)
        {
            ClearLogoImage(Constants.BasicReportLogo2FileName, picLogo2);
        }

        /// <summary>
        /// Clears the editor and deletes the committed logo file at once, so clearing takes effect
        /// without Save and Cancel does not bring the file back.
        /// </summary>
        private void ClearLogoImage(string filename, DevExpress.XtraEditors.PictureEdit picEdit)
        {
            try
            {
                picEdit.Image = null;
                var logo1 = new FileInfo(Path.Combine(Constants.ApplicationDataFolder, filename));
                if (logo1.Exists)
                {
                    File.Delete(Path.Combine(Constants.ApplicationDataFolder, filename));
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("SettingsControl.btnChangeLogo_Click", ex, true);
            }
        }

        private void txtCuttedChrs_EditValueChanging(object sender, ChangingEventArgs e)
        {
        }

        private void txtCuttedChrs_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clamps the shortened-measurement count and writes it straight into the settings. Values
        /// of -1 or below become -1, values from 0 to 3 become 4, and 4 or more are kept; for
        /// example, 2 becomes 4 and 12 stays 12. Text that does not parse leaves cutted at 0, as
        /// TryParse sets it.
        /// </summary>
        private void txtCuttedChrs_Validated(object sender, EventArgs e)
        {
            var edit = sender as TextEdit;
            int cutted = -1;
            if (int.TryParse(edit.EditValue.ToString(), out cutted))
            {
                if (cutted <= -1)
                {
                    cutted = -1;
                    edit.EditValue = cutted;
                }
                else if (cutted < 4)
                {
                    cutted = 4;
                    edit.EditValue = cutted;
                }
            }
            ApplicationSettings.ApplicationSettingsPoco.BasicReportCuttedMeasurement = cutted;
        }

        /// <summary>
        /// Tests the entered cloud key while a wait form is shown and the tabs are disabled. It
        /// shows the connected image on success and the not-connected image on failure, and the
        /// tabs are always re-enabled afterwards.
        /// </summary>
        private async void btnCheckComm_Click(object sender, EventArgs e)
        {
            xtraTabControl1.Enabled = false;
            
            try
            {
                // A blank 64 x 64 bitmap clears the previous status image before the check starts.
                picLoginStatus.Image = new Bitmap(64, 64);
                lblServerStatus.Text = string.Empty;

                SplashScreenManager.ShowForm(typeof(WaitForm));
                SplashScreenManager.Default.SetWaitFormCaption(Resources.PleaseWait);
                SplashScreenManager.Default.SetWaitFormDescription(Messages.ConnectionToCloud);
                
                // first save cloudpwd to test the connection
                ApplicationSettings.ApplicationSettingsPoco.CloudPwd = txtCloudPwd.Text;

                // Let the work of connection be visible in splashscreen
                Thread.Sleep(1000);
                // Thread.Sleep runs on the UI thread before the await, so the screen is blocked
                // for one second while the wait form is shown.
                Ion.Tools.Results.Result result;
                using (new WaitCursor())
                {
                    result = await Cloud.CloudAgent.IsValidApiKey(txtCloudPwd.Text);
                    
                    SetLoginImage(result.IsSuccess);
                }
                
                var splashManager = SplashScreenManager.Default;
                if (splashManager != null && splashManager.IsSplashFormVisible)
                {
                    SplashScreenManager.CloseDefaultWaitForm();
                }
            }
            catch (Exception ex)
            {
                // Image 0 is the not-connected icon, by the key names set in the designer. An
                // exception also closes the wait form and reports the credentials as not accepted.
                picLoginStatus.Image = imageCollection1.Images[0];
                MLogger.WriteError("Try to connect to cloud", ex, true);
                if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                {
                    SplashScreenManager.CloseDefaultWaitForm();
                }
                Prompt.ShowMessageBoxError(Messages.IllegalCredentials);
            }
            finally
            {
                xtraTabControl1.Enabled = true;
            }            
        }

        /// <summary>
        /// Image index 1 means connected and 0 means not connected. InvokeIfRequired marshals the
        /// change onto the UI thread in case the await resumes on another thread.
        /// </summary>
        private void SetLoginImage(bool success)
        {
            MControl.InvokeIfRequired(this, () =>
            {
                if (success)
                {
                    picLoginStatus.Image = imageCollection1.Images[1];
                }
                else
                {
                    picLoginStatus.Image = imageCollection1.Images[0];
                }
            });
        }

        /// <summary>
        /// Shows a delimiter as its Caption followed by its Name in parentheses; for example,
        /// Caption "X" and Name "Y" appear as "X (Y)".
        /// </summary>
        private void lookUpDelimiter_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && e.Value is CaptionNamePair)
            {
                e.DisplayText = ((CaptionNamePair)e.Value).Caption + " (" + ((CaptionNamePair)e.Value).Name + ")";
            }
        }

        /// <summary>
        /// The custom and automatic radios share one group, so choosing automatic unchecks custom
        /// and this handler disables the selection grids.
        /// </summary>
        private void chkUseCustomData_CheckedChanged(object sender, EventArgs e)
        {
            var checkEdit = sender as CheckEdit;
            pnlAffiliationFromFileGrids.Enabled = checkEdit.Checked;
        }

        /// <summary>
        /// After loading, entering a key turns on cloud as the default save location and clearing
        /// the key turns it off. The user can still change the check box afterwards.
        /// </summary>
        private void txtCloudPwd_EditValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;
            
            if (string.IsNullOrEmpty(txtCloudPwd.Text))
                cloudAsDefaultSaveLocation.Checked = false;
            else
                cloudAsDefaultSaveLocation.Checked = true;
        }

        /// <summary>
        /// Cancelling here suppresses the editor's context menu.
        /// </summary>
        private void Properties_PopupMenuShowing(object sender, DevExpress.XtraEditors.Events.PopupMenuShowingEventArgs e)
        {
            e.Cancel = true ;
        }

        /// <summary>
        /// Writes the setting immediately, not on Save, so only Cancel, which reloads the settings,
        /// undoes it.
        /// </summary>
        private void expandedBasicReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var checkEdit = sender as CheckEdit;
            ApplicationSettings.ApplicationSettingsPoco.BasicReportExpanded = checkEdit.Checked;
        }
    }
}
