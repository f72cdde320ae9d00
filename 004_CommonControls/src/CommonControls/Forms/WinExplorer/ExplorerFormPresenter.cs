/*
 * Connects an explorer view to the cloud file service held by WinExplorerViewModel. The
 * constructor registers itself as the view's presenter, so the form can call back into it. Loading
 * asks the view model to refresh its item list for the project and folder the view has selected,
 * then hands that list to the view. Creating folders or projects and deleting items go straight to
 * the file service, and the results return to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ion.Cloud.Service.Models;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using Manager.Database.FileSystemItem;
using Manager.Util;
using Manager.WindowsComponents;
using CommonControls.Forms.MVP;
using IxvoTro.StructureTranslator.Models;
using static CommonControls.Forms.ExplorerForm;
using Manager.Database.GUIDataHelper;

namespace CommonControls.Forms.WinExplorer
{
    public class ExplorerFormPresenter : IMvpPresenter
    {
        private readonly IExplorerView view;
        private readonly WinExplorerViewModel explorer;
        public CancellationTokenSource Canceller { get; set; }
        public Task ActiveTask { get; set; }
        

        public ExplorerFormPresenter(IExplorerView view, WinExplorerViewModel explorer)
        {
            this.view = view;
            // The back-link lets the view call presenter methods from its own event handlers.
            this.view.Presenter = this;
            this.explorer = explorer;
        }

        public async Task<IonProject> GetSelectedProject(string projectName)
        {
            // Passes a null project and an empty path to list the entries.
            var items = await explorer.FileService.GetFileSystemEntries(null, "");

            // Matches ProjectName exactly and takes the first hit. The result is null if the list
            // is null or if no CloudProjectItem matches.
            return items?.OfType<CloudProjectItem>().FirstOrDefault(p => p.ProjectName == projectName)?.Project;
        }

        public async Task LoadItemsFromCloud()
        {
            // This must finish before the next line, because view.LoadItems reads explorer.Items,
            // which this call replaces.
            await explorer.ReloadItems(view.CloudFileSystem.SelectedProject, view.CloudFileSystem.GetFolderPath());

            view.LoadItems(explorer.Items);
        }
               

        public List<IFileSystemItem> GetItems()
        {
            return explorer.Items;
        }

        public async Task<Result> NewFolder(CloudFileSystem cloudFileSystem, string folder)
        {
            Result r = null;
            // The wait cursor is disposed only after the awaited call ends, so it stays up for the
            // whole request and is still cleared if the call throws.
            using (var wait = new WaitCursor())
            {
                r = await explorer.FileService.CreateFolder(cloudFileSystem.SelectedProject, cloudFileSystem.GetFolderPath(), folder);
            }
            return r;
        }

        public async Task<Result> NewProject(string project)
        {
            Result r = null;
            using (var wait = new WaitCursor())
            {
                r = await explorer.FileService.CreateProject(project);
            }
            return r;
        }

        public bool UploadFile(string fileName)
        {
            return true;
        }

        public Result<bool> DeleteSelected(IonProject project, IFileSystemItem item)
        {
            try
            {
                // Blocks on the asynchronous delete by reading Result.
                return explorer.FileService.DeleteItem(project, item).Result;
            }
            catch (Exception e)
            {
                // A failure is logged and turned into a Result whose value is false, so callers
                // get a result instead of an exception.
                MLogger.WriteError(e.Message, true);
                return new Result<bool>().WithValue(false);
            }         
        }

        public void Show()
        {
            view.Show();
        }

        public DialogResult ShowDialog()
        {
            return view.ShowDialog();
        }
    }
}
