/*
 * Wraps an injected ICloudService to list, create and delete cloud projects, folders and files,
 * turning service results into IFileSystemItem lists through FileSystemFactory.
 * GetFileSystemEntries joins GetProjects and GetFiles, so the root view with no project and no
 * path shows projects followed by root-level entries. Failed listings are logged through MLogger
 * and yield empty lists. The create methods return null for an empty name or a caught exception,
 * so callers must test for null as well as IsFailed. Project-scoped calls address folders by
 * joining the project key and the relative path with MPath.CombineDirectoryPath.
 */
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.BaseModels;
using Ion.Tools.Results;
using Manager.Database.FileSystemItem;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CommonControls.Cloud
{
    public sealed class CloudFileService
    {
        /// <summary>
        /// Set once by the constructor; every service call in this class goes through it.
        /// </summary>
        private readonly ICloudService cloudService;
        public CloudFileService(ICloudService cloudService)
        {
            this.cloudService = cloudService;
        }

        public async Task<List<IFileSystemItem>> GetProjects()
        {
            try
            {
                var projectsResult = await cloudService.GetProjectsAsync();

                if (projectsResult.IsFailed)
                {
                    MLogger.WriteError("CloudFileService.GetProjects", true);
                    MLogger.WriteError(string.Join("; ", projectsResult.Errors.Select(b => b.Message)), true);
                    return new List<IFileSystemItem>();
                }

                // Projects are created with an empty project name, since a project item does not
                // sit inside another project.
                return projectsResult.Value.Select(ionProject => FileSystemFactory.Create(ionProject, "")).ToList();
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return new List<IFileSystemItem>();
            }
        }

        public async Task<List<IFileSystemItem>> GetFiles(IonProject project, string directoryPath)
        {
            List<IFileSystemItem> filesList = new List<IFileSystemItem>();
            // Passed to every created item; it stays empty for items outside a project.
            var projectName = project?.Name ?? "";

            // With a project, the project key is joined with directoryPath before the call.
            // Without one, a null directoryPath becomes "" and addresses the root.
            var filesResult = project != null
                ? await cloudService.GetProjectFolderContentAsync(
                    MPath.CombineDirectoryPath(project.ProjectKey,
                        directoryPath))
                : await cloudService.GetFolderContentAsync(directoryPath ?? "");
            // Unlike GetProjects, this method has no try/catch, so exceptions from the service
            // reach the caller; only a failed Result is turned into an empty list.
            if (filesResult.IsFailed)
            {
                MLogger.WriteError("Failed to retrieve folder contents (" + directoryPath + ").", true);
                MLogger.WriteError(string.Join("; ", filesResult.Errors.Select(b => b.Message)), true);
                return filesList;
            }
            filesList.AddRange(filesResult.Value.Select(
                (IonFileFolder file) => FileSystemFactory.Create(file, projectName)));
            return filesList;
        }

        public async Task<List<IFileSystemItem>> GetFileSystemEntries(IonProject project, string folderPath)
        {
            var filesList = new List<IFileSystemItem>();

            try
            {
                // Only the root (no project and an empty or null path) lists projects, and they
                // come before the root's files and folders.
                if (project == null && string.IsNullOrEmpty(folderPath))
                {
                    filesList.AddRange(await GetProjects());
                }

                // Runs in every case. If it throws, the exception is logged and any projects
                // already added are still returned.
                filesList.AddRange(await GetFiles(project, folderPath));
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
            }

            return filesList;
        }

        public async Task<Result> CreateProjectFolder(
            string projectId,
            string path,
            string newFolderName)
        {
            try
            {
                // An empty name yields null rather than a failed Result.
                if (string.IsNullOrEmpty(newFolderName))
                {
                    return null;
                }

                // Takes a raw project id, whereas CreateFolder takes an IonProject and reads its
                // ProjectKey.
                return (await cloudService.CreateProjectFolderAsync(
                    MPath.CombineDirectoryPath(projectId, path), newFolderName));
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return null;
            }
        }

        public async Task<Result> CreateProject(string newProjectName)
        {
            if (string.IsNullOrEmpty(newProjectName))
            {
                return null;
            }

            try
            {
                return await cloudService.CreateProjectAsync(newProjectName);
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                return null;
            }
        }

        /// <summary>
        /// Returns null for an empty name or an exception. For a project, the folder is created
        /// under the project key combined with the relative path.
        /// </summary>
        public async Task<Result> CreateFolder(
            IonProject project,
            string path,
            string newFolderName)
        {
            if (string.IsNullOrEmpty(newFolderName))
            {
                return null;
            }

            try
            {
                return
                    project == null
                        ? await cloudService.CreateFolderAsync(path, newFolderName)
                        : await cloudService.CreateProjectFolderAsync(
                            MPath.CombineDirectoryPath(project.ProjectKey, path), newFolderName);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }
        }

        /// <summary>
        /// A null item or an unhandled ItemType gives Ok(false) instead of a failure. Each cast
        /// assumes the item's class matches its ItemType, and a mismatch throws
        /// InvalidCastException, which is not caught here.
        /// </summary>
        public async Task<Result<bool>> DeleteItem(IonProject project, IFileSystemItem item)
        {
            if (item == null)
            {
                return Result.Ok(false);
            }

            switch (item.ItemType)
            {
                case FileSystemItemType.Folder:
                    // Chooses the project or non-project delete call from the project argument,
                    // then casts the awaited service result to Result<bool>.
                    return
                        (Result<bool>)await (project == null
                            ? cloudService.DeleteFileOrFolderAsync(((CloudFolderItem)item).Folder)
                            : cloudService.DeleteProjectFileOrFolderAsync(((CloudFolderItem)item).Folder));
                case FileSystemItemType.File:
                    return
                        (Result<bool>)await (project == null
                            ? cloudService.DeleteFileOrFolderAsync(((CloudFileItem)item).IonFile)
                            : cloudService.DeleteProjectFileOrFolderAsync(((CloudFileItem)item).IonFile));
                case FileSystemItemType.Project:
                    // Projects are deleted by their key, whatever the project argument holds.
                    return (Result<bool>)await cloudService.DeleteProjectAsync(((CloudProjectItem)item).Project.ProjectKey);
                default:
                    return Result.Ok(false);
            }
        }
    }
}
