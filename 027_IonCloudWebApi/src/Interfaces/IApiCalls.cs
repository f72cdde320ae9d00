using System.Collections.Generic;
using Ion.Cloud.WebApi.Models;
using Content = Ion.Cloud.Service.Models.WebApi.Content;

namespace Ion.Cloud.WebApi.Interfaces
{
    /// <summary>
    /// Progress of a download or upload: the total size first, the bytes moved so far second.
    /// </summary>
    public delegate void ProgressChangedHandler(long totalFileSize, long totalBytesDownloaded);

    /// <summary>
    /// Blocking service calls; each returns its status, and its value only on success.
    /// </summary>
    public interface IApiCalls
    {
        event ProgressChangedHandler ProgressUpdate;

        IonStatus GetStatus(string accessToken);
        (IonStatus, Content) GetFiles(string path, string accessToken);
        (IonStatus, Content) GetFilesContentInfo(string path, string accessToken);
        (IonStatus, Content) GetFilesContentVersions(string path, string accessToken);
        (IonStatus, Content) CreateFolder(string path, string folderName, string accessToken);
        (IonStatus, byte[]) DownloadFile(string path, string accessToken);
        (IonStatus, Content) UploadFile(string path, string fileName, byte[] data, string accessToken);
        IonStatus DeleteFile(string fileName, string accessToken);
        IonStatus DeleteFiles(string[] fileNames, string accessToken);
        (IonStatus, List<Content>) GetProjects(string accessToken);
        (IonStatus, Content) GetProjectsFolderContent(string path, string accessToken);
        (IonStatus, Content) GetProjectsContentInfo(string path, string accessToken);
        (IonStatus, byte[]) DownloadProject(string path, string accessToken);
    }
}
