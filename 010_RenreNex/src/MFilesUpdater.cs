/*
 * Fetches the newest update through an M-Files integration SOAP service and stages its files
 * locally, with the same flow as the Edocs updater but without a token. MFilesUpdater and Filter
 * only store the address, the credentials and a product code. GetLatestUpdate constructs an
 * MFilesUpdate, which asks the SOAP service for the package file name, downloads the package from
 * the base address, extracts update.zip and update.info into a fresh temp subfolder, reads
 * update.info and renames update.zip to the declared name. Two MFilesUpdateDownload objects then
 * copy files from that subfolder.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using RenreNex.MFilesServiceReference;
using Newtonsoft.Json.Linq;


namespace RenreNex
{
    /// <summary>
    /// This updater can be used to get the newest version from m-files
    /// </summary>
    public class MFilesUpdater : IUpdater
    {
        private readonly MFilesRepository _repository;

        public string LatestPath { get; }

        public string LatestStatsServicePath => string.Empty;

        public IRepository GetRepository() => _repository;

        /// <summary>
        /// Construction makes no request, unlike the Edocs updater, so bad credentials only show up
        /// when GetLatestUpdate runs.
        /// </summary>
        public MFilesUpdater(string httpPath, string userName, string password)
        {
            LatestPath = httpPath;
            _repository = new MFilesRepository(httpPath, userName, password);
        }

        /// <summary>
        /// This repository can be used to get all updates from m-files through the integration service
        /// </summary>
        private class MFilesRepository : IRepository
        {
            private readonly string _httpPath;
            private readonly string _userName;
            private readonly string _password;
            /// <summary>
            /// Product code passed to getKopaKodaItems; it is null for the unfiltered repository
            /// created by MFilesUpdater.
            /// </summary>
            private readonly string _productCode;

            /// <summary>
            /// Each filtered repository keeps the original credentials; the category replaces any
            /// earlier code.
            /// </summary>
            public IRepository Filter(string category) => new MFilesRepository(_httpPath, _userName, _password, category);

            /// <summary>
            /// The MFilesUpdate constructor does all the remote and file work. Every failure there
            /// is wrapped in UpdateNotFoundException with "LATEST" and the product code.
            /// </summary>
            public IUpdate GetLatestUpdate()
            {
                try
                {
                    return new MFilesUpdate(_httpPath, _userName, _password, _productCode);
                }
                catch (Exception e)
                {
                    throw new UpdateNotFoundException("LATEST", _productCode, e);
                }
            }

            public MFilesRepository(string httpPath, string userName, string password, string productCode = null)
            {
                _httpPath = httpPath;
                _userName = userName;
                _password = password;
                _productCode = productCode;
            }

            /// <summary>
            /// This class will get all data about the update from the m-files and download
            ///  the files
            /// </summary>
            private class MFilesUpdate : IUpdate
            {
                private readonly string _httpPath;
                private readonly string _userName;
                private readonly string _password;
                private readonly string _productCode;

                private string _fileName = "";
                private string _releaseNotesFileName = "";
                private long _fileSize = -1;
                private long _releaseNotesFileSize = -1;
                private string _description = "";
                private string _changeLog = "";
                private Importance _importance;
                private Category _category;
                private string _dependency = "";
                private string _firmwareVersion = "";
                private string _compatibleVersion = "";
                private string _softwareVersion = "";
                private Hash _hash;
                private Hash _releaseNotesHash;
                /// <summary>
                /// Per-update staging folder; set by GetInfoFromMFiles and read by both download
                /// objects.
                /// </summary>
                private string _filesTempPath;

                /// <summary>
                /// Takes urlLink from the first array element. An empty array, or a response that
                /// is not a JSON array, throws.
                /// </summary>
                private string GetFileUrlFromJson(string json) => JArray.Parse(json)[0]["urlLink"].ToString();

                /// <summary>
                /// Makes two SOAP calls, each sending the credentials. The first lists items for
                /// the product code and yields a document URL; the second returns text from which
                /// the file name is cut.
                /// </summary>
                private string GetFileName()
                {
                    using (var client = new mfIntegrationSoapClient())
                    {
                        var getKopaKodaItemsString = client.getKopaKodaItems(_userName, _password, _productCode, "", "");
                        var fileUrl = GetFileUrlFromJson(getKopaKodaItemsString);
                        var getSWFWDocumentString = client.getSWFWDocument(_userName, _password, fileUrl, "");
                        // The greedy pattern captures everything between the first and last double
                        // quote on one line. Doubled backslashes are then collapsed and only the
                        // last path segment is kept. For the text "C:\\dir\\pkg.zip" the capture
                        // becomes C:\dir\pkg.zip and then pkg.zip. With no quotes the name is
                        // empty.
                        return Path.GetFileName(Regex.Match(getSWFWDocumentString, "\\\"(.*)\\\"").Groups[1].Value.Replace("\\\\", "\\"));
                    }
                }
                /// <summary>
                /// A plain WebClient download with no token header; failures are wrapped with an
                /// M-Files download message.
                /// </summary>
                private static void DownloadFile(string localFilePath, string httpFilePath)
                {
                    try
                    {
                        using (var client = new WebClient())
                            client.DownloadFile(httpFilePath, localFilePath);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Error downloading file from m-files!", e);
                    }
                }

                /// <summary>
                /// Same containment test as the Edocs updater: true only when name resolves
                /// strictly below folder. An empty name fails when folder has no trailing
                /// separator.
                /// </summary>
                private static bool IsInsideFolder(string folder, string name)
                {
                    var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    var fullPath = Path.GetFullPath(Path.Combine(folder, name));
                    return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
                }

                /// <summary>
                /// Empties or creates dstPath, then extracts only update.zip and update.info into
                /// it.
                /// </summary>
                private static void UnzipFile(string srcFilePath, string dstPath)
                {
                    try
                    {
                        if (Directory.Exists(dstPath)) Directory.Delete(dstPath, true);
                        Directory.CreateDirectory(dstPath);
                        CommonUtility.UnzipContainer(srcFilePath, dstPath);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Error unzipping file!", e);
                    }
                }

                /// <summary>
                /// Follows the same staging order as the Edocs updater. The package name comes from
                /// GetFileName, and the URL is _httpPath plus that name by plain concatenation, so
                /// _httpPath needs a trailing '/'.
                /// </summary>
                private void GetInfoFromMFiles()
                {
                    var fileName = GetFileName();
                    // GetFileName has already stripped any directory parts from this name.
                    var localFilePath = Path.Combine(Path.GetTempPath(), fileName);
                    var httpFilePath = _httpPath + fileName;

                    DownloadFile(localFilePath, httpFilePath);
                    // A fresh GUID folder per update keeps the staged files of separate updates
                    // apart.
                    var filesTempPath = Path.Combine(Path.GetTempPath(), "RenreNex", Guid.NewGuid().ToString("N"));
                    UnzipFile(localFilePath, filesTempPath);
                    _filesTempPath = filesTempPath;

                    var document = new XmlDocument();
                    document.Load(Path.Combine(filesTempPath, "update.info"));
                    string temp;
                    // Tags that are absent or repeated read as empty strings. Importance and
                    // Category fall back to Normal and Firmware when their text does not parse
                    // exactly.
                    CommonUtility.FillData(document, "FileName", out _fileName);
                    CommonUtility.FillData(document, "ReleaseNotesFileName", out _releaseNotesFileName);
                    CommonUtility.FillData(document, "Description", out _description);
                    CommonUtility.FillData(document, "ChangeLog", out _changeLog);
                    CommonUtility.FillData(document, "Dependency", out _dependency);
                    CommonUtility.FillData(document, "FirmwareVersion", out _firmwareVersion);
                    CommonUtility.FillData(document, "SoftwareVersion", out _softwareVersion);
                    CommonUtility.FillData(document, "CompatibleVersion", out _compatibleVersion);
                    CommonUtility.FillData(document, "Importance", out temp);
                    if (!Enum.TryParse(temp, out _importance)) _importance = Importance.Normal;
                    CommonUtility.FillData(document, "Category", out temp);
                    if (!Enum.TryParse(temp, out _category)) _category = Category.Firmware;
                    CommonUtility.FillData(document, "Hash", out temp);
                    _hash = new Hash(temp);
                    CommonUtility.FillData(document, "ReleaseNotesHash", out temp);
                    _releaseNotesHash = new Hash(temp);

                    // Rejects a declared file name that is empty or resolves outside the staging
                    // folder; an empty release notes name skips its check.
                    if (!IsInsideFolder(filesTempPath, _fileName))
                        throw new Exception("Invalid file name in update.info!");
                    if (!string.IsNullOrEmpty(_releaseNotesFileName) && !IsInsideFolder(filesTempPath, _releaseNotesFileName))
                        throw new Exception("Invalid release notes file name in update.info!");

                    var zipFilePath = Path.Combine(filesTempPath, "update.zip");
                    var filePath = Path.Combine(filesTempPath, _fileName);
                    // Renames the extracted payload to its declared name. It throws, aborting the
                    // update, when the package held no update.zip.
                    File.Move(zipFilePath, filePath);
                    try
                    {
                        _fileSize = new FileInfo(filePath).Length;
                    }
                    catch
                    {
                        _fileSize = -1;
                    }

                    try
                    {
                        // The size is -1 when no release notes name is given, since the path is
                        // then the folder itself, or when the file is absent.
                        _releaseNotesFileSize = new FileInfo(Path.Combine(filesTempPath, _releaseNotesFileName)).Length;
                    }
                    catch
                    {
                        _releaseNotesFileSize = -1;
                    }
                }

                /// <summary>
                /// Assigned once in the constructor, after staging.
                /// </summary>
                public IUpdateDownload Download { get; }

                public IUpdateDownload ReleaseNotesDownload { get; }

                public string FileName => _fileName;

                public string ReleaseNotesFileName => _releaseNotesFileName;

                public long FileSize => _fileSize;

                public long ReleaseNotesFileSize => _releaseNotesFileSize;

                public string Description => _description;

                public string ChangeLog => _changeLog;

                public Importance Importance => _importance;

                public Category Category => _category;

                public string Dependency => _dependency;

                public string FirmwareVersion => _firmwareVersion;

                public string SoftwareVersion => _softwareVersion;

                public string CompatibleVersion => _compatibleVersion;

                public Hash Hash => _hash;

                public Hash ReleaseNotesHash => _releaseNotesHash;

                /// <summary>
                /// GetInfoFromMFiles must finish before the downloads are built. It sets _fileName,
                /// _releaseNotesFileName and _filesTempPath, which the download objects capture.
                /// </summary>
                public MFilesUpdate(string httpPath, string userName, string password, string productCode)
                {
                    _httpPath = httpPath;
                    _userName = userName;
                    _password = password;
                    _productCode = productCode;
                    GetInfoFromMFiles();
                    Download = new MFilesUpdateDownload(_fileName, _filesTempPath);
                    ReleaseNotesDownload = new MFilesUpdateDownload(_releaseNotesFileName, _filesTempPath);
                }

                /// <summary>
                /// This class can be used to download updates from the the local path
                /// </summary>
                private class MFilesUpdateDownload : IUpdateDownload
                {
                    private readonly string _sourcePath;
                    private readonly string _fileName;

                    /// <summary>
                    /// The null-conditional invoke skips events with no subscribers.
                    /// </summary>
                    protected virtual void OnDownloadStarted(StartedDownloadEventArgs e)
                    {
                        DownloadStarted?.Invoke(this, e);
                    }

                    protected virtual void OnDownloadProgressChange(DownloadProgressEventArgs e)
                    {
                        DownloadProgressChange?.Invoke(this, e);
                    }

                    protected virtual void OnDownloadFinished(FinishedDownloadEventArgs e)
                    {
                        DownloadFinished?.Invoke(this, e);
                    }
                    public event EventHandler<StartedDownloadEventArgs> DownloadStarted;
                    public event EventHandler<DownloadProgressEventArgs> DownloadProgressChange;
                    public event EventHandler<FinishedDownloadEventArgs> DownloadFinished;
                    
                    /// <summary>
                    /// These flags are set only by Start and Cancel.
                    /// </summary>
                    public bool IsDownloadInProgress { get; private set; }
                    
                    public bool HasDownloadFinished { get; private set; }
                    
                    public bool WasDownloadSuccessful { get; private set; }
                    
                    public bool WasDownloadCanceled { get; private set; }
                    
                    
                    
                    /// <summary>
                    /// Only updates the flags and raises no event; Start does not read them.
                    /// </summary>
                    public void Cancel()
                    {
                        WasDownloadSuccessful = false;
                        WasDownloadCanceled = true;
                        IsDownloadInProgress = false;
                    }
                    
                    /// <summary>
                    /// Makes a synchronous local copy from the staging folder: DownloadStarted with
                    /// the target path, an overwriting copy, then 100 percent and DownloadFinished
                    /// with no error. On failure only DownloadFinished is raised, carrying the
                    /// exception, and HasDownloadFinished stays false.
                    /// </summary>
                    public void Start(string destinationPath)
                    {
                        try
                        {
                            // An empty _fileName makes both paths bare folders, so File.Copy
                            // throws and the failure branch runs.
                            var dstPath = Path.Combine(destinationPath, _fileName);
                            IsDownloadInProgress = true;
                            WasDownloadSuccessful = false;
                            WasDownloadCanceled = false;
                            HasDownloadFinished = false;

                            OnDownloadStarted(new StartedDownloadEventArgs(dstPath));
                            File.Copy(Path.Combine(_sourcePath, _fileName), dstPath, true);
                            IsDownloadInProgress = false;
                            WasDownloadSuccessful = true;
                            HasDownloadFinished = true;
                            OnDownloadProgressChange(new DownloadProgressEventArgs(100));
                            OnDownloadFinished(new FinishedDownloadEventArgs(false, null));
                        }
                        catch (Exception e)
                        {
                            IsDownloadInProgress = false;
                            WasDownloadSuccessful = false;
                            HasDownloadFinished = false;
                            OnDownloadFinished(new FinishedDownloadEventArgs(false, e));
                        }
                    }

                    public MFilesUpdateDownload(string fileName, string sourcePath)
                    {
                        _fileName = fileName;
                        _sourcePath = sourcePath;
                    }
                }
            }
        }
    }
}
