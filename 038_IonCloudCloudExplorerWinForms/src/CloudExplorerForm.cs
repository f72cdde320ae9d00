/*
 * A modal WinForms dialog for browsing a cloud folder tree through a CloudService, either to pick
 * a file to download or to choose or confirm a name for an upload. The constructor takes the
 * service and an ActionMode, and the Load handler uses that mode to decide which buttons are
 * enabled and whether the name box can be edited. PopulateList asks the service for a folder's
 * content, keeps the result in _lastParrentFolder and shows it, with a ".." row below the root.
 * Creating, deleting, refreshing and going to the parent all act on that stored folder and then
 * reload through PopulateList. The caller reads SelectedFile once the download or upload button
 * has closed the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.BaseModels;

namespace Ion.Cloud.CloudExplorer.WinForms
{
    public class CloudExplorerForm : Form
    {
        
        private CloudService _cloudService;
        private ActionMode _mode;       
        /// <summary>
        /// Holds the folder returned by the last GetFolderContent call, so it has its children
        /// filled in. It is null until Load runs PopulateList, and upload, create, delete, refresh
        /// and back navigation all work on it.
        /// </summary>
        private IonFolder _lastParrentFolder;

        private IContainer components;
        private TextBox textBoxAddress;
        private Label label1;
        private FastObjectListView fastObjectListViewFileExplorer;
        private OLVColumn olvColumnName;
        private OLVColumn olvColumnDateTime;
        private Button buttonCreateFolder;
        private Button buttonDelete;
        private Button buttonDownload;
        private Button buttonUpload;
        private Button buttonSynch;
        private Label label2;
        private Label labelPath;
        private Button buttonHomeClick;
        private OLVColumn olvColumnSize;
        
        /// <summary>
        /// The download button sets it to the selected file (or null) in DownloadFromCloud mode.
        /// The upload button sets it to the new IonFile in either push mode. Closing the window any
        /// other way leaves it unset.
        /// </summary>
        public IonFile SelectedFile { get; private set; }
        /// <summary>
        /// Must be set before the form loads: Load copies it into the name box in both push modes,
        /// and the upload button in PushToCloudForceName mode names the new file with it.
        /// </summary>
        public string ProposedFileName { get; set; }

        /// <summary>
        /// InitializeComponent runs before the checks, so a None mode or a null service throws a
        /// plain Exception only after the controls have been built.
        /// </summary>
        public CloudExplorerForm(CloudService service, ActionMode actionMode)
        { 
            InitializeComponent();
            _mode = actionMode;
            _cloudService = service;
            if (_mode == ActionMode.None)
                throw new Exception("Operation mode not selected!");

            if (_cloudService == null)
                throw new Exception("Service passed can not be null!");

            // A fixed border stops resizing, so the list keeps the width that SetupListView sized
            // the Name column against.
            FormBorderStyle = FormBorderStyle.FixedDialog;

        }

        private void CloudExplorerForm_Load(object sender, EventArgs e)
        {
            SetupListView();

            SetButtonEnableState(buttonUpload,false);
            SetButtonEnableState(buttonDownload, false);
                       
            // DownloadFromCloud makes the name box read-only and leaves upload disabled.
            // PushToCloudForceName makes it read-only but enables upload with the proposed name.
            // PushToCloudSelectName enables upload and leaves the name editable. Download stays
            // disabled in every mode until a file is selected.
            if (_mode == ActionMode.DownloadFromCloud || _mode == ActionMode.PushToCloudForceName)
            {
                textBoxAddress.ReadOnly = true;
                if (_mode == ActionMode.PushToCloudForceName)
                {
                    SetButtonEnableState(buttonUpload, true);
                    textBoxAddress.Text = ProposedFileName;
                }
            }
            else
            {
                if (_mode == ActionMode.PushToCloudSelectName)
                {
                    SetButtonEnableState(buttonUpload, true);
                    textBoxAddress.Text = ProposedFileName;
                    textBoxAddress.ReadOnly = false;
                }
            }
            // A folder with an empty path stands for the root, and an empty path is also what
            // suppresses the ".." row.
            PopulateList(new IonFolder(""));
        }
        
        #region Format objectListView

        private void SetupListView()
        {
            // The Name column takes the width the other columns leave free. With the designer
            // sizes that is 634 - (80 + 160 + 25) = 369.
            fastObjectListViewFileExplorer.Columns[0].Width = fastObjectListViewFileExplorer.Width - 
                                        (fastObjectListViewFileExplorer.Columns[1].Width + fastObjectListViewFileExplorer.Columns[2].Width + 25);
            
            fastObjectListViewFileExplorer.ItemActivate += FastObjectListViewFileExplorer_ItemActivate;
            fastObjectListViewFileExplorer.FormatRow += FastObjectListViewFileExplorerOnFormatRow;
            fastObjectListViewFileExplorer.ItemSelectionChanged += FastObjectListViewFileExplorer_ItemSelectionChanged;

            fastObjectListViewFileExplorer.SelectedIndexChanged += FastObjectListViewFileExplorerOnSelectedIndexChanged;
            
            // ImageGetter returns keys into these lists, so the lists must exist before any row is
            // drawn.
            if (fastObjectListViewFileExplorer.LargeImageList == null)
                fastObjectListViewFileExplorer.LargeImageList = new ImageList();

            if (fastObjectListViewFileExplorer.SmallImageList == null)
                fastObjectListViewFileExplorer.SmallImageList = new ImageList();
            
            // Loads each icon from the ./Icons folder, relative to the working directory, on first
            // use and caches it under its key. Presence is checked only in LargeImageList because
            // both lists are filled together. Any other row type gets an empty key and no image.
            olvColumnName.ImageGetter = rowObject =>
            {
                var key = "";
                if (rowObject is IonFolder)
                {
                    key = "IonFolder";
                    if (!fastObjectListViewFileExplorer.LargeImageList.Images.ContainsKey(key))
                    {
                        var bigImg = Image.FromFile("./Icons/Folder1_64.png");
                        var smallImg = Image.FromFile("./Icons/Folder1_64.png");
                        fastObjectListViewFileExplorer.SmallImageList.Images.Add(key, bigImg);
                        fastObjectListViewFileExplorer.LargeImageList.Images.Add(key, smallImg);
                    }
                    return key;
                }
                if (rowObject is IonFile)
                {
                    key = "IonFile";
                    if (!fastObjectListViewFileExplorer.LargeImageList.Images.ContainsKey(key))
                    {
                        var bigImg = Image.FromFile("./Icons/File1_64.png");
                        var smallImg = Image.FromFile("./Icons/File1_64.png");
                        fastObjectListViewFileExplorer.SmallImageList.Images.Add(key, bigImg);
                        fastObjectListViewFileExplorer.LargeImageList.Images.Add(key, smallImg);
                    }
                    return key;
                }
                if (rowObject is BackToParentItem)
                {
                    key = "IonArrowUp";
                    if (!fastObjectListViewFileExplorer.LargeImageList.Images.ContainsKey(key))
                    {
                        var bigImg = Image.FromFile("./Icons/Up1_64.png");
                        var smallImg = Image.FromFile("./Icons/Up1_64.png");
                        fastObjectListViewFileExplorer.SmallImageList.Images.Add(key, bigImg);
                        fastObjectListViewFileExplorer.LargeImageList.Images.Add(key, smallImg);
                    }
                    return key;
                }
                return string.Empty;
            };
            // Rows must be either BackToParentItem, shown as "..", or IonFileFolder; any other
            // object would fail the cast.
            olvColumnName.AspectGetter = rowObject =>
            {
                if (rowObject is BackToParentItem)
                    return "..";
                var item = (IonFileFolder)rowObject;
                return item.Name;
            };
            olvColumnSize.AspectGetter = rowObject =>
            {                
                if (rowObject is IonFile item)
                {
                    return CalculateSize(item.Size);                  
                } 
                return string.Empty;
            };
            // Shows the creation time as day.month.year with a 24-hour clock. The ".." row and
            // items without a Created value show nothing.
            olvColumnDateTime.AspectGetter = rowObject =>
            {
                if (rowObject is BackToParentItem)
                    return string.Empty;

                var item = (IonFileFolder)rowObject;

                if (item.Created.HasValue)
                    return item.Created.Value.ToString("dd.MM.yyyy HH:mm:ss");

                return string.Empty;
            };            

        }

        /// <summary>
        /// Only disables download when nothing is selected; ItemSelectionChanged is what enables
        /// it. PopulateList also calls this directly, with null event args.
        /// </summary>
        private void FastObjectListViewFileExplorerOnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (fastObjectListViewFileExplorer.SelectedObject == null)
            {
                SetButtonEnableState(buttonDownload, false);
                return;
            }
        }

        /// <summary>
        /// In download mode, picking a file enables download and shows its name, while a folder or
        /// ".." clears the box and disables download. In SelectName mode, a file's name is copied
        /// into the editable box, and selecting a folder leaves the text as it was.
        /// </summary>
        private void FastObjectListViewFileExplorer_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            var sItem = fastObjectListViewFileExplorer.SelectedObject;

            if (_mode == ActionMode.DownloadFromCloud)
            {
                
                if (sItem is IonFile item)
                {
                    SetButtonEnableState(buttonDownload, true);
                    textBoxAddress.Text = item.Name;                   
                }
                else
                {
                    textBoxAddress.Text = string.Empty;
                    SetButtonEnableState(buttonDownload, false);
                }
               
            }
            
            if (_mode == ActionMode.PushToCloudSelectName)
            {
                if (sItem is IonFile item)
                {
                    textBoxAddress.Text = item.Name;
                }
            }
        }

        private void FastObjectListViewFileExplorerOnFormatRow(object sender, FormatRowEventArgs e)
        {
            
        }

        /// <summary>
        /// Fires on double-click or Enter. A folder opens that folder. The ".." row opens the
        /// parent of the current folder, or does nothing when Parent is null.
        /// </summary>
        private void FastObjectListViewFileExplorer_ItemActivate(object sender, EventArgs e)
        {
            var sItem = fastObjectListViewFileExplorer.SelectedObject;
            
            //double clic on folder
            if (sItem is IonFolder folder)
                PopulateList(folder);

            //double clic on  return to parent item
            if (sItem is BackToParentItem)
            {
                if (_lastParrentFolder.Parent != null)
                    PopulateList(_lastParrentFolder.Parent);
            }
        }
              
        private void PopulateList(IonFolder folder)
        {
                    
            // The folder returned by the service, not the argument, becomes the current folder.
            _lastParrentFolder = _cloudService.GetFolderContent(folder);
            labelPath.Text = _lastParrentFolder.Path.Replace("/", " > ");


            // An empty folder offers nothing to select, so download is disabled here.
            if (!_lastParrentFolder.Children.Any())         
                FastObjectListViewFileExplorerOnSelectedIndexChanged(this, null);
            

            var objectsFromFolder = new List<object>();
            // In forced-name mode only folders are listed, so the user can pick only a
            // destination.
            if (_mode == ActionMode.PushToCloudForceName)
            {
                objectsFromFolder.AddRange(_lastParrentFolder.Children.Where(e => e is IonFolder));
            }
            else
            {
                objectsFromFolder.AddRange(_lastParrentFolder.Children);
            }

            var objects = new List<object>();            
            //add back item if not home folder
            if (!string.IsNullOrEmpty(folder.Path))
                objects.Add(new BackToParentItem());           

            objects.AddRange(objectsFromFolder);
            
            SetListViewData(objects);
        }

        /// <summary>
        /// A data-free marker for the ".." row; handlers recognize it by its type alone.
        /// </summary>
        private class BackToParentItem
        {           
        }

        
        private void SetListViewData(IEnumerable<object> objects)
        {
            // Replaces every row in the list with the given objects.
            fastObjectListViewFileExplorer.SetObjects(objects);
        }
        #endregion
        
        //Button clicks 
        private void ButtonDownload_Click(object sender, EventArgs e)
        {
            // In other modes the button only closes the dialog and leaves SelectedFile as it was.
            if (_mode == ActionMode.DownloadFromCloud)
            {
                if (fastObjectListViewFileExplorer.SelectedObject is IonFile item)
                {
                    SelectedFile = item;
                }
                else
                {
                    SelectedFile = null;
                }
            }                      
            Close();
        }

        private void ButtonCreateFolder_Click(object sender, EventArgs e)
        {
            // NameInput is shown modally. A cancelled dialog or an empty name returns without any
            // service call.
            var inputName = new NameInput();
            inputName.StartPosition = FormStartPosition.CenterParent;
            inputName.ShowDialog();

            if (string.IsNullOrEmpty(inputName.FolderName))
                return;

            if (FilePathHasInvalidChars(inputName.FolderName))
            {
                MessageBox.Show("Invalid chars in name!");
                return;
            }

            // Creates the folder inside the current folder, then reloads so the new folder shows.
            _cloudService.CreateFolder(_lastParrentFolder, inputName.FolderName);

            PopulateList(_lastParrentFolder);
        }
        
        private void ButtonSynch_Click(object sender, EventArgs e)
        {
            PopulateList(_lastParrentFolder);
        }

        private void ButtonHomeClick_Click(object sender, EventArgs e)
        {
            PopulateList(new IonFolder(""));
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            if (fastObjectListViewFileExplorer.SelectedObject == null)
                return;           
            
            if (MessageBox.Show("Item will be deleted! Continue!?", "Warning!", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            // The ".." row is not an IonFileFolder, so the cast yields null and nothing is
            // deleted. The service call runs only for a real item, after the user confirms.
            var f = fastObjectListViewFileExplorer.SelectedObject as IonFileFolder;

            if (f == null) return;
                _cloudService.DeleteFile(f);
            
            PopulateList(_lastParrentFolder);
        }

        private void ButtonUpload_Click(object sender, EventArgs e)
        {
            // Uploading makes sense only in the two push modes.
            if (_mode == ActionMode.DownloadFromCloud || _mode == ActionMode.None)
            {
                throw new Exception("_mode == ActionMode.DownloadFromCloud || _mode == ActionMode.None");
            }

            SelectedFile = null;
            if (_mode == ActionMode.PushToCloudForceName)
            {               
                // The new file is added to the in-memory current folder and handed back through
                // SelectedFile; no service call is made here.
                var f = new IonFile(ProposedFileName);
                _lastParrentFolder.AddItem(f);
                SelectedFile = f;
            }
            if (_mode == ActionMode.PushToCloudSelectName)
            {
                var f = new IonFile(textBoxAddress.Text);
                _lastParrentFolder.AddItem(f);
                SelectedFile = f;
            }
            Close();
        }

        

        public static bool FilePathHasInvalidChars(string path)
        {
            // Returns true if any one of < > ; : " \ / | , . ? * appears anywhere in the name. For
            // example, "a/b" and "v1.2" are rejected and "Reports" passes.
            return Regex.IsMatch(path, "[<>;:\"\\\\/|,.?*]");            
        }

        private void SetButtonEnableState(Button btn, bool state)
        {
            // Skips the assignment when the button is already in the requested state.
            if (btn.Enabled == state)
                return;

            btn.Enabled = state;
        }

        private string CalculateSize(long fileSize)
        {
            // Thresholds are strictly greater-than and the division truncates. 1048576 gives "1024
            // KB", 1048577 gives "1 MB", 1536 gives "1 KB" and 1024 gives "1024 B".
            if (fileSize > 1048576)            
                return (fileSize / 1048576).ToString("D") + " MB";              
            if (fileSize > 1024)           
                return (fileSize / 1024).ToString("D") + " KB";           

            return fileSize.ToString("D") + " B";
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing, frees the components container if one exists, then lets the base
            // form dispose its controls.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the button clicks and the Load handler. It
        /// sets the list to virtual, single-select details view without headers. BeginInit and
        /// SuspendLayout at the start pair with EndInit and ResumeLayout at the end.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CloudExplorerForm));
            textBoxAddress = new TextBox();
            label1 = new Label();
            fastObjectListViewFileExplorer = new FastObjectListView();
            olvColumnName = new OLVColumn();
            olvColumnSize = new OLVColumn();
            olvColumnDateTime = new OLVColumn();
            buttonUpload = new Button();
            buttonDownload = new Button();
            buttonDelete = new Button();
            buttonCreateFolder = new Button();
            buttonSynch = new Button();
            label2 = new Label();
            labelPath = new Label();
            buttonHomeClick = new Button();
            ((ISupportInitialize)fastObjectListViewFileExplorer).BeginInit();
            SuspendLayout();

            textBoxAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxAddress.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            textBoxAddress.Location = new Point(12, 59);
            textBoxAddress.Name = "textBoxAddress";
            textBoxAddress.Size = new Size(710, 27);
            textBoxAddress.TabIndex = 1;

            label1.AutoSize = true;
            label1.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            label1.Location = new Point(12, 37);
            label1.Name = "label1";
            label1.Size = new Size(78, 19);
            label1.TabIndex = 2;
            label1.Text = "File Name:";

            fastObjectListViewFileExplorer.AllColumns.Add(olvColumnName);
            fastObjectListViewFileExplorer.AllColumns.Add(olvColumnSize);
            fastObjectListViewFileExplorer.AllColumns.Add(olvColumnDateTime);
            fastObjectListViewFileExplorer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            fastObjectListViewFileExplorer.CellEditUseWholeCell = false;
            fastObjectListViewFileExplorer.Columns.AddRange(new ColumnHeader[] { olvColumnName, olvColumnSize, olvColumnDateTime });
            fastObjectListViewFileExplorer.Cursor = Cursors.Default;
            fastObjectListViewFileExplorer.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            fastObjectListViewFileExplorer.FullRowSelect = true;
            fastObjectListViewFileExplorer.HeaderStyle = ColumnHeaderStyle.None;
            fastObjectListViewFileExplorer.Location = new Point(88, 92);
            fastObjectListViewFileExplorer.MultiSelect = false;
            fastObjectListViewFileExplorer.Name = "fastObjectListViewFileExplorer";
            fastObjectListViewFileExplorer.SelectedBackColor = Color.LightGray;
            fastObjectListViewFileExplorer.SelectedColumnTint = Color.FromArgb(15, 255, 0, 0);
            fastObjectListViewFileExplorer.SelectedForeColor = Color.Black;
            fastObjectListViewFileExplorer.ShowGroups = false;
            fastObjectListViewFileExplorer.Size = new Size(634, 374);
            fastObjectListViewFileExplorer.TabIndex = 3;
            fastObjectListViewFileExplorer.UseCompatibleStateImageBehavior = false;
            fastObjectListViewFileExplorer.View = View.Details;
            fastObjectListViewFileExplorer.VirtualMode = true;

            olvColumnName.Width = 180;
            olvColumnSize.Width = 80;
            olvColumnDateTime.Width = 160;

            buttonUpload.FlatStyle = FlatStyle.Flat;
            buttonUpload.Image = ((Image)(resources.GetObject("buttonUpload.Image")));
            buttonUpload.Location = new Point(12, 92);
            buttonUpload.Name = "buttonUpload";
            buttonUpload.Size = new Size(70, 70);
            buttonUpload.TabIndex = 6;
            buttonUpload.UseVisualStyleBackColor = true;
            buttonUpload.Click += ButtonUpload_Click;

            buttonDownload.FlatStyle = FlatStyle.Flat;
            buttonDownload.Image = ((Image)(resources.GetObject("buttonDownload.Image")));
            buttonDownload.Location = new Point(12, 168);
            buttonDownload.Name = "buttonDownload";
            buttonDownload.Size = new Size(70, 70);
            buttonDownload.TabIndex = 5;
            buttonDownload.UseVisualStyleBackColor = true;
            buttonDownload.Click += ButtonDownload_Click;

            buttonDelete.FlatStyle = FlatStyle.Flat;
            buttonDelete.Image = ((Image)(resources.GetObject("buttonDelete.Image")));
            buttonDelete.Location = new Point(12, 320);
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Size = new Size(70, 70);
            buttonDelete.TabIndex = 4;
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += ButtonDelete_Click;

            buttonCreateFolder.FlatStyle = FlatStyle.Flat;
            buttonCreateFolder.Image = ((Image)(resources.GetObject("buttonCreateFolder.Image")));
            buttonCreateFolder.Location = new Point(12, 244);
            buttonCreateFolder.Name = "buttonCreateFolder";
            buttonCreateFolder.Size = new Size(70, 70);
            buttonCreateFolder.TabIndex = 0;
            buttonCreateFolder.UseVisualStyleBackColor = true;
            buttonCreateFolder.Click += ButtonCreateFolder_Click;

            buttonSynch.FlatStyle = FlatStyle.Flat;
            buttonSynch.Image = ((Image)(resources.GetObject("buttonSynch.Image")));
            buttonSynch.Location = new Point(12, 396);
            buttonSynch.Name = "buttonSynch";
            buttonSynch.Size = new Size(70, 70);
            buttonSynch.TabIndex = 7;
            buttonSynch.UseVisualStyleBackColor = true;
            buttonSynch.Click += ButtonSynch_Click;

            label2.AutoSize = true;
            label2.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label2.Location = new Point(54, 11);
            label2.Name = "label2";
            label2.Size = new Size(49, 19);
            label2.TabIndex = 8;
            label2.Text = "Home";

            labelPath.AutoSize = true;
            labelPath.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            labelPath.Location = new Point(99, 11);
            labelPath.Name = "labelPath";
            labelPath.Size = new Size(49, 19);
            labelPath.TabIndex = 10;
            labelPath.Text = "Home";

            buttonHomeClick.FlatStyle = FlatStyle.Flat;
            buttonHomeClick.Image = ((Image)(resources.GetObject("buttonHomeClick.Image")));
            buttonHomeClick.Location = new Point(12, 3);
            buttonHomeClick.Name = "buttonHomeClick";
            buttonHomeClick.Size = new Size(36, 33);
            buttonHomeClick.TabIndex = 11;
            buttonHomeClick.UseVisualStyleBackColor = true;
            buttonHomeClick.Click += ButtonHomeClick_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(734, 473);
            Controls.Add(buttonHomeClick);
            Controls.Add(labelPath);
            Controls.Add(label2);
            Controls.Add(buttonSynch);
            Controls.Add(buttonUpload);
            Controls.Add(buttonDownload);
            Controls.Add(buttonDelete);
            Controls.Add(buttonCreateFolder);
            Controls.Add(fastObjectListViewFileExplorer);
            Controls.Add(label1);
            Controls.Add(textBoxAddress);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CloudExplorerForm";
            Text = "Cloud Explorer";
            Load += CloudExplorerForm_Load;
            ((ISupportInitialize)fastObjectListViewFileExplorer).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
