/*
 * A save-as dialog for the cloud: the user picks a project and folder in an embedded explorer view
 * and types a file name. The dialog hands back the chosen location as CloudFileInfo, plus an
 * OverwriteFile flag. The constructor connects the view to a presenter backed by the cloud file
 * service. OK stays disabled until the view raises ItemsLoaded. On OK, the name gets the filter
 * appended if it lacks it, and a clash with an existing item must be confirmed. Key-press and
 * edit-value handlers block characters that are not allowed in file names.
 */
using CommonControls.Cloud;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Manager.Database.FileSystemItem;
using Manager.Database.GUIDataHelper;
using GUIDataHelper = Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Util;
using Manager.Cloud;
using static CommonControls.Forms.ExplorerForm;
using System.IO;

namespace CommonControls.Forms.WinExplorer
{
    public class CloudSaveDialog : RibbonForm
    {
        private IContainer components;
        private RibbonControl ribbon;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup groupNew;
        private BarButtonItem btnNewProject;
        private BarButtonItem btnNewFolder;
        private PanelControl panelControl1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private BarButtonItem btnRefresh;
        private RibbonPageGroup pageView;
        private ImageCollection imageCollection1;
        private ImageCollection ribbonImages;
        private ExplorerView explorerView1;
        private TextEdit txtFileName;
        private LabelControl lblFileName;
        private PanelControl panelControl2;

        /// <summary>
        /// Windows natural string compare, which orders digit runs by number value, so "file2"
        /// sorts before "file10".
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int StrCmpLogicalW(string psz1, string psz2);

        /// <summary>
        /// Set only by a completed OK click, so it stays null after Cancel.
        /// </summary>
        public GUIDataHelper.CloudFileInformation CloudFileInfo { get; private set; }

        /// <summary>
        /// Set when the user chose to save over a cloud file of the same name.
        /// </summary>
        public bool OverwriteFile { get; private set; }

        public ICloudDataSourceFile CloudDataSourceFile { get; }
        public ExplorerFormPresenter Presenter { get; set; }
        /// <summary>
        /// Builds the controls; the public constructor chains here first.
        /// </summary>
        private CloudSaveDialog()
        {
            InitializeComponent();
        }
        public CloudSaveDialog(ICloudDataSourceFile dataSource, string filter) : this()
        {
            if (DesignMode)
                return;

            var view = explorerView1;
            // The filter also acts as the extension btnOK_Click appends to names.
            explorerView1.Filter = filter;

            // When the source file already has cloud info, the view opens on that file's project.
            if (dataSource.CloudFileInfo != null)
                explorerView1.InitializeStartProject(dataSource.CloudFileInfo.ProjectName);

            // Refresh reloads items through this presenter.
            Presenter = new ExplorerFormPresenter(view, new WinExplorerViewModel(new CloudFileService(CloudAgent.CloudService)));

            CloudDataSourceFile = dataSource;


        }

        private void btnNewProject_ItemClick(object sender, ItemClickEventArgs e)
        {
            explorerView1.CreateNew(CreateItemType.Project);
        }

        private void btnNewFolder_ItemClick(object sender, ItemClickEventArgs e)
        {
            explorerView1.CreateNew(CreateItemType.Folder);
        }

        private void CloudWinExplorerForm_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            btnOK.Text = Resources.Save;
            // Prefills the name box with the source file's name; it stays empty when no data
            // source is set.
            txtFileName.Text = CloudDataSourceFile?.Name;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty name leaves the dialog open with no feedback.
            if (txtFileName.Text.Length == 0)
                return;

            // The suffix test ignores case, but the duplicate check below is case-sensitive. With
            // filter ".abc", "Report" becomes "Report.abc", while "Report.ABC" is kept as typed.
            string newFileName = txtFileName.Text.ToLower().EndsWith(explorerView1.Filter.ToLower())
                ? txtFileName.Text
                : txtFileName.Text + explorerView1.Filter;

            var sameNameExists = explorerView1.GetDataSourceItems()?.Any(x => x.Name == newFileName);
            // A null item list means the check could not run, so the click is ignored.
            if (sameNameExists == null)
                return;

            if ((bool)sameNameExists)
            {
                var ok = Prompt.ShowMessageBoxQuestion(Messages.FileSameNameExists + Environment.NewLine + Messages.WantToStillContinue, this);
                // Declining the prompt keeps the dialog open for a new name.
                if (!ok)
                    return;
            }
            OverwriteFile = (bool)sameNameExists;

            string newFileNameTmp = "";
            if (!txtFileName.Text.ToLower().EndsWith(explorerView1.Filter.ToLower()))
            {
                newFileNameTmp = $"{txtFileName.Text}{explorerView1.Filter}";                
            }
            else
            {
                newFileNameTmp = $"{txtFileName.Text}";
            }


            // Folder path and project come from the view's current selection. With no project
            // selected, the key is null and the name is empty.
            CloudFileInfo = new GUIDataHelper.CloudFileInformation(explorerView1.CloudFileSystem.GetFolderPath(), explorerView1.CloudFileSystem.SelectedProject?.ProjectKey,
                newFileNameTmp, explorerView1.CloudFileSystem.SelectedProject?.Name ?? "");

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// This is an async void handler, so a fault is caught and logged here rather than left to
        /// escape onto the UI thread.
        /// </summary>
        private async void btnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                await Presenter.LoadItemsFromCloud();
            }
            catch (Exception ex)
            {
                MLogger.WriteError($"{nameof(CloudSaveDialog)}.{nameof(btnRefresh_ItemClick)}", ex, true);
            }
        }

        private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            // Programmatically hide the Customization Menu. 
            e.ShowCustomizationMenu = false;
        }

        /// <summary>
        /// Rows of the same ItemType in the Name column get a natural-order result. Handled is set
        /// even when the types differ. Any exception before that point leaves the grid's default
        /// ordering in place.
        /// </summary>
        private void gridView1_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            if (!(sender is GridView view)) return;
            try
            {
                if (e.Column.FieldName == "Name")
                {
                    // Sort event indices are list-source indices, so each is mapped to a row
                    // handle before fetching the row.
                    var o1 = view.GetRow(view.GetRowHandle(e.ListSourceRowIndex1)) as IFileSystemItem;
                    var o2 = view.GetRow(view.GetRowHandle(e.ListSourceRowIndex2)) as IFileSystemItem;
                    if (o1.ItemType == o2.ItemType)
                    {
                        e.Result = CloudSaveDialog.StrCmpLogicalW(o1.Name, o2.Name);
                    }
                    e.Handled = true;
                }
            }
            catch
            {

            }
        }

        private void explorerView1_ItemsLoaded(object sender, EventArgs e)
        {
            // OK starts disabled, so a save cannot start before the item list used by the
            // duplicate check exists.
            btnOK.Enabled = true;
        }

        #region Check Filename


        /// <summary>
        /// OS-invalid file-name characters plus the extra characters , # % and &amp;.
        /// </summary>
        private static readonly HashSet<char> invalidFilenameChars = new HashSet<char>(
            Path.GetInvalidFileNameChars().Append(',').Append('#').Append('%').Append('&'));

        private bool IsValidFilenameCharacter(char ch)
        {
            // Backspace and the listed control characters are accepted before the set lookup.
            // GetInvalidFileNameChars contains control characters, so without this they would be
            // rejected while typing.
            switch (ch)
            {
                case '\b':
                case '.':
                case '\u0016':
                case '\u0001':
                case '\u0003':
                    return true;
                default:
                    break;
            }


            if (invalidFilenameChars.Contains(ch))
                return false;

            return true;
        }

        private void txtFileName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (false == IsValidFilenameCharacter(e.KeyChar))
            {
                // Swallows the keystroke so the character never reaches the editor.
                e.Handled = true;
            }
        }

        private void txtFileName_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Checks the whole new value, so pasted or programmatically set text is caught too. A
            // rejected change keeps the old text and shows a notice for 3500 ms.
            if (e.NewValue.ToString().Any(ch => IsValidFilenameCharacter(ch) == false))
            {
                e.Cancel = true;
                AutoCloseMessageBox.ShowInfo(Messages.IllegalCharsInFilePath, 3500);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The container owns the two image collections created with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout setup. OK begins disabled, and Cancel carries DialogResult.Cancel as its button
        /// result.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(CloudSaveDialog));
            ribbon = new RibbonControl();
            btnNewProject = new BarButtonItem();
            btnNewFolder = new BarButtonItem();
            btnRefresh = new BarButtonItem();
            ribbonImages = new ImageCollection(components);
            ribbonPage1 = new RibbonPage();
            groupNew = new RibbonPageGroup();
            pageView = new RibbonPageGroup();
            panelControl1 = new PanelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            imageCollection1 = new ImageCollection(components);
            explorerView1 = new ExplorerView();
            txtFileName = new TextEdit();
            lblFileName = new LabelControl();
            panelControl2 = new PanelControl();
            ((ISupportInitialize)ribbon).BeginInit();
            ((ISupportInitialize)ribbonImages).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)imageCollection1).BeginInit();
            ((ISupportInitialize)txtFileName.Properties).BeginInit();
            ((ISupportInitialize)panelControl2).BeginInit();
            panelControl2.SuspendLayout();
            SuspendLayout();
            // 
            // ribbon
            // 
            ribbon.ExpandCollapseItem.Id = 0;
            ribbon.Items.AddRange(new BarItem[] {
                ribbon.ExpandCollapseItem,
                ribbon.SearchEditItem,
                btnNewProject,
                btnNewFolder,
                btnRefresh});
            ribbon.LargeImages = ribbonImages;
            ribbon.Location = new Point(0, 0);
            ribbon.MaxItemId = 6;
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
            // 
            // btnNewProject
            // 
            btnNewProject.Caption = "New project";
            btnNewProject.Id = 1;
            btnNewProject.ImageOptions.LargeImageIndex = 1;
            btnNewProject.Name = "btnNewProject";
            btnNewProject.ItemClick += new ItemClickEventHandler(btnNewProject_ItemClick);
            // 
            // btnNewFolder
            // 
            btnNewFolder.Caption = "New folder";
            btnNewFolder.Id = 2;
            btnNewFolder.ImageOptions.LargeImageIndex = 2;
            btnNewFolder.Name = "btnNewFolder";
            btnNewFolder.ItemClick += new ItemClickEventHandler(btnNewFolder_ItemClick);
            // 
            // btnRefresh
            // 
            btnRefresh.Caption = "Refresh";
            btnRefresh.Id = 5;
            btnRefresh.ImageOptions.LargeImageIndex = 3;
            btnRefresh.Name = "btnRefresh";
            btnRefresh.ItemClick += new ItemClickEventHandler(btnRefresh_ItemClick);
            // 
            // ribbonImages
            // 
            ribbonImages.ImageSize = new Size(32, 32);
            ribbonImages.ImageStream = (ImageCollectionStreamer)resources.GetObject("ribbonImages.ImageStream");
            ribbonImages.RegisterAssemblies(new string[] { "ImageLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=170fa1095c01c298" });
            ribbonImages.InsertImage(1, "delete_32.png", "ImageLibrary.Images._32.delete_32.png", 0);
            ribbonImages.Images.SetKeyName(0, "delete_32.png");
            ribbonImages.InsertImage(1, "file2_32.png", "ImageLibrary.Images._32.file2_32.png", 1);
            ribbonImages.Images.SetKeyName(1, "file2_32.png");
            ribbonImages.InsertImage(1, "folder_32.png", "ImageLibrary.Images._32.folder_32.png", 2);
            ribbonImages.Images.SetKeyName(2, "folder_32.png");
            ribbonImages.InsertImage(1, "refresh_32.png", "ImageLibrary.Images._32.refresh_32.png", 3);
            ribbonImages.Images.SetKeyName(3, "refresh_32.png");
            ribbonImages.InsertImage(1, "upload_32.png", "ImageLibrary.Images._32.upload_32.png", 4);
            ribbonImages.Images.SetKeyName(4, "upload_32.png");
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new RibbonPageGroup[] { groupNew, pageView });
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Name";
            // 
            // groupNew
            // 
            groupNew.ItemLinks.Add(btnNewProject);
            groupNew.ItemLinks.Add(btnNewFolder);
            groupNew.Name = "groupNew";
            groupNew.Text = "New";
            // 
            // pageView
            // 
            pageView.ItemLinks.Add(btnRefresh);
            pageView.Name = "pageView";
            pageView.Text = "View";
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(btnOK);
            panelControl1.Controls.Add(btnCancel);
            panelControl1.Dock = DockStyle.Bottom;
            panelControl1.Location = new Point(0, 444);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(828, 33);
            panelControl1.TabIndex = 3;
            // 
            // btnOK
            // 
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
            // 
            // btnCancel
            // 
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
            // 
            // imageCollection1
            // 
            imageCollection1.ImageStream = (ImageCollectionStreamer)resources.GetObject("imageCollection1.ImageStream");
            imageCollection1.RegisterAssemblies(new string[] { "ImageLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=170fa1095c01c298" });
            imageCollection1.InsertImage(1, "file2_16.png", "ImageLibrary.Images._16.file2_16.png", 0);
            imageCollection1.Images.SetKeyName(0, "file2_16.png");
            imageCollection1.InsertImage(1, "folder_16.png", "ImageLibrary.Images._16.folder_16.png", 1);
            imageCollection1.Images.SetKeyName(1, "folder_16.png");
            imageCollection1.InsertImage(1, "document_orientation_portrait.png", "ImageLibrary.Images._16.document_orientation_portrait.png", 2);
            imageCollection1.Images.SetKeyName(2, "document_orientation_portrait.png");
            // 
            // explorerView1
            // 
            explorerView1.Dock = DockStyle.Fill;
            explorerView1.Filter = null;
            explorerView1.FocusedItem = null;
            explorerView1.Location = new Point(0, 132);
            explorerView1.Name = "explorerView1";
            explorerView1.OldFocusedItem = null;
            explorerView1.Presenter = null;
            explorerView1.Size = new Size(828, 281);
            explorerView1.TabIndex = 6;
            explorerView1.TaskHelper = null;
            explorerView1.ItemsLoaded += new EventHandler(explorerView1_ItemsLoaded);
            // 
            // txtFileName
            // 
            txtFileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtFileName.Location = new Point(86, 5);
            txtFileName.MenuManager = ribbon;
            txtFileName.Name = "txtFileName";
            txtFileName.Properties.MaxLength = 100;
            txtFileName.Size = new Size(737, 20);
            txtFileName.TabIndex = 9;
            txtFileName.EditValueChanging += new ChangingEventHandler(txtFileName_EditValueChanging);
            txtFileName.KeyPress += new KeyPressEventHandler(txtFileName_KeyPress);
            // 
            // lblFileName
            // 
            lblFileName.Appearance.Options.UseTextOptions = true;
            lblFileName.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            lblFileName.Location = new Point(31, 8);
            lblFileName.Name = "lblFileName";
            lblFileName.Size = new Size(49, 13);
            lblFileName.TabIndex = 10;
            lblFileName.Text = "File name:";
            // 
            // panelControl2
            // 
            panelControl2.Controls.Add(lblFileName);
            panelControl2.Controls.Add(txtFileName);
            panelControl2.Dock = DockStyle.Bottom;
            panelControl2.Location = new Point(0, 413);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new Size(828, 31);
            panelControl2.TabIndex = 11;
            // 
            // CloudSaveDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(828, 477);
            Controls.Add(explorerView1);
            Controls.Add(panelControl2);
            Controls.Add(panelControl1);
            Controls.Add(ribbon);
            IconOptions.Icon = (Icon)resources.GetObject("CloudSaveDialog.IconOptions.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CloudSaveDialog";
            Ribbon = ribbon;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Save as";
            Load += new EventHandler(CloudWinExplorerForm_Load);
            ((ISupportInitialize)ribbon).EndInit();
            ((ISupportInitialize)ribbonImages).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ((ISupportInitialize)imageCollection1).EndInit();
            ((ISupportInitialize)txtFileName.Properties).EndInit();
            ((ISupportInitialize)panelControl2).EndInit();
            panelControl2.ResumeLayout(false);
            panelControl2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
