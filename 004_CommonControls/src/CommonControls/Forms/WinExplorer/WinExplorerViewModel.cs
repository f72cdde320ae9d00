/*
 * Holds the cloud file service and the item list last loaded from it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ion.Cloud.Service.Models;
using Manager.Database.FileSystemItem;
using CommonControls.Cloud;

namespace CommonControls.Forms.WinExplorer
{
    public class WinExplorerViewModel
    {
        public CloudFileService FileService { get; }

        public List<IFileSystemItem> Items { get; set; }

        public WinExplorerViewModel(CloudFileService cloudFileService)
        {
            this.FileService = cloudFileService;
        }

        public async Task ReloadItems(IonProject project, string selectedItem)
        {
            // Replaces the whole list on each call. Items stays null until the first reload
            // finishes, and GetItems in the presenter returns this same list.
            this.Items = await FileService.GetFileSystemEntries(project, selectedItem);
        }

        
    }
}
