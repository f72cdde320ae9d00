/*
 * Builds a start page that lists recently used files and demo archives and shows marketing video
 * links and a news feed fetched by an RSS manager. WelcomePage_Load sets everything up in order:
 * it creates the RssManager, subscribes to its two parse-completed events and starts it, applies
 * the dealer-specific panel visibility and optional splash image, fills the demo list, binds the
 * recent-files list and only then attaches the list and timer handlers. Click handlers reach the
 * MainForm two levels up the parent chain to open local or cloud databases or to create a new one.
 * Hovering over a recent file restarts a one-shot timer whose tick shows a tooltip for the hovered
 * item, and Dispose detaches those handlers again.
 */
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Manager.AppUtility;
using Manager.ExtendedControls;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using CommonControls.UserControls;
using Manager.Main.Rss;
using Manager.Helpers;

namespace Manager.Controls
{
    public class WelcomePage : XtraForm
    {
        /// <summary>
        /// Stays null until WelcomePage_Load creates it, so picRefresh_MouseClick relies on Load
        /// having run first.
        /// </summary>
        private RssManager _rssFeedManager;
        /// <summary>
        /// Holds whatever Current returned when the form was constructed; every dealer check in
        /// this form reads this one instance.
        /// </summary>
        private readonly DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        public WelcomePage()
        {
            InitializeComponent();
            // Sets the 2000 ms hover delay before a recent-file tooltip appears; the Tick handler
            // is only wired later by AttachHandlers.
            timer.Interval = 2000;
        }

        /// <summary>
        /// Runs at the end of Load, after the lists have data, and DetachHandlers in Dispose
        /// removes exactly the same four subscriptions.
        /// </summary>
        private void AttachHandlers()
        {
            recentOpentFilesView.MouseItemClicked += RecentOpentFilesView_MouseItemClicked;
            recentOpentFilesView.MouseMove += RecentOpentFilesView_MouseMove;
            demoFilesView.LinkClicked += ListView1_LinkClicked;
            timer.Tick += Timer_Tick;
        }
        private void DetachHandlers()
        {
            recentOpentFilesView.MouseItemClicked -= RecentOpentFilesView_MouseItemClicked;
            recentOpentFilesView.MouseMove -= RecentOpentFilesView_MouseMove;
            demoFilesView.LinkClicked -= ListView1_LinkClicked;
            timer.Tick -= Timer_Tick;
        }

        /// <summary>
        /// Last pointer position over the recent-files list, used to ignore MouseMove events that
        /// report no real movement.
        /// </summary>
        private Point lastLocation = new Point(0, 0);

        private void RecentOpentFilesView_MouseMove(object sender, MouseEventArgs e)
        {
            // A real move hides any hint and restarts the timer, so the hint appears 2 s after the
            // pointer stops: moves at 0 s and 0.5 s, then rest, give a tick at 2.5 s.
            if (MMath.GetDistance(lastLocation, e.Location) > 0)
            {
                toolTipController1.HideHint();
                timer.Stop();
                timer.Start();
                lastLocation = e.Location;
            }
        }
        private readonly Timer timer = new Timer();
        /// <summary>
        /// One-shot: it stops itself after each tick, and GetHoveredIndex yields -1 (or the view is
        /// null) when nothing is under the pointer, so no hint is shown.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {


            int hoveredIndex = recentOpentFilesView?.GetHoveredIndex() ?? -1;
            if (hoveredIndex != -1)
            {
                toolTipController1.ShowHint(recentOpentFilesView.Feed.ElementAt(hoveredIndex));
            }
            timer.Stop();
        }


        /// <summary>
        /// This async void handler catches and logs every exception, including ones from the
        /// awaited cloud open. A left click on an item's delete area asks for confirmation and
        /// removes the entry; any other left click opens the file. Other buttons show the context
        /// menu.
        /// </summary>
        private async void RecentOpentFilesView_MouseItemClicked(object sender, ScrollableListView.MouseItemClickedEventArgs e)
        {
            try
            {
                if (e.Buttons == MouseButtons.Left)
                {
                    // Assumes every item is a CachedListItem; a failed cast lands in the catch
                    // below and is only logged.
                    if (((NiceListView.CachedListItem)e.ListItem).ShouldBeDeleted(e.Point))
                    {
                        if (Prompt.ShowMessageBoxQuestion(Messages.RemoveItemFromList))
                        {
                            // e.Index indexes the same settings collection that Load bound to the
                            // view, so list order and settings order must match.
                            ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles.RemoveAt(e.Index);
                        }
                        return;
                    }
                    // If the form is not hosted two levels under a MainForm, the click does
                    // nothing.
                    var parent = Parent.Parent as MainForm;
                    if (parent == null)
                    {
                        return;
                    }

                    // The local file is tried first and the cloud entry only when that returns
                    // null; if both are null, nothing is opened.
                    var fileInfo = SettingsHelper.RecentlyUsedFile.ResolveFile(ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles.ElementAt(e.Index));
                    if (fileInfo != null)
                    {
                        // The local overload is not awaited here, unlike the cloud overload below.
                        parent.OpenDatabase(fileInfo.FullName, false);
                    }
                    else
                    {
                        var cloudFileInfo = SettingsHelper.RecentlyUsedFile.ResolveCloudFile(ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles.ElementAt(e.Index));
                        if (cloudFileInfo != null)
                        {
                            await parent.OpenDatabase(cloudFileInfo);
                        }
                    }
                    return;
                }
                // For right or middle clicks, the popup appears at the click point converted to
                // screen coordinates, but only for entries that do not resolve as a cloud file.
                var cloudFile = SettingsHelper.RecentlyUsedFile.ResolveCloudFile(ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles.ElementAt(e.Index));
                if (cloudFile == null)
                {
                    popupMenu1.ShowPopup(recentOpentFilesView.PointToScreen(e.Point));
                }

            }
            catch (Exception ex)
            {
                MLogger.WriteError(nameof(RecentOpentFilesView_MouseItemClicked), ex);
            }
        }



        /// <summary>
        /// Opens the clicked demo archive path; a failure is logged and reported to the user
        /// together with that path.
        /// </summary>
        private void ListView1_LinkClicked(object sender, ScrollableLinkList.LinkClickedEventArgs e)
        {
            try
            {
                (this.Parent.Parent as MainForm)?.OpenDatabase(e.Link, false);
            }
            catch (Exception ex)
            {
                MLogger.WriteError(nameof(ListView1_LinkClicked), ex);
                Prompt.ShowMessageBoxError(string.Format(ErrorMessages.CaNotOpenFile, e.Link));
            }
        }

        /// <summary>
        /// Opens from the cloud only when the dealer supports cloud in the current region and the
        /// settings make cloud the default save location; otherwise it uses the local open path.
        /// </summary>
        private async void PicOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.Parent.Parent is MainForm parent)
                {
                    if (!(DealerSpecificProperties.IsCloudSupporting(Constants.CurrentRegion) && ApplicationSettings.ApplicationSettingsPoco.CloudAsDefaultSaveLocation))
                    {
                        parent.OpenDatabase();
                        return;
                    }
                    await parent.OpenCloudDatabase();
                }
            }
            catch (Exception ex)
            {
                MLogger.Logger.Error(ex, nameof(PicOpenFile_Click));
            }
        }

        /// <summary>
        /// Despite the name, this creates a new database; the designer wires it to
        /// pictureEdit2.Click.
        /// </summary>
        private void picOpen_Click(object sender, EventArgs e)
        {
            (this.Parent.Parent as MainForm)?.CreateNewDatabase();
        }

        /// <summary>
        /// Restarts the RSS fetch, so fresh results arrive again through the two parse-completed
        /// handlers.
        /// </summary>
        private void picRefresh_MouseClick(object sender, MouseEventArgs e)
        {
            _rssFeedManager.Start();
        }

        private void picRefresh_MouseMove(object sender, MouseEventArgs e)
        {
            (sender as PictureEdit).Cursor = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Launches the application URL through the shell; Load attaches this to the optional
        /// splash picture.
        /// </summary>
        private void Pic_Click(object sender, EventArgs e)
        {
            var url = ApplicationInfoBase.Current.Url;
            Process.Start(url);
        }

        /// <summary>
        /// The InvokeRequired check lets the event come from any thread while FillVideosLinks runs
        /// on pnlVideos' thread; a null argument passes null links, which hides the video panel.
        /// </summary>
        private void _rssFeedManager_MarketingLinksParseCompleted(object sender, MarketingLinksArgument e)
        {
            try
            {
                if (pnlVideos.InvokeRequired)
                {
                    pnlVideos.Invoke(new System.Windows.Forms.MethodInvoker(() => { FillVideosLinks(e?.MarketLinks); }));
                }
                else
                {
                    FillVideosLinks(e?.MarketLinks);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message);
            }
        }
        /// <summary>
        /// A null argument hides the news control; otherwise the feed is assigned and started on
        /// the control's thread, and the form itself is made visible.
        /// </summary>
        private void _rssFeedManager_NewsFeedParseCompleted(object sender, NewsFeedArgument e)
        {
            try
            {
                if (e == null)
                {
                    MControl.InvokeIfRequired(newsFeed1, () => newsFeed1.Visible = false);
                    return;
                }
                MControl.InvokeIfRequired(newsFeed1, () =>
                {
                    this.Visible = true;
                    newsFeed1.NewsFeed = e.NewsFeed;
                    newsFeed1.Start();
                });
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message);
            }
        }


        /// <summary>
        /// Trims the value, requires it to start with "http" and rejects any value ending in "bat",
        /// "exe" or "com". Both checks are case-sensitive and need no dot, so a value ending in
        /// "telecom" is rejected too.
        /// </summary>
        private bool IsLinkSafe(string link)
        {
            link = link.Trim();
            if (!link.StartsWith("http"))
                return false;
            foreach (var s in new string[] { "bat", "exe", "com" })
            {
                if (link.EndsWith(s))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Collects the zip archives in the DemoFiles folder under the common documents folder and
        /// shows panelDemo only when at least one is found.
        /// </summary>
        public void addDemoFilesLinkToPanel()
        {
            // 결과를 저장하기 위한 ObservableCollection 선언
            var demoFilesFullPath = new ObservableCollection<string>();

            try
            {
                // 지정된 경로에서 파일 목록을 가져옵니다.
                string[] initialPath = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"));

                // ZIP_FILE_EXTENSION으로 끝나는지 확인하여 ObservableCollection에 추가합니다.
                foreach (var file in initialPath.Where(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION)))
                {
                    demoFilesFullPath.Add(file);
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing folder, becomes null, so panelDemo keeps its
                // designer visibility exactly as it does for an empty folder.
                demoFilesFullPath = null;
            }

            if (demoFilesFullPath != null && demoFilesFullPath.Count > 0)
            {
                panelDemo.Visible = true;
                demoFilesView.SetDataSource(demoFilesFullPath);
            }
        }

        /// <summary>
        /// The skin colour is applied outside the try; every later step shares one try with an
        /// empty catch, so an early failure silently skips the rest, including the data binding and
        /// AttachHandlers.
        /// </summary>
        private void WelcomePage_Load(object sender, EventArgs e)
        {
            Color commonSkinColor = DevExpress.Skins.CommonSkins.GetSkin(UserLookAndFeel.Default).Colors["Control"];
            xtraScrollableControl1.BackColor = commonSkinColor;
            try
            {

                _rssFeedManager = new RssManager();
                _rssFeedManager.MarketingLinksParseCompleted += _rssFeedManager_MarketingLinksParseCompleted;
                _rssFeedManager.NewsFeedParseCompleted += _rssFeedManager_NewsFeedParseCompleted;
                // Fetching starts before the visibility flags below are applied; results arrive
                // later through the handlers.
                _rssFeedManager.Start();

                pnlVideos.Visible = DealerSpecificProperties.VideoPanelAllowed;
                newsFeed1.Visible = DealerSpecificProperties.NewsPanelAllowed;

                // The splash picture sits right of pnlVideos and is sized from panelControl1 minus
                // margins: a width of 1000 with pnlVideos.Right at 400 gives 1000-400-80 = 520.
                // FillVideosLinks never sets pnlVideos visible again, so the splash replaces the
                // video panel.
                if (DealerSpecificProperties.SplashScreenOnWelcomePage)
                {
                    var picTablogo = new PictureEdit
                    {
                        Location =
                            new Point(pnlVideos.Right, panelControl2.Top),
                        Size =
                            new Size(panelControl1.Width - pnlVideos.Right - 80,
                                     panelControl1.Height - pnlVideos.Top - 130),
                        EditValue = DealerSpecificProperties.SplashScreen,
                        Image = DealerSpecificProperties.SplashScreen,
                        Anchor = AnchorStyles.Top | AnchorStyles.Right,
                        Properties =
                        {
                            PictureAlignment = ContentAlignment.TopLeft,
                            SizeMode = PictureSizeMode.Squeeze,
                            BorderStyle = BorderStyles.NoBorder
                        },
                        BackColor = Color.Transparent
                    };
                    picTablogo.Click += Pic_Click;
                    picTablogo.Properties.AllowFocused = false;
                    picTablogo.Properties.ShowMenu = false;
                    panelControl1.Controls.Add(picTablogo);
                    // Moves the scrollable container that holds pnlVideos behind the new picture
                    // in z-order.
                    xtraScrollableControl1.SendToBack();
                    pnlVideos.Visible = false;
                }
                // 패널에 파일 경로 설정. 패널이 비여있으면 단순히 컨트롤 숨기기.
                addDemoFilesLinkToPanel();

                loadNewsFeed();

                // 패널에 최근에 사용한 파일 경로 설정
                recentOpentFilesView.SetDataSource(ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles);
                AttachHandlers();
                // Measured after SetDataSource so the height fits the demo items just loaded.
                demoFilesView.Height = demoFilesView.CalculateHeight();
            }
            catch
            {
                
            }
           
        }

        private void loadNewsFeed()
        {
        }

        /// <summary>
        /// Stacks at most five VideoLink controls (i from 0 to 4) from y=40 with 5 px gaps, then a
        /// FollowUsControl, then resizes the panel to fit. With items 60 px high the tops are 40,
        /// 105, 170, 235 and 300, the follow control sits at 365, and the panel height becomes 365
        /// + follow.Height + 3.
        /// </summary>
        private void FillVideosLinks(MarketingLinks marketLinks)
        {
            if (marketLinks == null)
            {
                pnlVideos.Visible = false;
                lblVideos.Visible = false;
                return;
            }

            lblVideos.Visible = true;
            int i = 0;
            int top = 40;
            foreach (var videoLink in marketLinks.VideoLinks)
            {
                if (i > 4)
                    break;
                var panel = new VideoLink
                {
                    NamedLink = videoLink,
                    Location = new Point(3, top)
                };
                top += (panel.Height + 5);
                panel.SetVideoImage(videoLink.Link);
                pnlVideos.Controls.Add(panel);
                i++;
            }
            var follow = new FollowUsControl();
            follow.FollowLinks = marketLinks.FollowUsLinks;
            follow.Location = new Point(3, top);
            pnlVideos.Controls.Add(follow);

            pnlVideos.Height = top + follow.Height + 3;
        }

        /// <summary>
        /// Keeps the list 60 px shorter than its panel, which leaves room for the caption label
        /// above it.
        /// </summary>
        private void panelRecentFiles_SizeChanged(object sender, EventArgs e)
        {
            recentOpentFilesView.Height = panelRecentFiles.Height - 60;
            recentOpentFilesView.Refresh();
        }

        /// <summary>
        /// The context menu's single item selects the file in its folder when it exists locally; it
        /// warns only for non-cloud entries, so a missing cloud entry does nothing.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            NiceListView.ListItem item = recentOpentFilesView.SelectedItem as NiceListView.ListItem;
            if (item?.File != null && item.File.Exists)
                MFile.OpenFolderAndSelectFile(item.File.FullName);
            else if (item != null && item.CloudFile == null)
                Prompt.ShowMessageBoxWarning(string.Format(Messages.FileNotExists, item.File?.Name));
        }

        /// <summary>
        /// Handlers are detached on both the disposing and finalizer paths, before the components
        /// container is disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            DetachHandlers();
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout; most sizes, fonts and texts come from the form's resource file via
        /// ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this.lblRecentFilesCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.pnlVideos = new DevExpress.XtraEditors.PanelControl();
            this.lblVideos = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelRecentFiles = new DevExpress.XtraEditors.PanelControl();
            this.recentOpentFilesView = new Manager.ExtendedControls.NiceListView();
            this.panelDemo = new DevExpress.XtraEditors.PanelControl();
            this.demoFilesView = new Manager.ExtendedControls.NiceListView();
            this.lblDemoFiles = new DevExpress.XtraEditors.LabelControl();
            this.newsFeed1 = new CommonControls.UserControls.NewsFeedControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.PicOpenFile = new DevExpress.XtraEditors.PictureEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlVideos)).BeginInit();
            this.pnlVideos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelRecentFiles)).BeginInit();
            this.panelRecentFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelDemo)).BeginInit();
            this.panelDemo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicOpenFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();

            this.lblRecentFilesCaption.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblRecentFilesCaption.Appearance.Font")));
            this.lblRecentFilesCaption.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblRecentFilesCaption.Appearance.Options.UseFont = true;
            this.lblRecentFilesCaption.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblRecentFilesCaption, "lblRecentFilesCaption");
            this.lblRecentFilesCaption.Name = "lblRecentFilesCaption";

            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(138, 186, 242);
            this.panelControl1.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("panelControl1.Appearance.BackColor2")));
            this.panelControl1.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("panelControl1.Appearance.GradientMode")));
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Controls.Add(this.xtraScrollableControl1);
            this.panelControl1.Controls.Add(this.newsFeed1);
            this.panelControl1.Controls.Add(this.pictureEdit2);
            this.panelControl1.Controls.Add(this.PicOpenFile);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";

            resources.ApplyResources(this.xtraScrollableControl1, "xtraScrollableControl1");
            this.xtraScrollableControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xtraScrollableControl1.Appearance.Options.UseBackColor = true;
            this.xtraScrollableControl1.Controls.Add(this.pnlVideos);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";

            this.pnlVideos.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlVideos.Appearance.Options.UseBackColor = true;
            this.pnlVideos.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlVideos.Controls.Add(this.lblVideos);
            resources.ApplyResources(this.pnlVideos, "pnlVideos");
            this.pnlVideos.Name = "pnlVideos";

            this.lblVideos.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblVideos.Appearance.Font")));
            this.lblVideos.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblVideos.Appearance.Options.UseFont = true;
            this.lblVideos.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblVideos, "lblVideos");
            this.lblVideos.Name = "lblVideos";

            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.panelRecentFiles);
            this.panelControl2.Controls.Add(this.panelDemo);
            this.panelControl2.Name = "panelControl2";

            this.panelRecentFiles.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelRecentFiles.Controls.Add(this.recentOpentFilesView);
            this.panelRecentFiles.Controls.Add(this.lblRecentFilesCaption);
            resources.ApplyResources(this.panelRecentFiles, "panelRecentFiles");
            this.panelRecentFiles.Name = "panelRecentFiles";
            this.panelRecentFiles.SizeChanged += new System.EventHandler(this.panelRecentFiles_SizeChanged);

            resources.ApplyResources(this.recentOpentFilesView, "recentOpentFilesView");
            this.recentOpentFilesView.BackColor = System.Drawing.Color.Transparent;
            this.recentOpentFilesView.CanBeDeleted = true;
            this.recentOpentFilesView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.recentOpentFilesView.EmptyString = " ";
            this.recentOpentFilesView.MaxShownItems = -1;
            this.recentOpentFilesView.Name = "recentOpentFilesView";

            resources.ApplyResources(this.panelDemo, "panelDemo");
            this.panelDemo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelDemo.Controls.Add(this.demoFilesView);
            this.panelDemo.Controls.Add(this.lblDemoFiles);
            this.panelDemo.Name = "panelDemo";

            resources.ApplyResources(this.demoFilesView, "demoFilesView");
            this.demoFilesView.BackColor = System.Drawing.Color.Transparent;
            this.demoFilesView.CanBeDeleted = false;
            this.demoFilesView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.demoFilesView.EmptyString = "";
            this.demoFilesView.MaxShownItems = -1;
            this.demoFilesView.Name = "demoFilesView";

            this.lblDemoFiles.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblDemoFiles.Appearance.Font")));
            this.lblDemoFiles.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblDemoFiles.Appearance.Options.UseFont = true;
            this.lblDemoFiles.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblDemoFiles, "lblDemoFiles");
            this.lblDemoFiles.Name = "lblDemoFiles";

            this.newsFeed1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.newsFeed1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.newsFeed1, "newsFeed1");
            this.newsFeed1.Name = "newsFeed1";
            this.newsFeed1.NewsFeed = null;

            this.pictureEdit2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pictureEdit2, "pictureEdit2");
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Properties.ShowMenu = false;
            this.pictureEdit2.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.pictureEdit2.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit2.Click += new System.EventHandler(this.picOpen_Click);

            this.PicOpenFile.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.PicOpenFile, "PicOpenFile");
            this.PicOpenFile.Name = "PicOpenFile";
            this.PicOpenFile.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.PicOpenFile.Properties.Appearance.Options.UseBackColor = true;
            this.PicOpenFile.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.PicOpenFile.Properties.ShowMenu = false;
            this.PicOpenFile.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.PicOpenFile.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.PicOpenFile.Click += new System.EventHandler(this.PicOpenFile_Click);

            this.toolTipController1.AutoPopDelay = 3000;
            this.toolTipController1.InitialDelay = 1000;

            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";

            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);

            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                this.barButtonItem1});
            this.barManager1.MaxItemId = 1;

            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;

            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;

            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;

            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;

            this.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("WelcomePage.Appearance.BackColor2")));
            this.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("WelcomePage.Appearance.GradientMode")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.Name = "WelcomePage";
            this.Load += new System.EventHandler(this.WelcomePage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlVideos)).EndInit();
            this.pnlVideos.ResumeLayout(false);
            this.pnlVideos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelRecentFiles)).EndInit();
            this.panelRecentFiles.ResumeLayout(false);
            this.panelRecentFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelDemo)).EndInit();
            this.panelDemo.ResumeLayout(false);
            this.panelDemo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicOpenFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblRecentFilesCaption;
        private DevExpress.XtraEditors.PictureEdit PicOpenFile;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        /// <summary>
        /// Its delays are set in the designer, but hints for recent files are shown directly by
        /// Timer_Tick through ShowHint.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.LabelControl lblDemoFiles;
        private DevExpress.XtraEditors.LabelControl lblVideos;
        private DevExpress.XtraEditors.PanelControl pnlVideos;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelRecentFiles;
        private DevExpress.XtraEditors.PanelControl panelDemo;
        /// <summary>
        /// Configured in the designer so that its items can be deleted, which is what produces the
        /// delete-area clicks handled in RecentOpentFilesView_MouseItemClicked.
        /// </summary>
        private Manager.ExtendedControls.NiceListView recentOpentFilesView;
        private Manager.ExtendedControls.NiceListView demoFilesView;
        /// <summary>
        /// Shown for non-left clicks on non-cloud recent entries; its only item is barButtonItem1.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private CommonControls.UserControls.NewsFeedControl newsFeed1;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
    }
}
