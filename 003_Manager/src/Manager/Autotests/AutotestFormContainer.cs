/*
 * Hosts autotest editor windows as tabs inside one ribbon window and routes every way of opening a
 * test file to them. The local file dialog, the demo folder, the cloud dialog, cloud file
 * references and the instrument download window all end in the static OpenFile. OpenFile records
 * the file in the recent list, then either activates a child already showing that path or creates
 * a new AutotestForm child. The static NewAutosequence, OpenFile and OpenCloudFile reach the
 * window through currentAutotestFormContainer, which only the constructor sets. The global
 * Constants.AutotestChildRegion is set here from the current region, the work scope menu and the
 * active child, and the ribbon buttons follow it. Load subscribes to the region events and, when
 * cloud support exists, to cloud status streams and the activity log. FormClosed and Dispose end
 * those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonControls;
using CommonControls.Cloud;
using CommonControls.ExtendedControls;
using CommonControls.Forms.UserControls;
using CommonControls.Forms.WinExplorer;
using CommonControls.Helper;
using CommonControls.Wizards;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using IndependentControls;
using Ion.Cloud.Service.Models;
using Ion.Tools.Results;
using Common;
using Manager.Communication;
using Manager.Controls;
using Manager.DevHelper;
using Manager.Autotests;
using Manager.Database;
using Manager.Database.Autotests;
using Manager.Database.FileSystemItem;
using Manager.Database.GUIDataHelper;
using Manager.AppUtility;
using Manager.Helpers;
using Manager.Main.Rss;
using Manager.Util;
using Manager.WindowsComponents;
using NLog;
using InterLayer.BaseClasses.Regions;
using ResourceDealer.Properties;
using RenleMex;
using RenleMex.Events;
using Manager.Cloud;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Cursor = System.Windows.Forms.Cursor;
using Constants = Manager.AppUtility.Constants;
using static CommonControls.Cloud.CloudTools;

namespace Manager.Autotests
{
    public class AutotestFormContainer : RibbonForm
    {
        /// <summary>
        /// Read once from Current when the type is initialised. Every check in this window goes
        /// through this one instance: editor allowed, cloud support and custom inspection support.
        /// </summary>
        static DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;
        private SimpleRegion defaultRegion;
        /// <summary>
        /// Created only in Load when cloud support exists. It is then the sole content of
        /// popupControlContainer1, and barCloudStatus_ItemClick uses its size to place that popup.
        /// </summary>
        private CloudActivityLogControl      logControl;
        /// <summary>
        /// The instance most recently constructed. The static entry points fall back to it when no
        /// container is passed.
        /// </summary>
        static AutotestFormContainer currentAutotestFormContainer = null;
        /// <summary>
        /// The window's subscriptions to the cloud events, ended when it is disposed.
        /// </summary>
        private readonly List<IDisposable> cloudSubscriptions = new List<IDisposable>();

        /// <summary>
        /// Owns the popup menus, bar manager, image collection, document manager and popup
        /// container, and disposes them in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonPage pageHome;
        private DevExpress.XtraBars.BarButtonItem btnOpen;
        private DevExpress.XtraBars.BarButtonItem btnNew;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup pageGroupFile;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.PopupMenu pmOpen;
        private DevExpress.XtraBars.BarButtonItem btnOpenDemoFile;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup communicationPageGroup;
        private DevExpress.XtraBars.BarButtonItem downloadButton;
        private DevExpress.XtraBars.BarButtonItem btnCustomInspectionEditor;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup pageTools;
        private DevExpress.XtraBars.BarButtonItem btnWorkScope;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup pageSettings;
        private DevExpress.XtraBars.PopupMenu pmWorkScope;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarStaticItem staticItemWorkscope;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem bbiHome;
        private DevExpress.XtraBars.Ribbon.RibbonPage pageView;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem btnTileHorz;
        private DevExpress.XtraBars.BarButtonItem btnTileVert;
        private DevExpress.XtraBars.BarButtonItem btnCloseAll;
        private DevExpress.XtraBars.BarButtonItem btnResetLayout;
        private DevExpress.XtraBars.BarButtonItem btnSwitchWindows;
        private DevExpress.XtraBars.PopupMenu pmSwitchWindows;
        private DevExpress.XtraBars.BarButtonItem btnCloud;
        private CommonControls.ExtendedControls.SyncErrorAlertControl syncErrorAlertControl1;
        private DevExpress.XtraBars.BarButtonItem barCloudStatus;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer1;
        private DevExpress.XtraBars.BarButtonItem btnOpenFromCloud;
        private DevExpress.XtraBars.BarButtonItem btnOpenFromPC;

        public AutotestFormContainer()
        {
            // Must run first so that the ribbon and bar fields exist before anything below touches
            // the form.
            InitializeComponent();
            Icon                             = DealerSpecificProperties.DealerIcon;
            // The editor starts in the main window's current region. From here on
            // AutotestChildRegion changes independently, through the scope menu and the active
            // child.
            Constants.AutotestChildRegion    = Constants.CurrentRegion;
            defaultRegion                    = Constants.AutotestChildRegion;
            // From here on the static open methods place their windows inside this instance.
            currentAutotestFormContainer = this;
        }

        private void btnNew_ItemClick(object sender, ItemClickEventArgs e) => NewAutosequence();

        /// <summary>
        /// Opens an empty autotest editor as a child of the static container, provided the current
        /// region allows the editor. Otherwise it warns the user and stops. Any exception shows a
        /// generic error and is logged.
        /// </summary>
        public static void NewAutosequence()
        {
            try
            {
                // The check uses Constants.CurrentRegion, the main window's region, not
                // AutotestChildRegion.
                if (!DealerSpecificProperties.AllowAutotestEditor(Constants.CurrentRegion))
                {
                    Prompt.ShowMessageBoxWarning(Messages.WrongOperationRegion + Environment.NewLine + Messages.SelectRegionForScope);
                    return;
                }
                // The default name comes from a resource with special characters removed by
                // MString.RemoveSpecialCharacters. The file is stored as a local file and has no
                // cloud info.
                new AutotestForm(MString.RemoveSpecialCharacters(Resources.NewGroupOfAutotests),
                    DataStorageType.File, null, true, false)
                {
                    // If no container has been constructed yet, this is null, and the form opens
                    // as an ordinary top-level window.
                    MdiParent = currentAutotestFormContainer
                }.Show();
            }
            catch (Exception ex)
            {
                Prompt.ShowMessageBoxError(Messages.ErrorOccured);
                MLogger.WriteError("Error create new autotest file", ex, true);
            }
        }

        /// <summary>
        /// Takes the cloud dialog only when the autotest region supports the cloud and the cloud is
        /// the default save location. Any other combination opens the local dialog. For example,
        /// cloud supported but the setting off gives the local dialog. This is async void, so the
        /// try/catch is the only place its exceptions are handled.
        /// </summary>
        private async void btnOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!DealerSpecificProperties.IsCloudSupporting(Constants.AutotestChildRegion) || !ApplicationSettings.ApplicationSettingsPOCO.CloudAsDefaultSaveLocation)
                {
                    OpenAutotestDialog();
                    return;
                }
               
                // Awaited inside the try, so a faulted task is logged here and not lost.
                await OpenCloudAutotestDialog();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error while opening autotest file", ex, true);
            }
        }

        /// <summary>
        /// Lets the user pick one .atmpx file starting in the default folder, then opens it as a
        /// local file. Any dialog result other than Cancel counts as a choice.
        /// </summary>
        public void OpenAutotestDialog()
        {
            string OpenFilePathName = "";
            using (XtraOpenFileDialog dialog = new XtraOpenFileDialog
            {
                DefaultExt = ".atmpx",
                AddExtension = true,
                Filter = string.Format(Resources.DataFiles + " (*.{0})|*.{0}", "atmpx"),
                InitialDirectory = CommonData.GetDefaultFolder()
            })
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    OpenFilePathName = dialog.FileName;
                }
                else
                {
                    return;
                }
            }

            // The wait cursor lasts only until the UI goes back to its message loop. OpenFile also
            // shows its own progress splash.
            Cursor.Current = Cursors.WaitCursor;
            OpenFile(OpenFilePathName, DataStorageType.File, null);
        }

        /// <summary>
        /// Shows a wait form and disables the ribbon, so no second open can start while awaiting.
        /// It checks cloud connectivity and lets the user pick a cloud .atmpx file. It then
        /// downloads the file through CloudCommunication and opens the local copy as cloud storage.
        /// The finally block re-enables the ribbon and closes the wait form on every exit,
        /// including each early return.
        /// </summary>
        public async Task OpenCloudAutotestDialog()
        {
            try
            {
                // Closes any wait form already showing, so that ShowForm below does not meet an
                // open one.
                if (SplashScreenManager.Default != null) SplashScreenManager.CloseDefaultWaitForm();
                SplashScreenManager.ShowForm(typeof(WaitFormAutoWidth)); SplashScreenManager.Default.SetWaitFormCaption(ResourceDealer.Properties.Resources.PleaseWait); SplashScreenManager.Default.SetWaitFormDescription(Messages.ConnectionToCloud);
                ribbon.Enabled = false;

                var cloudAvailability = CommonControls.Cloud.CloudTools.CheckIfAvailable();

                // Any status other than OK is turned into a localized message through StringFor
                // with the Messages resource manager, and nothing is opened.
                if (cloudAvailability != CommonControls.Cloud.CloudTools.CloudConnectivityStatus.OK)
                {
                    Prompt.ShowMessageBoxError(cloudAvailability.StringFor(Messages.ResourceManager));
                    return;
                }

                using (var commonOpenDialog =new CommonControls.Forms.WinExplorer.CloudOpenDialog(".atmpx"))
                {
                    if (commonOpenDialog.ShowDialog( ) != DialogResult.OK)
                    {
                        return;
                    }

                     // The result carries the downloaded local filePath and the ionFile. On
                     // failure this method returns without a message of its own.
                     var result = await new CloudCommunication().OpenSelectedCloudFile(commonOpenDialog.FocusedCloudFile, this);

                    if (result.IsFailed)
                    {
                        return;
                    }

                    // The project name comes from the file focused in the dialog.
                    // btnOpenFromCloud_ItemClick passes an empty project name instead.
                    var info = new CloudFileInformation(result.Value.ionFile, commonOpenDialog.FocusedCloudFile.ProjectName);
                    // The wait cursor covers the whole synchronous OpenFile call.
                    using (new WaitCursor())
                    {
                        OpenFile(result.Value.filePath, DataStorageType.Cloud, info);
                        return;
                    }
                }

            }
            catch(Exception ex)
            {
                // Every exception is reported to the user as a lost cloud connection, whatever its
                // cause. The exception message goes only to the log.
                MLogger.WriteError(ex.Message, true);
                if (SplashScreenManager.Default != null) SplashScreenManager.CloseDefaultWaitForm();
                Prompt.ShowMessageBoxError(Messages.ConnectionCloudLost);
                return;
            }
            finally
            {
                // Runs after the catch as well, so the wait form is checked for and closed a
                // second time there.
                ribbon.Enabled = true; if (SplashScreenManager.Default != null) SplashScreenManager.CloseDefaultWaitForm();
            }
        }

        /// <summary>
        /// The order matters here. Region state is applied first, then region events are
        /// subscribed, work scopes loaded and the Welcome tab opened. After that comes the
        /// demo-file check and, if the cloud is supported, the cloud wiring.
        /// </summary>
        private void AutotestFormContainer_Load(object sender, EventArgs e)
        {
            try
            {
                // Called by hand with the current region as sender, so the status bar caption and
                // region-dependent buttons are right before any change event arrives.
                Constants_AutotestChildRegionChanged(Constants.CurrentRegion, null);
                // Both the autotest region event and the child region event go to the same
                // handler. Both are unsubscribed in FormClosed.
                Constants.AutotestChildRegionChanged += Constants_AutotestChildRegionChanged;
                Constants.CurrentChildRegionChanged  += Constants_AutotestChildRegionChanged;

                // Must come before the Welcome tab, so the scope popup is filled when the user
                // first sees the window.
                loadWorkscopes();

                AddNewMDI( "Welcome" );

                // With one region set there is nothing to choose, so the scope button is hidden.
                if ( DealerSpecificProperties.isOnlyOneRegionSet )
                    btnWorkScope.Visibility = BarItemVisibility.Never;
            }
            catch ( Exception ex )
            {
                // The early return skips the demo-file check, the cloud wiring and the cloud
                // button setup below.
                MLogger.WriteError("Error loading autotest Conatiner Form", ex, true);
                return;
            }

            // Stays null when the demo folder is missing or listing it throws. Null and an empty
            // list both keep the demo button from being shown.
            List<string> files = null;

            if (new DirectoryInfo(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles")).Exists == true )
            {
                try
                {
                    string[] dir = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"));
                    // EndsWith here is case-sensitive, so only names ending in exactly
                    // AUTOTEST_ZIP_FILE_EXTENSION are counted.
                    files = dir?.Where(x => x.EndsWith(Constants.AUTOTEST_ZIP_FILE_EXTENSION))?.ToList();
                }catch(Exception)
                {
                    files = null;
                }
            }

            // Visibility follows the autotest region's custom inspection permission. The region
            // change handler redoes this.
            btnCustomInspectionEditor.ShowIf(() => DealerSpecificProperties.AllowCustomInspectionEditor(Constants.AutotestChildRegion));
            btnOpenDemoFile.ShowIf(() => files != null && files.Count > 0);


            // Wired when the cloud is supported in any region (null region). The cloud buttons
            // below instead depend on the autotest region.
            if(DealerSpecificProperties.IsCloudSupporting(null))
            {
                logControl            = new CloudActivityLogControl();

                // Cleared first so the popup holds only the log control.
                popupControlContainer1.Controls.Clear();
                popupControlContainer1.Controls.Add(logControl);

                // Both status events become one signal. Throttle waits for 100 ms of quiet and
                // passes on only the last event, then Delay adds 50 ms. For example, events at 0,
                // 30 and 60 ms give one call near 210 ms. The subscription is kept so Dispose can
                // end it.
                cloudSubscriptions.Add(Event.Get<CloudStatusChanged>().Select( _ => true)
                    .Merge(Event.Get<SyncAgentStatusChanged>().Select(  _ => true))
                    .Throttle(TimeSpan.FromMilliseconds(100) )
                    .Delay(TimeSpan.FromMilliseconds(50) )
                    .Subscribe(_ => OnCloudConnectionChanged()));

                // Some file syncs might finish too quick to see them in file syncs list
                cloudSubscriptions.Add(Event.Get<FileSyncError>().Delay(TimeSpan.FromMilliseconds( 50)).Subscribe( a => OnFileSyncError(a.Payload.Item2)));

                // Removed again in Dispose, since the activity log outlives this window.
                CloudAgent.ActivityLog.ListChanged += CloudActivityLog_ListChanged;

                // Sets the cloud buttons once now instead of waiting for the first status event.
                OnCloudConnectionChanged( );
            }

            // Both items follow the autotest region, not the overall cloud support checked above.
            btnCloud.ShowIf(() => DealerSpecificProperties.IsCloudSupporting(Constants.AutotestChildRegion));
            barCloudStatus.ShowIf(() => DealerSpecificProperties.IsCloudSupporting(Constants.AutotestChildRegion));
        }

        /// <summary>
        /// Handles both region events. It refreshes the status bar caption and every
        /// region-dependent button except the Open-from-cloud/PC pair, which
        /// OnCloudConnectionChanged sets.
        /// </summary>
        private void Constants_AutotestChildRegionChanged(object sender, EventArgs e)
        {
            defaultRegion = Constants.AutotestChildRegion;
            // The caption comes from the sender. A sender that is not a SimpleRegion, such as a
            // null one, leaves the caption null.
            staticItemWorkscope.Caption = ( sender as SimpleRegion )?.GetFirstChildCaption( );
            btnCustomInspectionEditor.ShowIf(() => DealerSpecificProperties.AllowCustomInspectionEditor(Constants.AutotestChildRegion));
            btnCloud.ShowIf(() => DealerSpecificProperties.IsCloudSupporting(Constants.AutotestChildRegion));
            barCloudStatus.ShowIf(() => DealerSpecificProperties.IsCloudSupporting(Constants.AutotestChildRegion));
        }

        /// <summary>
        /// Fills the scope popup. With exactly one visible supported region, only its child items
        /// are listed. Otherwise scopes are listed with child submenus, as with three visible
        /// regions. Top links whose region is neither a master region nor allowed to host the
        /// autotest editor are then hidden.
        /// </summary>
        private void loadWorkscopes()
        {
            if ( Manager.AppUtility.InterlayerUtils.GetSupportedRegions().Where( x => x.IsVisible  ).ToList().Count == 1 )
            {
                pmWorkScope.ReloadPopupScopeWorkOnlyChilds(childItem_ItemClick);
            }
            else
            {
                pmWorkScope.ReloadWorkScopes(scopeItem_ItemClick, childItem_ItemClick);
            }

            foreach ( object item in pmWorkScope.ItemLinks )
            {
                var model = ( item as BarSubItemLink ).Item.Tag as DataBaseRegion;
                // Master regions stay visible even when the editor check fails for them.
                if ( !model.IsMasterRegion && !DealerSpecificProperties.AllowAutotestEditor( model.GetSimpleRegion() ) )
                {
                    ( item as BarSubItemLink ).Item.Visibility = BarItemVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Raised when the user picks another work scope here; the main window follows it.
        /// </summary>
        public event EventHandler RegionChangedByUser;

        /// <summary>
        /// Picking a child stores it as the default scope, then shows the Welcome tab. Because
        /// Welcome is then active, the forced activation call reads the new default child into
        /// AutotestChildRegion. The main window is told last.
        /// </summary>
        private void childItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if ( e.Item != null )
            {
                var childItem = e.Item.Tag as DataBaseRegion;
                if ( childItem != null )
                {
                    ApplicationSettings.SetDefaultScope(childItem);
                    pmWorkScope.HidePopup();
                    AddNewMDI("Welcome");
                    // Must follow SetDefaultScope, or GetDefaultChildRegion would still return the
                    // old child.
                    AutotestFormContainer_MdiChildActivate( null, null );
                    RegionChangedByUser?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A scope becomes the default only once a child is known for it, either remembered or, for
        /// a single-child scope, stored here. A scope with two children and none remembered changes
        /// nothing, and the popup stays open for a child pick.
        /// </summary>
        private void scopeItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if ( e.Item != null )
            {
                var scopeItem = e.Item.Tag as DataBaseRegion;

                var sItem = ApplicationSettings.ApplicationSettingsPOCO.ScopeWorkDictionary.GetChildRegion(scopeItem.Id);
                // only one child, create default selection
                if (!sItem.HasValue && scopeItem.ChildRegions.Count == 1)
                {
                    ApplicationSettings.SetDefaultScope(scopeItem.ChildRegions[0]);
                }


                // Read again because the single-child branch above may have just stored a child.
                if (ApplicationSettings.ApplicationSettingsPOCO.ScopeWorkDictionary.GetChildRegion(scopeItem.Id).HasValue)
                {
                    ApplicationSettings.SetDefaultScope(scopeItem.Id);
                    pmWorkScope.HidePopup();
                    AddNewMDI("Welcome");

                    AutotestFormContainer_MdiChildActivate(null, null);
                    RegionChangedByUser?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Before the scope popup shows, the default scope and its remembered child are bolded and
        /// every other entry reset to regular. This uses new Font objects built from the current
        /// ones. Every link must be a submenu whose Tag is a DataBaseRegion.
        /// </summary>
        private void pmScopeWork_Popup(object sender, EventArgs e)
        {
            foreach ( BarSubItemLink item in pmWorkScope.ItemLinks )
            {
                var scope = ( (DataBaseRegion)item.Item.Tag ).Id;

                if ( scope == ApplicationSettings.ApplicationSettingsPOCO.DefaultScope )
                    item.Item.ItemAppearance.Normal.Font = new Font( item.Item.ItemAppearance.Normal.Font, FontStyle.Bold );
                else
                    item.Item.ItemAppearance.Normal.Font = new Font( item.Item.ItemAppearance.Normal.Font, FontStyle.Regular );

                foreach ( BarItemLink childLink in item.Item.ItemLinks )
                {
                    // Depends only on the scope, so it is the same for every child of this scope.
                    var selectedChild = ApplicationSettings.ApplicationSettingsPOCO.ScopeWorkDictionary.GetChildRegion( scope );

                    // When no child is remembered the lookup is null, which never equals an Id, so
                    // no child is bolded.
                    if ( selectedChild == ( childLink.Item.Tag as DataBaseRegion ).Id )
                        childLink.Item.ItemAppearance.Normal.Font = new Font( childLink.Item.ItemAppearance.Normal.Font, FontStyle.Bold );
                    else
                        childLink.Item.ItemAppearance.Normal.Font = new Font( childLink.Item.ItemAppearance.Normal.Font, FontStyle.Regular );
                }
            }
        }

        /// <summary>
        /// Settings are persisted and the region handlers removed here. The cloud subscriptions are
        /// ended in Dispose instead.
        /// </summary>
        private void AutotestFormContainer_FormClosed(object sender, FormClosedEventArgs e)
        {
            ApplicationSettings.Serialize();
            Constants.AutotestChildRegionChanged -= Constants_AutotestChildRegionChanged;
            Constants.CurrentChildRegionChanged  -= Constants_AutotestChildRegionChanged;
        }

        private void AutotestFormContainer_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            // Turns off the ribbon's right-click customization menu.
            e.ShowCustomizationMenu = false;
        }

        /// <summary>
        /// Keeps the global region in step with the active tab. With Welcome active it is the
        /// default child scope. With an editor active it is the region in that editor's template
        /// header. Any other child hides the custom inspection button. It is also called directly
        /// with null arguments after a scope change, and then reads ActiveMdiChild.
        /// </summary>
        private void AutotestFormContainer_MdiChildActivate(object sender, EventArgs e)
        {
            if ( ActiveMdiChild == null )
                return;

            if ( ActiveMdiChild.Tag != null && ActiveMdiChild.Tag.Equals( "Welcome" ) )
            {
                Constants.AutotestChildRegion = ApplicationSettings.GetDefaultChildRegion();
                return;
            }
            else if ( ActiveMdiChild is AutotestForm )
            {
                Constants.AutotestChildRegion = (ActiveMdiChild as AutotestForm).GetAutotestTemplate().Header.DatabaseRegion;
                return;
            }

            btnCustomInspectionEditor.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// Same .atmpx picker as OpenAutotestDialog, but starting in the DemoFiles folder. If that
        /// path cannot be built, it returns without a message.
        /// </summary>
        private void btnOpenDemoFile_ItemClick( object sender, ItemClickEventArgs e )
        {
            string OpenFilePathName = "";
            using ( XtraOpenFileDialog dialog = new XtraOpenFileDialog
            {
                DefaultExt = ".atmpx",
                AddExtension = true,
                Filter = string.Format( Resources.DataFiles + " (*.{0})|*.{0}", "atmpx" ),
            } )
            {
                try
                {
                    dialog.InitialDirectory = Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles");

                }
                catch (Exception)
                {
                    return;
                }
                

                // Only Cancel is treated as no choice. OpenFile runs while the dialog is still
                // inside its using block.
                if ( dialog.ShowDialog( ) != System.Windows.Forms.DialogResult.Cancel )
                {
                    OpenFilePathName = dialog.FileName;
                }
                else
                {
                    return;
                }

                OpenFile( OpenFilePathName , DataStorageType.File, null );

            }
        }

        /// <summary>
        /// Opens the instrument connection window in autotest mode. Each file it reports is opened
        /// through OpenFile as a local file. Any exception is shown with its raw message.
        /// </summary>
        private void DownloadButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            InstrumentData instrumentData = null;
            try
            {


                using (var f = new Communication.ConnectForm())
                {
                    f.ShowAutotests        = true;
                    // instrumentData is never assigned, so the window always receives a null Model
                    // here.
                    f.Model                = instrumentData;
                    // The reported value is cast with as, so anything other than a string reaches
                    // OpenFile as null. The return value 0 is what the callback signature needs.
                    f.OpenAutotestForm     = (value) => { OpenFile(value as string , DataStorageType.File, null ); return 0; };

                    // The form may already be disposed by the end of construction, and then it is
                    // not shown.
                    if (!f.IsDisposed)
                    {
                        f.ShowDialog();
                    }
                   
                }
            }
            catch (Exception ex)
            {
                Manager.WindowsComponents.Prompt.ShowMessageBoxError(ex.Message);
            }
        }

        /// <summary>
        /// Resolves the target container: the argument, else the static instance, else it returns
        /// silently. It adds the file to the recent list even when the file is already open, then
        /// activates a child already showing the same full path. Only if there is none does it
        /// build a new editor under a progress splash.
        /// </summary>
        public static void OpenFile(string fileName, DataStorageType storageType,Common.ICloudFileInfo cloudFileInfo, AutotestFormContainer container = null)
        {
            if (container == null)
            {
                container = currentAutotestFormContainer;
            }

            if (container == null) return;

            // A null cloudFileInfo means a local file, recorded by path. Otherwise the cloud entry
            // is recorded.
            if (cloudFileInfo == null)
            {
                SettingsHelper.AddFileToRecentlyOpenedAutotests(fileName);
            }
            else
            {
                SettingsHelper.AddCloudFileToRecentlyOpenedAutotests(cloudFileInfo);
            }

            foreach ( Form item in container.MdiChildren )
            {
                try
                {
                    // Ordinal, case-sensitive comparison of full paths. So "C:\A.atmpx" and
                    // "c:\a.atmpx" count as different files and get two windows. A null template
                    // compares as no match.
                    if ( item is AutotestForm autotestForm && autotestForm.GetAutotestTemplate()?.FileArchiveInfo.FileInfo.FullName.Equals( fileName ) == true )
                    {
                        item.Activate();
                        return;
                    }
                }
                catch
                {
                    // A child that throws during the check is logged and skipped, and the search
                    // goes on.
                    MLogger.WriteError("Can not open autotest file (" + fileName + ").", true);
                }
            }
            try
            {
                SplashScreenManager.ShowForm( null, typeof( WaitProgressForm ), true, true );
                // Any cloud info is wrapped in a new CloudFileInformation. No wrapper is made for
                // local files.
                AutotestForm autotestForm = new AutotestForm( fileName, storageType, cloudFileInfo !=null ? new CloudFileInformation(cloudFileInfo) : null, createNew_ExistsUnsaved: false )
                {
                    MdiParent = container
                };

                // A form that disposed itself while loading is not shown. The splash still closes
                // in finally.
                if ( ! autotestForm.IsDisposed)
                {
                    autotestForm.Show( );
                }
              
            }
            catch ( Exception ex )
            {
                MLogger.WriteError("Can not open file", ex, true);
            }
            finally
            {
                // Closes the splash in every case: success, a disposed form, or an exception.
                SplashScreenManager.CloseForm( false );
            }
        }

        /// <summary>
        /// Opens a cloud file given only as a reference. It checks connectivity and asks the
        /// reference for its content info, which must be an IonFile. It downloads the file and
        /// opens the local copy as cloud storage. Unlike the dialog path, it shows no wait form and
        /// does not disable the ribbon.
        /// </summary>
        public static async Task OpenCloudFile(Common.ICloudFileInfo file, AutotestFormContainer container = null)
        {
            if (container == null)
            {
                container = currentAutotestFormContainer;
            }

            if (container == null) return;

            var cloudAvailability = CommonControls.Cloud.CloudTools.CheckIfAvailable();

            if (cloudAvailability != CommonControls.Cloud.CloudTools.CloudConnectivityStatus.OK)
            {
                Prompt.ShowMessageBoxError(cloudAvailability.StringFor(Messages.ResourceManager));
                return;
            }

            var cloudFileInfoResult = await file.GetContentInfo();

            if (cloudFileInfoResult.IsFailed)
            {
                MLogger.WriteError("Failed to open file.", true);
                // All errors are logged on one line joined by "; ". For example, errors "a" and
                // "b" give "a; b".
                MLogger.WriteError(string.Join("; ", cloudFileInfoResult.Errors.Select(a => a.Message)), true);
                return;
            }

          

            var result = await new CloudCommunication().OpenSelectedCloudFile(new CloudFileItem((IonFile)cloudFileInfoResult.Value, file.ProjectName), container);

            if (result.IsFailed)
            {
                return;
            }

            // The original reference is wrapped for the editor, so its project name travels with
            // it.
            OpenFile(result.Value.filePath, DataStorageType.Cloud, new CloudFileInformation(file), container);
        }

        /// <summary>
        /// Only one custom inspection window is kept. An open form registered under the name
        /// CustomInspectionContainer is reused after an info message. Otherwise a new one is
        /// created. Either way it is shown as a separate top-level window, not as a tab here.
        /// </summary>
        private void btnCustomInspectionEditor_ItemClick(object sender, ItemClickEventArgs e)
        {
            Form childForm = System.Windows.Forms.Application.OpenForms["CustomInspectionContainer"];
            if (childForm == null)
            {
                childForm = new CustomInspectionDefinitionContainer();
            }
            else
            {
                Prompt.ShowMessageBoxInfo(Messages.WindowAlreadyOpened);
                
            }

            childForm.Show();
        }

        /// <summary>
        /// Only the "Welcome" page is supported; any other name returns false. An existing child
        /// tagged "Welcome" is activated. Otherwise a new WelcomePage is created with that tag,
        /// which this loop and MdiChildActivate both use to recognise it.
        /// </summary>
        private bool AddNewMDI( string page )
        {
            try
            {
                if ( page == "Welcome" )
                {
                    foreach ( Form item in MdiChildren )
                    {
                        try
                        {
                            // Children without a Tag throw here. The empty catch skips them and
                            // moves on to the next child.
                            if ( item.Tag.Equals( "Welcome" ) )
                            {
                                item.Activate();
                                return true;
                            }
                        }
                        catch { }
                    }

                    WelcomePage welcomePage = new WelcomePage
                    {
                        Text = Resources.HomeCaption,
                        Tag = "Welcome",
                        MdiParent = this
                    };

                    welcomePage.Show();
                    // Activated after showing, so MdiChildActivate sees Welcome as the active
                    // child.
                    welcomePage.Activate();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch ( Exception e )
            {
                MLogger.WriteError( "Add new mdi error", e, true);
                return false;
            }
        }
        
        private void bbiHome_ItemClick( object sender, ItemClickEventArgs e )
        {
            AddNewMDI( "Welcome" );
        }

        /// <summary>
        /// Removes the new document group commands from the tab menu, so groups are made only by
        /// the tile buttons.
        /// </summary>
        private void TabbedView1_PopupMenuShowing( object sender, PopupMenuShowingEventArgs e )
        {
            e.Menu.Remove( TabbedViewControllerCommand.NewHorizontalDocumentGroup );
            e.Menu.Remove( TabbedViewControllerCommand.NewVerticalDocumentGroup );
        }

        private void barDockingMenuItem1_Popup(object sender, EventArgs e)
        {
            // A new EventsManager handles the popup and is disposed as soon as it returns.
            using (EventsManager t = new EventsManager())
            {
                t.barDockingMenuItem_Popup(sender, e);
            }
           
        }

        /// <summary>
        /// Inside one update batch, the layout is reset to a single group and a new group is
        /// created for the active document. The groups are then laid side by side. The button is
        /// enabled only when at least two documents are open.
        /// </summary>
        private void btnTileHorz_ItemClick( object sender, ItemClickEventArgs e )
        {
            documentManager1.BeginUpdate();
            tabbedView1.Controller.ResetLayout();
            tabbedView1.Controller.CreateNewDocumentGroup(tabbedView1.ActiveDocument as Document);
            tabbedView1.Orientation = Orientation.Horizontal;
            documentManager1.EndUpdate();
        }

        /// <summary>
        /// Same as horizontal tiling, with vertical orientation.
        /// </summary>
        private void btnTileVert_ItemClick( object sender, ItemClickEventArgs e )
        {
            documentManager1.BeginUpdate();
            tabbedView1.Controller.ResetLayout();
            tabbedView1.Controller.CreateNewDocumentGroup(tabbedView1.ActiveDocument as Document);
            tabbedView1.Orientation = Orientation.Vertical;
            documentManager1.EndUpdate();
        }

        private void btnCloseAll_ItemClick( object sender, ItemClickEventArgs e )
        {
            tabbedView1.Controller.CloseAll();
        }

        private void btnResetWindowLayout_ItemClick( object sender, ItemClickEventArgs e )
        {
            tabbedView1.Controller.ResetLayout();
        }

        private void tabbedView1_DocumentAdded( object sender, DocumentEventArgs e )
        {
            AllowViewButtons();
        }

        /// <summary>
        /// Tiling needs two or more documents, while close all, reset and switch need at least one.
        /// For example, one document enables only the last three, and none disables all five.
        /// </summary>
        private void AllowViewButtons()
        {
            var documentCount = tabbedView1.Documents.Count;
            var allowTile = documentCount >= 2;

            btnTileHorz.Enabled = allowTile;
            btnTileVert.Enabled = allowTile;

            btnCloseAll.Enabled = tabbedView1.Documents.Count > 0;
            btnResetLayout.Enabled = tabbedView1.Documents.Count > 0;
            btnSwitchWindows.Enabled = tabbedView1.Documents.Count > 0;
        }

        private void tabbedView1_DocumentClosed( object sender, DocumentEventArgs e )
        {
            AllowViewButtons();
        }

        private void pmSwitchWindows_Popup( object sender, EventArgs e )
        {
            // The menu is rebuilt by a task run synchronously on the UI thread, so the links
            // exist before the popup draws. Every popup clears the links
            // and adds one item per open document, whose Tag holds the document for
            // DocItem_ItemClick.
            var t = new Task(() =>
            {
                PopupMenu menu = sender as PopupMenu;
                menu.ClearLinks();

                foreach ( var document in tabbedView1.Documents )
                {
                    BarButtonItem barButtonItem = new BarButtonItem();

                    // A fixed small font for each entry. The items are rebuilt on every popup, so
                    // this is reapplied each time.
                    barButtonItem.ItemAppearance.Normal.Font = new Font("Helvetica", 8);
                    barButtonItem.Name = document.Caption;
                    barButtonItem.Caption = document.Caption;
                    barButtonItem.Tag = document;
                    barButtonItem.Enabled = true;
                    barButtonItem.ItemClick += new ItemClickEventHandler(this.DocItem_ItemClick);
                    
                    menu.AddItem(barButtonItem);
                }

            });
            // Runs the body on this UI thread before returning. Wait then rethrows any exception
            // from the body, wrapped in an AggregateException.
            t.RunSynchronously();
            t.Wait();
        }

        /// <summary>
        /// The Tag set in pmSwitchWindows_Popup holds the Document to activate.
        /// </summary>
        private void DocItem_ItemClick( object sender, ItemClickEventArgs e )
        {
            tabbedView1.Controller.Activate(e.Item.Tag as Document);
        }

        /// <summary>
        /// Fetches a remote XML document of links on a pool thread, takes its CloudLocation and
        /// hands it to the shell to open. The try/finally covers only starting the task, so the
        /// wait form is closed as soon as the task is queued. It does not wait for the download to
        /// finish.
        /// </summary>
        private void btnCloud_ItemClick(object sender, ItemClickEventArgs e)
        {
            SplashScreenManager.ShowForm(typeof(WaitFormAutoWidth));
            SplashScreenManager.Default.SetWaitFormCaption(ResourceDealer.Properties.Resources.PleaseWait);
            SplashScreenManager.Default.SetWaitFormDescription(Messages.ConnectionToCloud);

            string cloudLocation = "";
            try
            {
                Task t = new Task(() =>
                    {
                        try
                        {
                            // The address is built by joining MarketingSettingFolder, the
                            // MesmKopaKoda value and the XML file name. A null document means
                            // nothing came back and gives a message.
                            var doc = HttpRequestHelper.GetXDocument( DealerSpecificProperties.MarketingSettingFolder + ApplicationInfoBase.Current.MesmKopaKoda + "/MarketingLinks.xml" );
                            if (doc == null)
                            {
                                Prompt.ShowMessageBoxInfo(ResourceDealer.Properties.Resources.CanNotConnectToServer);
                                return;
                            }

                            cloudLocation = new MarketingLinks(doc).CloudLocation;
                            
                            if (cloudLocation == null)
                            {
                                Prompt.ShowMessageBoxInfo(ResourceDealer.Properties.Resources.CanNotConnectToServer);
                                return; 
                            }

                            // Process.Start with a single string hands the location to the shell,
                            // which opens it with its default handler.
                            Process.Start(cloudLocation);
                        }
                        catch
                        {
                            // Any failure in the task gives the same server message. The log line
                            // includes cloudLocation, which is still empty if the failure came
                            // before it was read.
                            Prompt.ShowMessageBoxError(ResourceDealer.Properties.Resources.CanNotConnectToServer);
                            MLogger.WriteError(ResourceDealer.Properties.Resources.CanNotConnectToServer + " on location " + cloudLocation, true);
                        }
                    }
                    );
                t.Start();
            }
            catch (Exception ex)
            {
                // Reached only by exceptions from creating or starting the task, not from its
                // body.
                MLogger.WriteError(ex.Message, true);
                if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                    SplashScreenManager.CloseDefaultWaitForm();

                Prompt.ShowMessageBoxError(ex.Message);
            }
            finally
            {
                if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                    SplashScreenManager.CloseDefaultWaitForm();
            }


        }

        /// <summary>
        /// Same flow as OpenCloudAutotestDialog. Shown in the Open popup when the local disk is the
        /// default save location.
        /// </summary>
        private async void btnOpenFromCloud_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (SplashScreenManager.Default != null) SplashScreenManager.CloseDefaultWaitForm();
                SplashScreenManager.ShowForm(typeof(WaitFormAutoWidth)); SplashScreenManager.Default.SetWaitFormCaption(ResourceDealer.Properties.Resources.PleaseWait); SplashScreenManager.Default.SetWaitFormDescription(Messages.ConnectionToCloud);
                ribbon.Enabled = false;

                var cloudAvailability = CommonControls.Cloud.CloudTools.CheckIfAvailable();

                if (cloudAvailability != CommonControls.Cloud.CloudTools.CloudConnectivityStatus.OK)
                {
                    Prompt.ShowMessageBoxError(cloudAvailability.StringFor(Messages.ResourceManager));
                    return;
                }

                using (var commonOpenDialog = new CommonControls.Forms.WinExplorer.CloudOpenDialog(".atmpx"))
                {
                    if (commonOpenDialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    var result = await new CloudCommunication().OpenSelectedCloudFile(commonOpenDialog.FocusedCloudFile, this);

                    if (result.IsFailed)
                    {
                        return;
                    }

                    using (new WaitCursor())
                    {
                        // The project name passed here is empty.
                        OpenFile(result.Value.filePath, DataStorageType.Cloud, new CloudFileInformation(result.Value.ionFile,""));
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message, true);
                if (SplashScreenManager.Default != null) SplashScreenManager.CloseDefaultWaitForm();
                Prompt.ShowMessageBoxError(Messages.ConnectionCloudLost);
                return;
            }
            finally
            {
                ribbon.Enabled = true; if (SplashScreenManager.Default != null) SplashScreenManager.CloseDefaultWaitForm();
            }
        }

        /// <summary>
        /// Deletions are ignored because NewIndex would not point at a live entry; a reset (NewIndex
        /// -1) only refreshes the status item. UI updates are marshalled to the form thread, since
        /// the log can change from other threads.
        /// </summary>
        private void CloudActivityLog_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                return;
            }

            if (sender is CloudActivityLog log)
            {
                MControl.InvokeIfRequired(this, () =>
                {
                    // Tooltip and status image are refreshed for every add, change or reset.
                    barCloudStatus.Hint = log.ToolTip;
                    barCloudStatus.ImageOptions.Image = CommonControls.Cloud.CloudTools.GetCloudStatusInfoBitmap();

                    // Only an entry at a real index whose status is Error raises the alert. It is
                    // anchored at the form's right and bottom edges.
                    if (e.NewIndex >= 0 && log[e.NewIndex].Status == RenleMex.FileStatus.Error)
                    {
                        syncErrorAlertControl1.Show(this,
                            log[e.NewIndex],
                            new Point(Right, Bottom));
                    }
                    
                });
            }
        }

        /// <summary>
        /// Finds the activity log entry whose File equals the failed file and shows the error alert
        /// for it. If no entry matches, nothing is shown.
        /// </summary>
        private void OnFileSyncError(ICachedFile file )
        {
            var itemInLog = CloudAgent.ActivityLog.FirstOrDefault( a => a.File.Equals( file ) );

            if(itemInLog != null)
            {
                // The delayed stream calls this on a timer thread, so the alert is shown on the
                // form's thread.
                MControl.InvokeIfRequired(this, () => syncErrorAlertControl1.Show(this,
                    itemInLog,
                    new Point(Right, Bottom)));
            }
        }

        /// <summary>
        /// Sets the cloud buttons from two inputs: cloud support in the autotest region, and the
        /// live connection. The popup offers the other location from the one btnOpen_ItemClick goes
        /// to. When the cloud is the default save location, Open goes to the cloud and the popup
        /// offers the PC. Otherwise Open goes local and the popup offers the cloud. Any exception
        /// is swallowed.
        /// </summary>
        private void OnCloudConnectionChanged()
        {
            try
            {
                // The throttled stream calls this on a timer thread, so the buttons are set on
                // the form's thread.
                MControl.InvokeIfRequired(this, () =>
                {
                    // Cloud actions are enabled only when the region supports the cloud and
                    // CloudAgent reports a connection.
                    var          cloudOnline = DealerSpecificProperties.IsCloudSupporting(Constants.AutotestChildRegion) && CloudAgent.IsConnected;

                    btnOpenFromCloud.Enabled = cloudOnline;
                    btnOpenFromCloud.ShowIf(()=> DealerSpecificProperties.IsCloudSupporting(Constants.AutotestChildRegion) && !ApplicationSettings.ApplicationSettingsPOCO.CloudAsDefaultSaveLocation);
                    btnOpenFromPC.ShowIf(() => DealerSpecificProperties.IsCloudSupporting(Constants.AutotestChildRegion) && ApplicationSettings.ApplicationSettingsPOCO.CloudAsDefaultSaveLocation);

                    btnCloud.Enabled = cloudOnline;
                    barCloudStatus.ImageOptions.Image = CommonControls.Cloud.CloudTools.GetCloudStatusInfoBitmap();
                });
            }
            catch
            { }

           
        }

        private void barCloudStatus_ItemClick(object sender, ItemClickEventArgs e)
        {

            BarItemLink link = e.Link;

            // AutoSize lets the container fit the log control before it is placed.
            popupControlContainer1.AutoSize = true;

            // Places the popup so its bottom-right corner meets the link's top-left. For example,
            // a link at (1800, 1000) and a 400×300 log put the popup at (1400, 700).
            popupControlContainer1.ShowPopup(barManager1, new Point(link.ScreenBounds.X - logControl.Width, link.ScreenBounds.Y - logControl.Height));

        }

        private void btnOpenFromPC_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenAutotestDialog();
        }

        /// <summary>
        /// Refreshes the tab icon and tooltip whenever a tab holding an autotest editor becomes
        /// active.
        /// </summary>
        private void documentManager1_DocumentActivate(object sender, DocumentEventArgs e)
        {
            if (e.Document?.Control is AutotestForm af)
            {
                UpdateIcon(af,e.Document);
            }
        }

        /// <summary>
        /// When no document is given, searches the views for one whose active document hosts this
        /// form. A form that is not active in any view gets no update. Cloud files get the cloud
        /// icon and the cloud location as tooltip. Local files get no icon; files under the temp
        /// path count as new and show the template name, others show their full path.
        /// </summary>
        public void UpdateIcon(AutotestForm autotestForm , BaseDocument document = null)
        {
            var doc = document ??
                      documentManager1.ViewCollection.Where(a => a.ActiveDocument.Control.Equals(autotestForm))
                          .Select(a => a.ActiveDocument).FirstOrDefault();

            if (doc is Document d)
            {
                var at = autotestForm.GetAutotestTemplate();

                var cloudInfo = at?.CloudFileInfo;

                if (cloudInfo != null)
                {
                    d.Image = AutoSequenceEditor.Properties.Resources.cloud_16;
                    d.TooltipTitle = AutoSequenceEditor.Properties.Resources.Cloud;
                    d.Tooltip = cloudInfo.GetFriendlyLocation();
                }
                else
                {
                    d.Image = null;
                    // A null template also counts as new, and then the tooltip is null.
                    var isNew = at?.FileArchiveInfo.FileInfo.FullName.StartsWith(Path.GetTempPath()) ?? true;
                    d.TooltipTitle = AutoSequenceEditor.Properties.Resources.Computer;

                    if (!isNew)
                    {
                        d.Tooltip = at.FileArchiveInfo.FileInfo.FullName;
                    }
                    else
                    {
                        d.Tooltip = at?.Name;
                    }
                }
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The cloud events outlive the window, so it stops following them.
                cloudSubscriptions.ForEach(x => x.Dispose());
                cloudSubscriptions.Clear();
                // Removing a handler that was never added, as when cloud support is off, has no
                // effect.
                CloudAgent.ActivityLog.ListChanged -= CloudActivityLog_ListChanged;
            }
            // Called last, after this window's own subscriptions are gone.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup inside BeginInit/EndInit and suspended layout. The ribbon always merges
        /// child ribbons and hides page headers. The document manager shows MDI children as tabs
        /// that cannot dock or float. The status bar holds the scope caption and the cloud status
        /// item. Several buttons start hidden until Load, the region handler or
        /// OnCloudConnectionChanged show them.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutotestFormContainer));
            ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            btnOpen = new DevExpress.XtraBars.BarButtonItem();
            pmOpen = new DevExpress.XtraBars.PopupMenu(components);
            btnOpenDemoFile = new DevExpress.XtraBars.BarButtonItem();
            btnOpenFromCloud = new DevExpress.XtraBars.BarButtonItem();
            btnOpenFromPC = new DevExpress.XtraBars.BarButtonItem();
            btnNew = new DevExpress.XtraBars.BarButtonItem();
            downloadButton = new DevExpress.XtraBars.BarButtonItem();
            btnCustomInspectionEditor = new DevExpress.XtraBars.BarButtonItem();
            btnWorkScope = new DevExpress.XtraBars.BarButtonItem();
            pmWorkScope = new DevExpress.XtraBars.PopupMenu(components);
            bbiHome = new DevExpress.XtraBars.BarButtonItem();
            btnTileHorz = new DevExpress.XtraBars.BarButtonItem();
            btnTileVert = new DevExpress.XtraBars.BarButtonItem();
            btnCloseAll = new DevExpress.XtraBars.BarButtonItem();
            btnResetLayout = new DevExpress.XtraBars.BarButtonItem();
            btnSwitchWindows = new DevExpress.XtraBars.BarButtonItem();
            pmSwitchWindows = new DevExpress.XtraBars.PopupMenu(components);
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            bar3 = new DevExpress.XtraBars.Bar();
            staticItemWorkscope = new DevExpress.XtraBars.BarStaticItem();
            barCloudStatus = new DevExpress.XtraBars.BarButtonItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            btnCloud = new DevExpress.XtraBars.BarButtonItem();
            imageCollection1 = new DevExpress.Utils.ImageCollection(components);
            pageHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            pageGroupFile = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            communicationPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            pageTools = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            pageSettings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            pageView = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(components);
            tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(components);
            syncErrorAlertControl1 = new CommonControls.ExtendedControls.SyncErrorAlertControl();
            popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(components);
            ((System.ComponentModel.ISupportInitialize)ribbon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pmOpen).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pmWorkScope).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pmSwitchWindows).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)documentManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabbedView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupControlContainer1).BeginInit();
            SuspendLayout();
            // 
            // ribbon
            // 
            ribbon.AllowMinimizeRibbon = false;
            ribbon.AutoHideEmptyItems = true;
            ribbon.ExpandCollapseItem.Id = 0;
            ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                ribbon.ExpandCollapseItem,
                ribbon.SearchEditItem,
                btnOpen,
                btnNew,
                btnOpenDemoFile,
                downloadButton,
                btnCustomInspectionEditor,
                btnWorkScope,
                bbiHome,
                btnTileHorz,
                btnTileVert,
                btnCloseAll,
                btnResetLayout,
                btnSwitchWindows,
                btnCloud,
                btnOpenFromCloud,
                btnOpenFromPC});
            ribbon.LargeImages = imageCollection1;
            resources.ApplyResources(ribbon, "ribbon");
            ribbon.MaxItemId = 18;
            ribbon.MdiMergeStyle = DevExpress.XtraBars.Ribbon.RibbonMdiMergeStyle.Always;
            ribbon.Name = "ribbon";
            ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
                pageHome,
                pageView});
            ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            ribbon.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            ribbon.ShowQatLocationSelector = false;
            ribbon.ShowToolbarCustomizeItem = false;
            ribbon.Toolbar.ShowCustomizeItem = false;
            ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(ribbon_ShowCustomizationMenu);
            // 
            // btnOpen
            // 
            btnOpen.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(btnOpen, "btnOpen");
            btnOpen.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            btnOpen.DropDownControl = pmOpen;
            btnOpen.Id = 1;
            btnOpen.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnOpen.ImageOptions.LargeImageIndex");
            btnOpen.MergeOrder = 2;
            btnOpen.Name = "btnOpen";
            btnOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnOpen_ItemClick);
            // 
            // pmOpen
            // 
            pmOpen.ItemLinks.Add(btnOpenDemoFile);
            pmOpen.ItemLinks.Add(btnOpenFromCloud);
            pmOpen.ItemLinks.Add(btnOpenFromPC);
            pmOpen.Name = "pmOpen";
            pmOpen.Ribbon = ribbon;
            // 
            // btnOpenDemoFile
            // 
            resources.ApplyResources(btnOpenDemoFile, "btnOpenDemoFile");
            btnOpenDemoFile.Id = 3;
            btnOpenDemoFile.Name = "btnOpenDemoFile";
            btnOpenDemoFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnOpenDemoFile_ItemClick);
            // 
            // btnOpenFromCloud
            // 
            resources.ApplyResources(btnOpenFromCloud, "btnOpenFromCloud");
            btnOpenFromCloud.Id = 16;
            btnOpenFromCloud.Name = "btnOpenFromCloud";
            btnOpenFromCloud.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            btnOpenFromCloud.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnOpenFromCloud_ItemClick);
            // 
            // btnOpenFromPC
            // 
            resources.ApplyResources(btnOpenFromPC, "btnOpenFromPC");
            btnOpenFromPC.Id = 17;
            btnOpenFromPC.Name = "btnOpenFromPC";
            btnOpenFromPC.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            btnOpenFromPC.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnOpenFromPC_ItemClick);
            // 
            // btnNew
            // 
            resources.ApplyResources(btnNew, "btnNew");
            btnNew.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            btnNew.Id = 2;
            btnNew.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnNew.ImageOptions.LargeImageIndex");
            btnNew.MergeOrder = 1;
            btnNew.Name = "btnNew";
            btnNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnNew_ItemClick);
            // 
            // downloadButton
            // 
            resources.ApplyResources(downloadButton, "downloadButton");
            downloadButton.Id = 4;
            downloadButton.ImageOptions.LargeImageIndex = (int)resources.GetObject("downloadButton.ImageOptions.LargeImageIndex");
            downloadButton.Name = "downloadButton";
            downloadButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(DownloadButton_ItemClick);
            // 
            // btnCustomInspectionEditor
            // 
            resources.ApplyResources(btnCustomInspectionEditor, "btnCustomInspectionEditor");
            btnCustomInspectionEditor.Id = 5;
            btnCustomInspectionEditor.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnCustomInspectionEditor.ImageOptions.LargeImageIndex");
            btnCustomInspectionEditor.Name = "btnCustomInspectionEditor";
            btnCustomInspectionEditor.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            btnCustomInspectionEditor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnCustomInspectionEditor_ItemClick);
            // 
            // btnWorkScope
            // 
            btnWorkScope.ActAsDropDown = true;
            btnWorkScope.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(btnWorkScope, "btnWorkScope");
            btnWorkScope.DropDownControl = pmWorkScope;
            btnWorkScope.Id = 6;
            btnWorkScope.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnWorkScope.ImageOptions.LargeImageIndex");
            btnWorkScope.Name = "btnWorkScope";
            // 
            // pmWorkScope
            // 
            pmWorkScope.Name = "pmWorkScope";
            pmWorkScope.Ribbon = ribbon;
            pmWorkScope.Popup += new System.EventHandler(pmScopeWork_Popup);
            // 
            // bbiHome
            // 
            resources.ApplyResources(bbiHome, "bbiHome");
            bbiHome.Id = 7;
            bbiHome.ImageOptions.LargeImageIndex = (int)resources.GetObject("bbiHome.ImageOptions.LargeImageIndex");
            bbiHome.Name = "bbiHome";
            bbiHome.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(bbiHome_ItemClick);
            // 
            // btnTileHorz
            // 
            resources.ApplyResources(btnTileHorz, "btnTileHorz");
            btnTileHorz.Id = 9;
            btnTileHorz.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnTileHorz.ImageOptions.LargeImageIndex");
            btnTileHorz.Name = "btnTileHorz";
            btnTileHorz.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnTileHorz_ItemClick);
            // 
            // btnTileVert
            // 
            resources.ApplyResources(btnTileVert, "btnTileVert");
            btnTileVert.Id = 10;
            btnTileVert.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnTileVert.ImageOptions.LargeImageIndex");
            btnTileVert.Name = "btnTileVert";
            btnTileVert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnTileVert_ItemClick);
            // 
            // btnCloseAll
            // 
            resources.ApplyResources(btnCloseAll, "btnCloseAll");
            btnCloseAll.Id = 11;
            btnCloseAll.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnCloseAll.ImageOptions.LargeImageIndex");
            btnCloseAll.Name = "btnCloseAll";
            btnCloseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnCloseAll_ItemClick);
            // 
            // btnResetLayout
            // 
            resources.ApplyResources(btnResetLayout, "btnResetLayout");
            btnResetLayout.Id = 12;
            btnResetLayout.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnResetLayout.ImageOptions.LargeImageIndex");
            btnResetLayout.Name = "btnResetLayout";
            btnResetLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnResetWindowLayout_ItemClick);
            // 
            // btnSwitchWindows
            // 
            btnSwitchWindows.ActAsDropDown = true;
            btnSwitchWindows.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(btnSwitchWindows, "btnSwitchWindows");
            btnSwitchWindows.DropDownControl = pmSwitchWindows;
            btnSwitchWindows.Id = 13;
            btnSwitchWindows.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnSwitchWindows.ImageOptions.LargeImageIndex");
            btnSwitchWindows.Name = "btnSwitchWindows";
            // 
            // pmSwitchWindows
            // 
            pmSwitchWindows.Manager = barManager1;
            pmSwitchWindows.Name = "pmSwitchWindows";
            pmSwitchWindows.Popup += new System.EventHandler(pmSwitchWindows_Popup);
            // 
            // barManager1
            // 
            barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                bar3});
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                staticItemWorkscope,
                barCloudStatus});
            barManager1.MaxItemId = 2;
            barManager1.StatusBar = bar3;
            // 
            // bar3
            // 
            bar3.BarName = "Status bar";
            bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            bar3.DockCol = 0;
            bar3.DockRow = 0;
            bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(staticItemWorkscope),
                new DevExpress.XtraBars.LinkPersistInfo(barCloudStatus)});
            bar3.OptionsBar.AllowQuickCustomization = false;
            bar3.OptionsBar.DrawDragBorder = false;
            bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(bar3, "bar3");
            // 
            // staticItemWorkscope
            // 
            resources.ApplyResources(staticItemWorkscope, "staticItemWorkscope");
            staticItemWorkscope.Id = 0;
            staticItemWorkscope.Name = "staticItemWorkscope";
            // 
            // barCloudStatus
            // 
            barCloudStatus.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            barCloudStatus.Id = 1;
            barCloudStatus.ImageOptions.Image = AutoSequenceEditor.Properties.Resources.greydot_8;
            barCloudStatus.Name = "barCloudStatus";
            barCloudStatus.VisibleInSearchMenu = false;
            barCloudStatus.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            barCloudStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barCloudStatus_ItemClick);
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            resources.ApplyResources(barDockControlTop, "barDockControlTop");
            barDockControlTop.Manager = barManager1;
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
            barDockControlBottom.Manager = barManager1;
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
            barDockControlLeft.Manager = barManager1;
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            resources.ApplyResources(barDockControlRight, "barDockControlRight");
            barDockControlRight.Manager = barManager1;
            // 
            // btnCloud
            // 
            resources.ApplyResources(btnCloud, "btnCloud");
            btnCloud.Id = 15;
            btnCloud.ImageOptions.LargeImageIndex = (int)resources.GetObject("btnCloud.ImageOptions.LargeImageIndex");
            btnCloud.Name = "btnCloud";
            btnCloud.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnCloud_ItemClick);
            // 
            // imageCollection1
            // 
            resources.ApplyResources(imageCollection1, "imageCollection1");
            imageCollection1.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageCollection1.ImageStream");
            imageCollection1.RegisterAssemblies(new string[] {
                "ImageLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=170fa1095c01c298"});
            imageCollection1.Images.SetKeyName(0, "document.png");
            imageCollection1.Images.SetKeyName(1, "folder_32.png");
            imageCollection1.Images.SetKeyName(2, "download_32.png");
            imageCollection1.Images.SetKeyName(3, "InspectionEdit.png");
            imageCollection1.Images.SetKeyName(4, "world_32.png");
            imageCollection1.Images.SetKeyName(5, "home_32.png");
            imageCollection1.Images.SetKeyName(6, "connect_32.png");
            imageCollection1.Images.SetKeyName(7, "space_evenly_horizontal_32.png");
            imageCollection1.Images.SetKeyName(8, "space_evenly_vertical_32.png");
            imageCollection1.Images.SetKeyName(9, "close_32.png");
            imageCollection1.Images.SetKeyName(10, "layout_32.png");
            imageCollection1.Images.SetKeyName(11, "switch_windows.png");
            imageCollection1.InsertImage(1, "cloud_From_32_fix.png", "ImageLibrary.Images._32.cloud_From_32_fix.png", 12);
            imageCollection1.Images.SetKeyName(12, "cloud_From_32_fix.png");
            imageCollection1.InsertImage(1, "cloud_32.png", "ImageLibrary.Images._32.cloud_32.png", 13);
            imageCollection1.Images.SetKeyName(13, "cloud_32.png");
            // 
            // pageHome
            // 
            pageHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                pageGroupFile,
                communicationPageGroup,
                pageTools,
                pageSettings});
            pageHome.Name = "pageHome";
            resources.ApplyResources(pageHome, "pageHome");
            // 
            // pageGroupFile
            // 
            pageGroupFile.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            pageGroupFile.ItemLinks.Add(bbiHome);
            pageGroupFile.ItemLinks.Add(btnNew);
            pageGroupFile.ItemLinks.Add(btnOpen);
            pageGroupFile.MergeOrder = 0;
            pageGroupFile.Name = "pageGroupFile";
            resources.ApplyResources(pageGroupFile, "pageGroupFile");
            // 
            // communicationPageGroup
            // 
            communicationPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            communicationPageGroup.ItemLinks.Add(downloadButton);
            communicationPageGroup.Name = "communicationPageGroup";
            resources.ApplyResources(communicationPageGroup, "communicationPageGroup");
            // 
            // pageTools
            // 
            pageTools.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            pageTools.ItemLinks.Add(btnCloud);
            pageTools.ItemLinks.Add(btnCustomInspectionEditor);
            pageTools.Name = "pageTools";
            resources.ApplyResources(pageTools, "pageTools");
            // 
            // pageSettings
            // 
            pageSettings.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            pageSettings.ItemLinks.Add(btnWorkScope);
            pageSettings.Name = "pageSettings";
            resources.ApplyResources(pageSettings, "pageSettings");
            // 
            // pageView
            // 
            pageView.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                ribbonPageGroup1});
            pageView.Name = "pageView";
            resources.ApplyResources(pageView, "pageView");
            // 
            // ribbonPageGroup1
            // 
            ribbonPageGroup1.ItemLinks.Add(btnTileHorz);
            ribbonPageGroup1.ItemLinks.Add(btnTileVert);
            ribbonPageGroup1.ItemLinks.Add(btnCloseAll);
            ribbonPageGroup1.ItemLinks.Add(btnResetLayout);
            ribbonPageGroup1.ItemLinks.Add(btnSwitchWindows);
            ribbonPageGroup1.Name = "ribbonPageGroup1";
            // 
            // documentManager1
            // 
            documentManager1.MdiParent = this;
            documentManager1.MenuManager = ribbon;
            documentManager1.View = tabbedView1;
            documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
                tabbedView1});
            documentManager1.DocumentActivate += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(documentManager1_DocumentActivate);
            // 
            // tabbedView1
            // 
            tabbedView1.DocumentGroupProperties.ShowDocumentSelectorButton = false;
            tabbedView1.DocumentProperties.AllowDock = false;
            tabbedView1.DocumentProperties.AllowFloat = false;
            tabbedView1.DocumentProperties.AllowFloatOnDoubleClick = false;
            tabbedView1.DocumentAdded += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(tabbedView1_DocumentAdded);
            tabbedView1.DocumentClosed += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(tabbedView1_DocumentClosed);
            tabbedView1.PopupMenuShowing += new DevExpress.XtraBars.Docking2010.Views.PopupMenuShowingEventHandler(TabbedView1_PopupMenuShowing);
            // 
            // syncErrorAlertControl1
            // 
            syncErrorAlertControl1.CloudActivityLogItem = null;
            syncErrorAlertControl1.OffsetLocation = new System.Drawing.Point(0, 0);
            syncErrorAlertControl1.Owner = null;
            // 
            // popupControlContainer1
            // 
            popupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(popupControlContainer1, "popupControlContainer1");
            popupControlContainer1.Name = "popupControlContainer1";
            // 
            // AutotestFormContainer
            // 
            AllowMdiBar = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(popupControlContainer1);
            Controls.Add(ribbon);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("AutotestFormContainer.IconOptions.Icon");
            IsMdiContainer = true;
            Name = "AutotestFormContainer";
            Ribbon = ribbon;
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(AutotestFormContainer_FormClosing);
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(AutotestFormContainer_FormClosed);
            Load += new System.EventHandler(AutotestFormContainer_Load);
            MdiChildActivate += new System.EventHandler(AutotestFormContainer_MdiChildActivate);
            ((System.ComponentModel.ISupportInitialize)ribbon).EndInit();
            ((System.ComponentModel.ISupportInitialize)pmOpen).EndInit();
            ((System.ComponentModel.ISupportInitialize)pmWorkScope).EndInit();
            ((System.ComponentModel.ISupportInitialize)pmSwitchWindows).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection1).EndInit();
            ((System.ComponentModel.ISupportInitialize)documentManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabbedView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupControlContainer1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
