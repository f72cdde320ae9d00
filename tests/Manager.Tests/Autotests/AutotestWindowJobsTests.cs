using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Manager.AppUtility;
using ResourceDealer.Properties;
using Manager.Autotests;
using InterLayer.BaseClasses.Regions;
using Manager.Database.Autotests;
using Manager.Database.GUIDataHelper;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Tests.MainWindow;
using Manager.Tests.Cloud;
using Manager.Cloud;
using CommonControls.Forms.WinExplorer;
using DevExpress.XtraEditors;
using Ion.Cloud.Auth;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.HttpResolver;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.Autotests
{
    /// <summary>
    /// The autotest window's ribbon commands, clicked as the user clicks them, in the region of the
    /// catalogue's MI 3325; the settings file and region come back afterwards.
    /// </summary>
    public class AutotestWindowJobsTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly string settings = File.Exists(ApplicationSettings.SettingsFilePath) ? File.ReadAllText(ApplicationSettings.SettingsFilePath) : null;
        private readonly SimpleRegion region = Constants.CurrentRegion;
        private readonly AutotestFormContainer container;

        public AutotestWindowJobsTests()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var mi3325 = InterlayerUtils.GetInstrumentRegion(new IxvoTro.BaseStructures.StructureInstrument { ProfileCode = "AQAA" });
            ApplicationSettings.SetDefaultScope(mi3325);
            Constants.SetCurrentRegion(mi3325);
            container = new AutotestFormContainer();
            container.Show();
        }

        public void Dispose()
        {
            container.Dispose();
            foreach (var form in Application.OpenForms.OfType<CustomInspectionDefinitionContainer>().ToList())
                form.Dispose();
            Constants.SetCurrentRegion(region);
            if (settings != null)
                File.WriteAllText(ApplicationSettings.SettingsFilePath, settings);
            ApplicationSettings.TryDeserialize();
        }

        internal static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Private).GetValue(owner);

        private static object Invoke(object owner, string method, params object[] args) => owner.GetType().GetMethod(method, Private).Invoke(owner, args);

        private void Click(string item) => Click(container, item);

        private static void Click(object owner, string item)
        {
            Field<BarItem>(owner, item).PerformClick();
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed < TimeSpan.FromMilliseconds(300))
                Application.DoEvents();
        }

        [Fact]
        public void NewOpenHomeAndTheWindowCommandsWorkOnTheTabs()
        {
            var path = AutotestEditorTests.NewCollectionFile();
            using (var answerer = new DialogAnswerer(path))
            {
                // This dealer's editor makes new autotests in region 3000 only.
                Click("btnNew");
                Assert.Equal(new[] { "MessageBoxForm: " + Messages.WrongOperationRegion + Environment.NewLine + Messages.SelectRegionForScope }, answerer.Shown);
                answerer.Shown.Clear();
                Constants.SetCurrentRegion(Catalogues.IntLayer.DbRegions.Single(r => r.Id == 3000).ChildRegions[0].GetSimpleRegion());
                Click("btnNew");
                Click("btnOpen");
                Assert.Equal(2, container.MdiChildren.OfType<AutotestForm>().Count());
                Assert.Contains(container.MdiChildren.OfType<AutotestForm>(), f => f.GetAutotestTemplate().FileArchiveInfo.FileInfo.FullName == path);

                var view = Field<DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView>(container, "tabbedView1");
                Click("btnTileHorz");
                Assert.Equal(Orientation.Horizontal, view.Orientation);
                Click("btnTileVert");
                Assert.Equal(Orientation.Vertical, view.Orientation);
                Click("btnResetLayout");
                var menu = Field<PopupMenu>(container, "pmSwitchWindows");
                container.GetType().GetMethod("pmSwitchWindows_Popup", Private).Invoke(container, new object[] { menu, EventArgs.Empty });
                Assert.Equal(3, menu.ItemLinks.Count);

                foreach (var form in container.MdiChildren.OfType<AutotestForm>())
                    form.GetAutotestTemplate().Modified = false;
                Click("btnCloseAll");
                Click("bbiHome");
                Assert.Equal("Welcome", Assert.Single(container.MdiChildren).Tag);
                Assert.Equal(new[] { "DialogForm: Open" }, answerer.Shown);
            }
        }

        /// <summary>
        /// Open, as the first action of a program that has made no autotest view yet (no command
        /// catalogue), opens a file whose autotest holds commands.
        /// </summary>
        [Fact]
        public void AnAutotestFileWithCommandsOpensAsTheFirstAction()
        {
            var path = AutotestEditorTests.NewCollectionFile("Checks");
            AutotestDataDisplay.CommandParameters = null;
            AutotestDataDisplay.Commands = new ATCommands();
            using (var answerer = new DialogAnswerer(path))
            {
                Click("btnOpen");
                Assert.Equal(new[] { "DialogForm: Open" }, answerer.Shown);
            }

            var form = Assert.Single(container.MdiChildren.OfType<AutotestForm>());
            Assert.Equal(2, Assert.Single(form.GetAutotestTemplate().AutotestItems).Steps.Count);
        }

        /// <summary>
        /// The top of the editor shows the name and description of the autotest on screen: the
        /// first one of an opened file, one picked in the list, and a new one.
        /// </summary>
        [Fact]
        public void EachAutotestShownIsHeadedByItsOwnNameAndDescription()
        {
            using (new DialogAnswerer(AutotestEditorTests.NewCollectionFile("Pump", "Drill")))
                Click("btnOpen");
            var form = Assert.Single(container.MdiChildren.OfType<AutotestForm>());
            var view = Field<ATView>(form, "atView");
            Func<string> header = () => Field<Control>(view, "lblAutotestName").Text + " / " + Field<Control>(view, "lblDescription").Text;
            Assert.Equal("Pump / Pump note", header());
            Field<ListBoxControl>(form, "autotestList").SelectedIndex = 1;
            Assert.Equal("Drill / Drill note", header());
            form.Controls.OfType<PanelControl>().Single().Controls.OfType<SimpleButton>().Single(b => b.Text == Resources.NewAutotest).PerformClick();
            Assert.Equal(Resources.NewAutotest + " / ", header());
        }

        /// <summary>
        /// An opened collection saved with a new name becomes that file: the next Save writes the
        /// edit there and leaves the opened file as it was, and Open of the new file finds this window.
        /// </summary>
        [Fact]
        public void ACollectionSavedWithANewNameIsSavedThereAfterwards()
        {
            var path = AutotestEditorTests.NewCollectionFile("Pump");
            var renamed = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".atmpx");
            using (new DialogAnswerer(path))
                Click("btnOpen");
            var form = Assert.Single(container.MdiChildren.OfType<AutotestForm>());
            var buttons = form.Controls.OfType<PanelControl>().Single().Controls.OfType<SimpleButton>().ToList();
            using (new DialogAnswerer(renamed))
                buttons.Single(b => b.Text == Messages.SaveWithNewName).PerformClick();
            buttons.Single(b => b.Text == Resources.NewAutotest).PerformClick();
            buttons.Single(b => b.Text == Resources.Save).PerformClick();

            Assert.Equal(2, new AutotestTemplate(renamed).AutotestItems.Count);
            Assert.Single(new AutotestTemplate(path).AutotestItems);
            using (new DialogAnswerer(renamed))
                Click("btnOpen");
            Assert.Same(form, Assert.Single(container.MdiChildren.OfType<AutotestForm>()));
        }

        /// <summary>
        /// In an open autotest the step menu pastes the copied step (as it was when copied) before
        /// and after the focused one and deletes the focused one; the header form renames the autotest.
        /// (Commands need the command definitions, which name master region 5000 that the catalogue
        /// stand-in lacks.)
        /// </summary>
        [Fact]
        public void StepsArePastedAndTheHeaderEditedFromTheEditor()
        {
            var form = new AutotestForm("Group", DataStorageType.File, null, true) { MdiParent = container };
            var autotest = new Autotest(form.GetAutotestTemplate(), null);
            var step = new GeneralStep(autotest) { Name = "Step" };
            foreach (var item in new IATStep[] { new HeaderStep(autotest), step, new FooterStep(autotest) })
                autotest.Steps.Add(item);
            form.GetAutotestTemplate().AutotestItems.Add(autotest);
            form.Show();
            var view = Field<ATView>(form, "atView");

            Field<GridView>(view, "gridView1").FocusedRowHandle = 1;
            Click(view, "bbiCopy");
            step.Name = "Renamed";
            Click(view, "bbiPasteAfter");
            Click(view, "bbiPastebefore");
            Assert.Equal(new[] { "Step", "Renamed", "Step" }, autotest.Steps.Skip(1).Take(3).Select(x => x.Name));
            var focused = Field<GridView>(view, "gridView1").GetFocusedRow();
            Click(view, "bbiDelete");
            Assert.Equal(4, autotest.Steps.Count);
            Assert.DoesNotContain(focused, autotest.Steps);

            // A double-click on the name opens the header form; OK renames the autotest.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var header in Application.OpenForms.OfType<AutotestHeaderForm>().ToList())
                    {
                        Field<TextEdit>(header, "nameEdit").Text = "Checks";
                        header.Controls.OfType<SimpleButton>().First(b => b.Text == Resources.OK).PerformClick();
                    }
                };
                timer.Start();
                Invoke(view, "showAutotestHeaderForm", Field<Control>(view, "lblAutotestName"), EventArgs.Empty);
            }
            Assert.Equal("Checks", autotest.Name);
            Assert.True(form.GetAutotestTemplate().Modified);
        }

        /// <summary>
        /// In a new collection New autotest adds an autotest, a double-clicked inspection becomes its
        /// step, and the saved file holds both; an autotest that can't be written (it has no header)
        /// is reported and the file is not written.
        /// </summary>
        [Fact]
        public void ANewAutotestWithAnInspectionStepIsSavedAndReopened()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".atmpx");
            var form = new AutotestForm("Group", DataStorageType.File, null, true) { MdiParent = container };
            form.Show();
            form.Controls.OfType<DevExpress.XtraEditors.PanelControl>().Single().Controls.OfType<SimpleButton>().Single(b => b.Text == Resources.NewAutotest).PerformClick();
            var view = Field<ATView>(form, "atView");
            var inspections = Field<GridView>(view, "inspectionsGridView");
            inspections.FocusedRowHandle = Enumerable.Range(0, inspections.RowCount).Single(i => (inspections.GetRow(i) as Manager.Helpers.IAreaGroupItem)?.ItemId == 4);
            Invoke(view, "InspectionsGridView_DoubleClick", inspections, EventArgs.Empty);
            var template = form.GetAutotestTemplate();
            var copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".atmpx");
            using (var answerer = new DialogAnswerer())
            {
                form.SaveTo(path);
                Assert.Empty(answerer.Shown);
                template.AutotestItems.Add(new Autotest(template, AutotestTemplate.rootId));
                template.TreeViewLinks.Add(new AutotestLink(template, "Bare", AutotestTemplate.rootId, template.AutotestItems.Last().Id));
                form.SaveTo(copy);
                Assert.Equal(new[] { "MessageBoxForm: " + Messages.SavingError }, answerer.Shown);
            }

            var autotest = Assert.Single(new AutotestTemplate(path).AutotestItems);
            Assert.Equal(new[] { Resources.NewAutotest, "Visual inspection", "Footer" }, autotest.Steps.Select(x => x.Name));
            Assert.NotNull(autotest.Steps[1].Commands.OfType<ATCInspection>().Single().Inspection.UniqueId);
            Assert.False(File.Exists(copy));
        }

        /// <summary>
        /// A new autotest's editor lists its region's flow commands; one dropped on a step is shown in the step's command
        /// list, a double click there opens its detail, and the saved file keeps it.
        /// </summary>
        [Fact]
        public void AFlowCommandDroppedOnAStepOpensItsDetailAndIsSaved()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".atmpx");
            Constants.SetCurrentRegion(Catalogues.IntLayer.DbRegions.Single(r => r.Id == 3000).ChildRegions[0].GetSimpleRegion());
            var form = new AutotestForm("Group", DataStorageType.File, null, true) { MdiParent = container };
            form.Show();
            form.Controls.OfType<DevExpress.XtraEditors.PanelControl>().Single().Controls.OfType<SimpleButton>().Single(b => b.Text == Resources.NewAutotest).PerformClick();
            var view = Field<ATView>(form, "atView");
            var definitions = Field<GridView>(view, "gridCommandsDefinitions");
            Assert.True(Field<GroupControl>(view, "FlowCommandsGroupControl").Visible);
            Assert.Equal("Pause", ((IATCommand)definitions.GetRow(0)).Name);

            var steps = Field<GridView>(view, "gridView1");
            var grid = steps.GridControl.Controls.OfType<DataGridView>().Single();
            Cursor.Position = grid.PointToScreen(Point.Add(grid.GetCellDisplayRectangle(0, 0, false).Location, new Size(5, 5)));
            Invoke(view, "Behavior_DragDrop", null, new DevExpress.Utils.DragDrop.DragDropEventArgs { Source = definitions, Target = steps, Data = new[] { 0 }, Action = DevExpress.Utils.DragDrop.DragDropActions.Move });
            var commands = (GridView)steps.GetDetailView(0, 0);
            var shown = grid.Controls.OfType<DataGridView>().OrderBy(g => g.Top).First();
            Assert.Equal(1, shown.RowCount);
            var cell = shown.GetCellDisplayRectangle(0, 0, false);
            using (var answerer = new DialogAnswerer())
            {
                Invoke(view, "gridView2_DoubleClick", commands, new DevExpress.Utils.DXMouseEventArgs(MouseButtons.Left, 2, cell.X + 5, cell.Y + 5, 0));
                Assert.Equal(typeof(AutotestCommandDetailForm).Name, answerer.Shown.Single().Split(':')[0]);
            }
            form.SaveTo(path);

            Assert.Equal("Pause", new AutotestTemplate(path).AutotestItems.Single().Steps[0].Commands.Single().Name);
        }

        /// <summary>
        /// The custom inspection tab's menu browses for an inspection file, which is remembered, and
        /// Refresh reads the remembered file again.
        /// </summary>
        [Fact]
        public void ACustomInspectionFileIsBrowsedAndRefreshed()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".indf");
            new Manager.Database.DataSets.CustomInspections().Save(path);
            var form = new AutotestForm("Group", DataStorageType.File, null, true) { MdiParent = container };
            form.Show();
            var view = Field<ATView>(form, "atView");
            var grid = Field<DevExpress.XtraGrid.GridControl>(view, "customInsepctionGridControl");
            using (new DialogAnswerer(path))
                Click(view, "btnBrowseCustomInspectionFile");

            Assert.Equal(path, ApplicationSettings.ApplicationSettingsPOCO.LastUsedCustomInspectionFile);
            var first = Assert.IsType<Manager.Database.DataSets.CustomInspections>(grid.DataSource);
            Click(view, "btnRefresh");
            Assert.NotSame(first, Assert.IsType<Manager.Database.DataSets.CustomInspections>(grid.DataSource));
        }

        /// <summary>
        /// Download connects to the instrument (the stand-in as an MI 3325) in the connect form,
        /// which lists its autotests only; the opened entry comes in as a tab of this window.
        /// </summary>
        [Fact]
        public void DownloadOpensTheInstrumentsAutotestsInATab()
        {
            if (ApplicationInfoBase.Current.ServiceProvider == null)
            {
                ApplicationInfoBase.Current.ConfigureServices();
                ApplicationInfoBase.Current.Initialize();
            }
            using (var instrument = Manager.Tests.Instruments.StandIn.StartAsMi3325())
            {
                var listed = new System.Collections.Generic.List<object>();
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            if (form is Manager.Communication.CommunicationDialog dialog && !listed.Contains(dialog))
                            {
                                listed.Add(dialog);
                                Invoke(dialog, "startButton_Click", null, null);
                            }
                            else if (form is Manager.Communication.ConnectForm connect && connect.Model != null && !Application.OpenForms.OfType<Manager.Communication.CommunicationDialog>().Any())
                            {
                                var list = Field<DevExpress.XtraEditors.ListBoxControl>(connect, "storageList");
                                listed.AddRange(list.Items.Cast<object>());
                                list.SelectedIndex = 0;
                                Invoke(connect, "OpenSelected");
                                connect.Close();
                            }
                        }
                    };
                    timer.Start();
                    Click("downloadButton");
                }

                Assert.Single(listed.OfType<IxvoTro.StructureTranslator.Models.StorageBlocks.AutoSequenceStorageBlock>());
                Assert.Equal(2, listed.Count);
                Assert.Single(container.MdiChildren.OfType<AutotestForm>());
            }
        }

        /// <summary>
        /// With the cloud agent signed in (to the stand-in), Open from cloud (and Open, where the cloud
        /// is the default save location) opens the picked autotest file as a cloud tab, and the
        /// status item opens the activity log.
        /// </summary>
        [Fact]
        public void OpenFromCloudOpensThePickedAutotestsAsACloudTab()
        {
            var providerProperty = typeof(ApplicationInfoBase).GetProperty("ServiceProvider");
            if (ApplicationInfoBase.Current.ServiceProvider == null)
            {
                ApplicationInfoBase.Current.ConfigureServices();
                ApplicationInfoBase.Current.Initialize();
            }
            var provider = ApplicationInfoBase.Current.ServiceProvider;
            Action forgetAgentsService = () =>
            {
                foreach (var name in new[] { "cloudService", "cache" })
                    typeof(CloudAgent).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            };
            using (var cloud = new CloudFixture())
            using (new WindowSynchronizationContext())
            {
                try
                {
                    var service = new CloudService(new HttpResolver(new DmsWsAppConfig(cloud.Server.BaseUrl)),
                        AuthService.CreateInstance(new AuthConfigData(cloud.Server.BaseUrl), Ion.Tools.IonLogger.Logger.Create(Serilog.Log.Logger)));
                    Assert.True(Task.Run(() => service.Login(CloudFixture.ApiKey, true)).Result.Value);
                    Assert.True(Task.Run(() => service.UploadFileAsync(new FileInfo(AutotestEditorTests.NewCollectionFile()), "", "tests.atmpx", null)).Result.Value);
                    IServiceCollection services = new ServiceCollection();
                    foreach (var registration in (IServiceCollection)typeof(ApplicationInfoBase).GetField("services", Private).GetValue(ApplicationInfoBase.Current))
                        services.Add(registration);
                    providerProperty.SetValue(ApplicationInfoBase.Current, services.AddSingleton<ICloudService>(service).BuildServiceProvider());
                    forgetAgentsService();
                    ApplicationSettings.ApplicationSettingsPOCO.CloudPwd = CloudFixture.ApiKey;
                    CloudAgent.Restart();

                    var command = Field<BarButtonItem>(container, "btnOpenFromCloud");
                    for (var until = DateTime.Now.AddSeconds(30); !command.Enabled && DateTime.Now < until;)
                        Application.DoEvents();
                    using (var timer = new Timer { Interval = 100 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            foreach (var dialog in Application.OpenForms.OfType<CloudOpenDialog>().Where(f => Field<SimpleButton>(f, "btnOK").Enabled).ToList())
                                Field<SimpleButton>(dialog, "btnOK").PerformClick();
                        };
                        timer.Start();
                        command.PerformClick();
                        for (var until = DateTime.Now.AddSeconds(30); !container.MdiChildren.OfType<AutotestForm>().Any() && DateTime.Now < until;)
                            Application.DoEvents();
                        var first = container.MdiChildren.OfType<AutotestForm>().Single();
                        Assert.Equal(DataStorageType.Cloud, first.GetAutotestTemplate().DataStorageType);
                        Assert.Equal("tests.atmpx", first.GetAutotestTemplate().CloudFileInfo.FileName);
                        first.Close();
                        // With the cloud as the default save location, Open goes to the cloud too.
                        ApplicationSettings.ApplicationSettingsPOCO.CloudAsDefaultSaveLocation = true;
                        Click("btnOpen");
                        for (var until = DateTime.Now.AddSeconds(30); !container.MdiChildren.OfType<AutotestForm>().Any() && DateTime.Now < until;)
                            Application.DoEvents();
                    }

                    var template = Assert.Single(container.MdiChildren.OfType<AutotestForm>()).GetAutotestTemplate();
                    Assert.Equal(DataStorageType.Cloud, template.DataStorageType);

                    // The status item is on the window's status bar (made hidden, shown once the window has loaded).
                    Assert.False(Field<BarButtonItem>(container, "barCloudStatus").Links[0].ScreenBounds.IsEmpty);
                    Click("barCloudStatus");
                    var popup = Field<PopupControlContainer>(container, "popupControlContainer1");
                    Assert.True(popup.IsOpened);
                    popup.HidePopup();
                    popup.Dispose();
                }
                finally
                {
                    providerProperty.SetValue(ApplicationInfoBase.Current, provider);
                    ApplicationSettings.ApplicationSettingsPOCO.CloudPwd = null;
                    CloudAgent.Restart();
                    forgetAgentsService();
                }
            }
        }

        /// <summary>
        /// A change of the cloud's state reaches the window's commands on the window's own thread:
        /// once the cloud is up, Cloud is offered.
        /// </summary>
        [Fact]
        public void TheCloudStateReachesTheCommandsOnTheWindowsThread()
        {
            var state = CloudAgent.CloudStatus;
            var command = Field<BarButtonItem>(container, "btnCloud");
            var offThread = false;
            foreach (var item in (System.Collections.Generic.List<ToolStripItem>)typeof(BarItem).GetField("Shown", Private).GetValue(command))
                item.EnabledChanged += (s, e) => offThread |= container.InvokeRequired;
            try
            {
                RenleMex.Events.Event.Publish(new RenleMex.Events.CloudStatusChanged(RenleMex.CloudStatus.UpToDate));
                for (var until = DateTime.Now.AddSeconds(5); !command.Enabled && DateTime.Now < until;)
                    Application.DoEvents();
                Assert.True(command.Enabled);
                Assert.False(offThread);
            }
            finally
            {
                RenleMex.Events.Event.Publish(new RenleMex.Events.CloudStatusChanged(state));
            }
        }

        /// <summary>
        /// A sync error's alert is shown on the window's own thread, so it closes by itself.
        /// </summary>
        [Fact]
        public void ASyncErrorsAlertClosesByItself()
        {
            var alert = Field<DevExpress.XtraBars.Alerter.AlertControl>(container, "syncErrorAlertControl1");
            alert.AutoFormDelay = 500;
            var file = new Cloud.CloudCacheTests.LoggedFile { Fullname = "docs/" + Guid.NewGuid().ToString("N"), Filename = "alerted" };
            RenleMex.Events.Event.Publish(new RenleMex.Events.FileSyncError(null, file, new Ion.Tools.Results.Error("sync", 0)));
            for (var until = DateTime.Now.AddSeconds(3); DateTime.Now < until;)
                Application.DoEvents();
            Assert.Empty(alert.AlertFormList);
            // The shared activity log is left with the file synced, not in error.
            RenleMex.Events.Event.Publish(new RenleMex.Events.FileStatusChanged(null, file, RenleMex.FileStatus.UpToDate));
        }

        /// <summary>
        /// A reset of the activity log (no entry index) refreshes the status item's hint.
        /// </summary>
        [Fact]
        public void AResetOfTheActivityLogRefreshesTheStatusHint()
        {
            CloudAgent.ActivityLog.ResetBindings();
            Assert.Equal(CloudAgent.ActivityLog.ToolTip, Field<BarButtonItem>(container, "barCloudStatus").Hint);
        }

        /// <summary>
        /// A closed window no longer follows the current region.
        /// </summary>
        [Fact]
        public void AClosedWindowNoLongerFollowsTheRegion()
        {
            container.Close();
            var handlers = (Delegate)typeof(Constants).GetField("CurrentChildRegionChanged", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.DoesNotContain(container, handlers?.GetInvocationList().Select(d => d.Target) ?? Enumerable.Empty<object>());
        }

        /// <summary>
        /// This dealer's build offers one region (3000), so the work scope button is hidden; its menu
        /// lists that region's children, and the one picked becomes the default scope (the main
        /// window is told).
        /// </summary>
        [Fact]
        public void AWorkScopePickedHereBecomesTheDefaultScope()
        {
            var told = false;
            container.RegionChangedByUser += (s, e) => told = true;
            var menu = Field<PopupMenu>(container, "pmWorkScope");
            Assert.Equal(BarItemVisibility.Never, Field<BarItem>(container, "btnWorkScope").Visibility);

            var child = menu.ItemLinks.Cast<BarItemLink>().First().Item;
            child.PerformClick();

            Assert.True(told);
            Assert.Contains((DataBaseRegion)child.Tag, Catalogues.IntLayer.DbRegions.Single(r => r.Id == 3000).ChildRegions);
            Assert.Equal(3000, ApplicationSettings.ApplicationSettingsPOCO.DefaultScope);
        }

        /// <summary>
        /// With an autotest file among the demo files, the window offers Open demo file, which opens
        /// the file picked in the demo folder.
        /// </summary>
        [Fact]
        public void ADemoAutotestFileIsOpened()
        {
            var demo = Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles", "Demo " + Guid.NewGuid().ToString("N") + ".atmpx");
            File.Copy(AutotestEditorTests.NewCollectionFile(), demo);
            try
            {
                using (var window = new AutotestFormContainer())
                using (new DialogAnswerer(demo))
                {
                    window.Show();
                    Assert.Equal(BarItemVisibility.Always, Field<BarItem>(window, "btnOpenDemoFile").Visibility);
                    Click(window, "btnOpenDemoFile");
                    Assert.Equal(demo, Assert.Single(window.MdiChildren.OfType<AutotestForm>()).GetAutotestTemplate().FileArchiveInfo.FileInfo.FullName);
                }
            }
            finally
            {
                File.Delete(demo);
            }
        }

        /// <summary>
        /// In the custom inspection editor a new custom inspection gets an item (answered as a
        /// custom inspection result) and is saved to a file.
        /// </summary>
        [Fact]
        public void ACustomInspectionWithAnItemIsAddedAndSaved()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".indf");
            Click("btnCustomInspectionEditor");
            var editor = Application.OpenForms.OfType<CustomInspectionDefinitionContainer>().Single();
            SimpleButton Button(string text) => editor.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<SimpleButton>().Single(b => b.Text == text);

            Button(Resources.CustomInspection + " +").PerformClick();
            Button(Resources.NewItem).PerformClick();
            using (new DialogAnswerer(path))
                Button(Resources.Save).PerformClick();

            var inspection = Assert.Single(new Manager.Database.DataSets.CustomInspections(path));
            Assert.Equal(new[] { 39, 39 }, inspection.InspectionItems.Select(x => x.ValueType.Id));
        }

        [Fact]
        public void TheCustomInspectionEditorOpensOnce()
        {
            using (var answerer = new DialogAnswerer())
            {
                Click("btnCustomInspectionEditor");
                Click("btnCustomInspectionEditor");
                Assert.Single(Application.OpenForms.OfType<CustomInspectionDefinitionContainer>());
            }
        }
    }
}
