/*
 * Hosts an ExplorerView in a dialog with a refresh button and OK and Cancel, so the user can
 * browse cloud projects and folders and pick one file whose name ends in the given filter. The
 * public constructor hands the view, together with a view model over the cloud service, to a new
 * ExplorerFormPresenter. OK stays disabled until the view first reports loaded items. It then
 * accepts only a focused file, which it stores in FocusedCloudFile before closing.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Manager.Database.FileSystemItem;
using Manager.Util;
using Manager.Cloud;
using ResourceDealer.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControls.Forms.WinExplorer
{
    /// <summary>
    /// Picks a file of the given extension in the cloud (projects and folders, as in the save
    /// dialog). OK is offered when a file is focused.
    /// </summary>
    public class CloudOpenDialog : RibbonForm
    {
        private IContainer components;
        private RibbonControl ribbon;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup pageView;
        private BarButtonItem btnRefresh;
        private PanelControl panelControl1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private ExplorerView explorerView1;

        public ExplorerFormPresenter Presenter { get; set; }

        /// <summary>
        /// The file picked when the dialog closed with OK.
        /// </summary>
        public CloudFileItem FocusedCloudFile { get; private set; }

        /// <summary>
        /// Builds the controls; the public constructor chains here so that explorerView1 exists
        /// before it is configured.
        /// </summary>
        private CloudOpenDialog()
        {
            InitializeComponent();
        }

        public CloudOpenDialog(string filter) : this()
        {
            if (DesignMode)
                return;

            explorerView1.Filter = filter;
            // Needs explorerView1 to carry the filter already, which is why the filter is set
            // first.
            Presenter = new ExplorerFormPresenter(explorerView1, new WinExplorerViewModel(new Cloud.CloudFileService(CloudAgent.CloudService)));
        }

        private void CloudOpenDialog_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            btnOK.Text = Resources.Open;
        }

        /// <summary>
        /// FocusedCloudFile is set only on this path, so it stays null after Cancel.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A folder or project leaves the dialog open.
            if (!(explorerView1.FocusedItem is CloudFileItem file))
                return;

            FocusedCloudFile = file;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The handler is async void, so an exception thrown by the reload is caught and logged
        /// here instead of escaping the event.
        /// </summary>
        private async void btnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                await Presenter.LoadItemsFromCloud();
            }
            catch (Exception ex)
            {
                MLogger.WriteError($"{nameof(CloudOpenDialog)}.{nameof(btnRefresh_ItemClick)}", ex, true);
            }
        }

        private void explorerView1_ItemsLoaded(object sender, EventArgs e)
        {
            // Enabled on the first load and never turned off again in this class.
            btnOK.Enabled = true;
        }

        private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            // Hides the ribbon's right-click customization menu.
            e.ShowCustomizationMenu = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ribbon = new RibbonControl();
            btnRefresh = new BarButtonItem();
            ribbonPage1 = new RibbonPage();
            pageView = new RibbonPageGroup();
            panelControl1 = new PanelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            explorerView1 = new ExplorerView();
            ((ISupportInitialize)ribbon).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            ribbon.ExpandCollapseItem.Id = 0;
            ribbon.Items.AddRange(new BarItem[] {
                ribbon.ExpandCollapseItem,
                ribbon.SearchEditItem,
                btnRefresh});
            ribbon.Location = new Point(0, 0);
            ribbon.MaxItemId = 2;
            ribbon.Name = "ribbon";
            ribbon.Pages.AddRange(new RibbonPage[] { ribbonPage1 });
            ribbon.ShowApplicationButton = DefaultBoolean.False;
            ribbon.ShowDisplayOptionsMenuButton = DefaultBoolean.False;
            ribbon.ShowExpandCollapseButton = DefaultBoolean.False;
            ribbon.ShowPageHeadersInFormCaption = DefaultBoolean.False;
            ribbon.ShowPageHeadersMode = ShowPageHeadersMode.Show;
            ribbon.Size = new Size(828, 132);
            ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Hidden;
            ribbon.ShowCustomizationMenu += new RibbonCustomizationMenuEventHandler(ribbon_ShowCustomizationMenu);
            btnRefresh.Caption = "Refresh";
            btnRefresh.Id = 1;
            btnRefresh.Name = "btnRefresh";
            btnRefresh.ItemClick += new ItemClickEventHandler(btnRefresh_ItemClick);
            ribbonPage1.Groups.AddRange(new RibbonPageGroup[] { pageView });
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Name";
            pageView.ItemLinks.Add(btnRefresh);
            pageView.Name = "pageView";
            pageView.Text = "View";
            panelControl1.Controls.Add(btnOK);
            panelControl1.Controls.Add(btnCancel);
            panelControl1.Dock = DockStyle.Bottom;
            panelControl1.Location = new Point(0, 444);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(828, 33);
            panelControl1.TabIndex = 3;
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.AutoSize = true;
            btnOK.Enabled = false;
            btnOK.Location = new Point(660, 5);
            btnOK.MinimumSize = new Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.AutoSize = true;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(741, 5);
            btnCancel.MinimumSize = new Size(75, 23);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 0;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            explorerView1.Dock = DockStyle.Fill;
            explorerView1.Filter = null;
            explorerView1.FocusedItem = null;
            explorerView1.Location = new Point(0, 132);
            explorerView1.Name = "explorerView1";
            explorerView1.Size = new Size(828, 312);
            explorerView1.TabIndex = 6;
            explorerView1.ItemsLoaded += new EventHandler(explorerView1_ItemsLoaded);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(828, 477);
            Controls.Add(explorerView1);
            Controls.Add(panelControl1);
            Controls.Add(ribbon);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CloudOpenDialog";
            Ribbon = ribbon;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Open";
            Load += new EventHandler(CloudOpenDialog_Load);
            ((ISupportInitialize)ribbon).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
