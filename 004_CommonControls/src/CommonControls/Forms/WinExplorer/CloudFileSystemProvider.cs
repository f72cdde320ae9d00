/*
 * Wraps one cloud service instance so the explorer can browse, create, download, upload and delete
 * cloud items. Connect must run first, because it is the only place the service is created. Every
 * other method uses that service and would otherwise throw; the throw is caught by the method's
 * own handler. Service model objects are turned into IFileSystemItem entries through
 * FileSystemFactory. A null project selects the non-project storage calls, and a non-null project
 * selects the project calls keyed by its ProjectKey. Failures are caught and logged, then returned
 * as a false Result or a null list, never rethrown.
 */
using CommonControls.Forms.WinExplorer.FileSystemItem;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Tools.Results;
using Manager.AppUtility;
using Manager.Util;
using Manager.WindowsComponents;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CommonControls.Forms.WinExplorer
{
    public class CloudFileSystemProvider : ICloudFileSystemProvider
    {
        /// <summary>
        /// Null until Connect succeeds in creating it; each later Connect replaces it with a new
        /// instance.
        /// </summary>
        private ICloudService iService;

        public string PrivateKey { get; set; }

        public string SelectedFolder { get; set; }

        public string SelectedFile { get; set; }
        public CloudFileSystemProvider()
        {
        }

        /// <summary>
        /// Creates a new service and logs in with the stored cloud password, returning only the
        /// login result's Value. The WaitCursor is disposed when the using block ends, which is
        /// after the awaited login has finished.
        /// </summary>
        public async Task<bool> Connect()
        {
            try
            {
                using (new WaitCursor())
                {
                    iService = CloudService.CreateInstance();
                    return (await iService.Login(ApplicationSettings.ApplicationSettingsPOCO.CloudPwd, true)).Value;
                }
            }
            catch (Exception e)
            {
                // Any failure, whether from creating the service or from logging in, is logged
                // under this label and reported as false.
                MLogger.WriteError("Download from cloud", e, true);
                return false;
            }
        }

        /// <summary>
        /// Passes the call straight to the service. The awaited result is cast to
        /// Result&lt;bool&gt;; an InvalidCastException here would land in the catch like any other
        /// error.
        /// </summary>
        public async Task<Result<bool>> CreateProjectFolder(string projectId, string path, string newFolderName)
        {
            try
            {
                return (Result<bool>)await iService.CreateProjectFolderAsync(projectId, path, newFolderName);
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return new Result<bool>().WithValue(false);
            }
            
        }

        public async Task<Result<bool>> CreateProject(string newProjectName)
        {
            // Built up front so the early return for an empty name and the error path share one
            // shape.
            var falseResult = new Result<bool>().WithValue(false);

            // A null or empty name returns false without contacting the service.
            if (string.IsNullOrEmpty(newProjectName))
            {
                return falseResult;
            }

            try
            {
                return (Result<bool>)await iService.CreateProjectAsync(newProjectName);
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return new Result<bool>().WithValue(false);
            }
        }

        /// <summary>
        /// A null project creates the folder in non-project storage; otherwise the folder goes
        /// under the project's ProjectKey. A null or empty newFolderName is rejected first.
        /// </summary>
        public async Task<Result<bool>> CreateFolder(IonProject project, string path, string newFolderName)
        {
            var falseResult = new Result<bool>().WithValue(false);

            if (string.IsNullOrEmpty(newFolderName))
            {
                return falseResult;
            }

            try
            {
                if (project == null)
                    return (Result<bool>)await iService.CreateFolderAsync(path, newFolderName);
                else
                    return (Result<bool>)await iService.CreateProjectFolderAsync(project.ProjectKey, path, newFolderName);
            }
            catch (Exception e)
            {
                // Unlike the neighbouring methods, this failure is written only to the console and
                // not to MLogger.
                Console.WriteLine(e);
                return falseResult;
            }      
        }
 
        /// <summary>
        /// A null or empty projectKey reads non-project storage, and any other key reads that
        /// project's folder. A null directoryPath is replaced by an empty string before the call.
        /// Each returned model is passed through FileSystemFactory, which yields null for
        /// unrecognised types, so the list can hold null entries.
        /// </summary>
        public async Task<List<IFileSystemItem>> GetFiles(string projectKey, string directoryPath)
        {
            try
            {
                List<IFileSystemItem> items = new List<IFileSystemItem>();

                if (string.IsNullOrEmpty(projectKey))
                {
                    var files = await iService.GetFolderContentAsync(directoryPath ?? "");

                    foreach (var item in files.Value)
                        items.Add(FileSystemFactory.Create(item));
                }
                else
                {
                    var files = await iService.GetProjectFolderContentAsync(projectKey, directoryPath ?? "");

                    foreach (var item in files.Value)
                        items.Add(FileSystemFactory.Create(item));
                }

                return items;
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                // Returns null rather than an empty list on failure, so callers must check for
                // null. For example, a null files.Value makes the foreach throw and ends up here.
                return null;
            }
        }

        /// <summary>
        /// Lists every project the logged-in account sees, each wrapped as a ProjectSystemItem by
        /// the factory.
        /// </summary>
        public async Task<List<IFileSystemItem>> GetProjects()
        {
            try
            {
                List<IFileSystemItem> items = new List<IFileSystemItem>();

                var files = await iService.GetProjectsAsync();

                foreach (var item in files.Value)
                    items.Add(FileSystemFactory.Create(item));

                return items;
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return null;
            }
        }

        public List<IFileSystemItem> SelectedItems { get; set; }


        /// <summary>
        /// Both arguments empty means the root. For example, projectKey "" and folderPath null give
        /// the project list first, then the items from GetFiles("", null), which reads the
        /// non-project folder "". Anywhere else, only GetFiles runs.
        /// </summary>
        public async Task<List<IFileSystemItem>> GetFileSystemEntries(string projectKey, string folderPath)
        {
            try
            {
                List<IFileSystemItem> items = new List<IFileSystemItem>();

                if (string.IsNullOrEmpty(projectKey) && string.IsNullOrEmpty(folderPath))
                    items.AddRange(await GetProjects());

                // If GetProjects or GetFiles returns null after its own failure, AddRange throws
                // ArgumentNullException, so the whole call returns null.
                items.AddRange(await GetFiles(projectKey, folderPath));

                return items;
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return null;
            }
        }

        /// <summary>
        /// Downloads into the system temp folder under the file's own name. For example, a file
        /// named "report.pdf" is written to Path.GetTempPath() combined with "report.pdf". A null
        /// item returns false with a null path before any service call.
        /// </summary>
        public async Task<(Result<bool> success, string filePath)> DownloadFile(FileSystemItem.FileSystemItem fileName, Ion.Cloud.Service.Models.Delegates.StreamProgressDelegate progressChanged = null)
        {
            if (fileName == null)
                return (new Result<bool>().WithValue(false), null);

            try
            {
                var success = await iService.DownloadFileAsync(fileName.IonFile, Path.Combine(Path.GetTempPath(), fileName.IonFile.Name), progressChanged);
                // Rebuilds the same path as the download target. It is returned whatever success
                // holds, so callers must check success before opening the file.
                string filePath = Path.Combine(Path.GetTempPath(), fileName.IonFile.Name);
                return (success, filePath);

            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return (new Result<bool>().WithValue(false), null);
            }
        }

        /// <summary>
        /// The folder path comes from ListSelectedFolderPath.Path, the backslash-joined item names.
        /// A null folderPath throws inside the try and returns false, and so does a null project
        /// key path.
        /// </summary>
        public async Task<Result<bool>> SendFile(IonProject project, ListSelectedFolderPath folderPath, FileInfo fileName, string targetFileName, Ion.Cloud.Service.Models.Delegates.StreamProgressDelegate progressChanged = null)
        {
            var falseResult = new Result<bool>().WithValue(false);

            if (fileName == null)
                return falseResult;

            try
            {
                // Both the non-project and the project upload store the file under targetFileName.
                if (project == null)
                    return await iService.UploadFileAsync(fileName, folderPath.Path, targetFileName, progressChanged);
                else
                    return await iService.UploadProjectFileAsync(fileName, project.ProjectKey, folderPath.Path, targetFileName, progressChanged);
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return falseResult;
            }
        }

        /// <summary>
        /// Chooses the delete call from ItemType and then casts the item to the class that matches
        /// it. An item whose ItemType does not match its class throws InvalidCastException, which
        /// is caught and returns false.
        /// </summary>
        public async Task<Result<bool>> DeleteItem(IonProject project, IFileSystemItem item)
        {
            var falseResult = new Result<bool>().WithValue(false);

            if (item == null)
                return falseResult;

            try
            {
                Result result = null;

                switch (item.ItemType)
                {
                    case FileSystemItemType.Folder:
                        {
                            if (project == null)
                                result = await iService.DeleteFileOrFolderAsync(((FolderSystemItem)item).Folder);
                            else
                                result = await iService.DeleteProjectFileOrFolderAsync(project.ProjectKey, ((FolderSystemItem)item).Folder);
                            return (Result<bool>)result;
                        }
                    case FileSystemItemType.File:
                        {
                            if (project == null)
                                result = await iService.DeleteFileOrFolderAsync(((FileSystemItem.FileSystemItem)item).IonFile);
                            else
                                result = await iService.DeleteProjectFileOrFolderAsync(project.ProjectKey, ((FileSystemItem.FileSystemItem)item).IonFile);
                            return (Result<bool>)result;
                        }
                    // Deletes by the item's own project key; the project argument plays no part in
                    // this branch.
                    case FileSystemItemType.Project:
                        {
                            result = await iService.DeleteProjectAsync(((ProjectSystemItem)item).IonProject.ProjectKey);
                            return (Result<bool>)result;
                        }
                    default:
                        // Any ItemType value outside the three cases is reported as false without
                        // a service call.
                        return falseResult;
                }
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return falseResult;
            }
        }
    }
}
