using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Database.FileSystemItem;
using Manager.Database.GUIDataHelper;
using Manager.Util;

namespace CommonControls.Forms.WinExplorer
{
    /// <summary>
    /// Lists the cloud's projects, then a project's folders and files (only files ending in Filter).
    /// A double click on a project or folder opens it, Backspace goes one level up.
    /// </summary>
    public class ExplorerView : XtraUserControl, IExplorerView
    {
        private GridControl gridControl;
        private GridView gridView;
        private List<IFileSystemItem> items = new List<IFileSystemItem>();

        public event EventHandler ItemsLoaded;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ExplorerFormPresenter Presenter { get; set; }

        public CloudFileSystem CloudFileSystem { get; } = new CloudFileSystem();

        /// <summary>
        /// The extension of the files shown, e.g. ".atmpx"; null shows every file.
        /// </summary>
        public string Filter { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFileSystemItem FocusedItem { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFileSystemItem OldFocusedItem { get; set; }

        public ExplorerView()
        {
            gridControl = new GridControl();
            gridView = new GridView(gridControl);
            gridControl.MainView = gridView;
            gridControl.Dock = DockStyle.Fill;
            gridView.OptionsBehavior.Editable = false;
            gridView.Columns.Add(new GridColumn { FieldName = nameof(IFileSystemItem.Name), Caption = ResourceDealer.Properties.Resources.Name, Visible = true });
            gridView.FocusedRowChanged += (sender, e) => { OldFocusedItem = FocusedItem; FocusedItem = gridView.GetFocusedRow() as IFileSystemItem; };
            gridView.DoubleClick += async (sender, e) => await OpenFocusedItem();
            gridView.KeyDown += async (sender, e) => { if (e.KeyCode == Keys.Back) await GoUp(); };
            Controls.Add(gridControl);
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode || Presenter == null)
                return;

            try
            {
                await Presenter.LoadItemsFromCloud();
            }
            catch (Exception ex)
            {
                MLogger.WriteError($"{nameof(ExplorerView)}.{nameof(OnLoad)}", ex, true);
            }
        }

        public void LoadItems(List<IFileSystemItem> loadedItems)
        {
            items = (loadedItems ?? new List<IFileSystemItem>())
                .Where(x => !(x is CloudFileItem) || string.IsNullOrEmpty(Filter) || x.Name.EndsWith(Filter, StringComparison.OrdinalIgnoreCase))
                .ToList();
            CloudFileSystem.AddRange(items, CloudFileSystem.GetSelectedFolderIdByPath());
            gridControl.DataSource = items;
            FocusedItem = items.FirstOrDefault();
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        public List<IFileSystemItem> GetDataSourceItems()
        {
            return items;
        }

        /// <summary>
        /// Opens the project of that name, as the save dialog does for a file that already lives in the cloud.
        /// </summary>
        public async void InitializeStartProject(string projectName)
        {
            var project = await Presenter.GetSelectedProject(projectName);
            if (project == null)
                return;

            CloudFileSystem.SelectedProject = project;
            CloudFileSystem.SelectedPath = @"Root\" + project.Name;
            await Presenter.LoadItemsFromCloud();
        }

        /// <summary>
        /// Opens the focused project or folder; a file is left for the dialog's OK.
        /// </summary>
        public async Task OpenFocusedItem()
        {
            switch (FocusedItem)
            {
                case CloudProjectItem project:
                    CloudFileSystem.SelectedProject = project.Project;
                    CloudFileSystem.SelectedPath = @"Root\" + project.Name;
                    break;
                case CloudFolderItem folder:
                    CloudFileSystem.SelectedPath = (CloudFileSystem.SelectedPath == "" ? "Root" : CloudFileSystem.SelectedPath) + @"\" + folder.Name;
                    break;
                default:
                    return;
            }
            await Presenter.LoadItemsFromCloud();
        }

        /// <summary>
        /// One level up: from a project or a top folder back to the root list.
        /// </summary>
        public async Task GoUp()
        {
            var path = CloudFileSystem.SelectedPath;
            var last = path.LastIndexOf('\\');
            if (last < 0)
                return;

            CloudFileSystem.SelectedPath = path.Substring(0, last);
            if (CloudFileSystem.SelectedPath == "Root")
            {
                CloudFileSystem.SelectedProject = null;
                CloudFileSystem.SelectedPath = "";
            }
            await Presenter.LoadItemsFromCloud();
        }

        public DialogResult ShowDialog()
        {
            return FindForm()?.ShowDialog() ?? DialogResult.None;
        }

        /// <summary>
        /// The designer's slot for a helper of the view's background work; the dialogs leave it empty.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object TaskHelper { get; set; }

        /// <summary>
        /// Asks for the name of a new project, or of a new folder in the open project, creates it in
        /// the cloud and lists the items again. The name dialog refuses a name the list already holds.
        /// </summary>
        public async void CreateNew(ExplorerForm.CreateItemType type)
        {
            var itemType = type == ExplorerForm.CreateItemType.Project ? FileSystemItemType.Project : FileSystemItemType.Folder;
            // A folder lives in a project, so none can be made on the root list.
            if (itemType == FileSystemItemType.Folder && CloudFileSystem.SelectedProject == null)
                return;

            var model = new NewItemViewModel(itemType, items.Select(x => x.Name).ToList());
            using (var form = new NewItemForm())
            {
                var presenter = new NewItemPresenter(form, model);
                if (presenter.ShowDialog(PointToScreen(System.Drawing.Point.Empty)) != DialogResult.OK)
                    return;
            }

            Ion.Tools.Results.Result result = itemType == FileSystemItemType.Project
                ? await Presenter.NewProject(model.NewName)
                : await Presenter.NewFolder(CloudFileSystem, model.NewName);
            if (result == null || result.IsFailed)
            {
                Manager.WindowsComponents.Prompt.ShowMessageBoxError(string.Join(Environment.NewLine, result?.Errors.Select(x => x.Message) ?? Enumerable.Empty<string>()), FindForm());
                return;
            }
            await Presenter.LoadItemsFromCloud();
        }
    }
}
