/*
 * Fetches the newest update from an Edocs web service and stages its files locally. Constructing
 * EdocsUpdater immediately requests a token, and Filter makes a repository for a category code
 * that reuses that token. GetLatestUpdate builds an EdocsUpdate, and its constructor does all the
 * work: it queries Documents for the code, picks the current version, downloads its zip to the
 * temp folder, extracts update.zip and update.info into a fresh temp subfolder, reads update.info
 * and renames update.zip to the declared name. Two EdocsUpdateDownload objects later copy files
 * out of that subfolder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace RenreNex
{
    /// <summary>
    /// This updater can be used to get the newest version from edocs
    /// </summary>
    public class EdocsUpdater : IUpdater
    {
        /// <summary>
        /// Base service URL. Request URLs are built by appending to it, so it needs a trailing '/';
        /// with one, Path.Combine adds no separator either.
        /// </summary>
        private string httpPath;
        private EdocsRepository repository;

        /// <summary>
        /// Reports the configured address, not anything fetched from it.
        /// </summary>
        public string LatestPath
        {
            get { return httpPath; }
        }

        public string LatestStatsServicePath
        {
            get { return String.Empty; }
        }

        public IRepository GetRepository()
        {
            return repository;
        }

        /// <summary>
        /// Authenticates right away, because the repository constructor calls GetToken. A wrong
        /// address or wrong credentials therefore surface here as AuthenticationException.
        /// </summary>
        public EdocsUpdater(string httpPath, string userName, string password)
        {
            this.httpPath = httpPath;
            this.repository = new EdocsRepository(httpPath, userName, password);
        }

        /// <summary>
        /// This repository can be used to get all updates from the edocs through web request
        /// </summary>
        private class EdocsRepository : IRepository
        {
            private string httpPath;
            private string userName;
            private string password;
            /// <summary>
            /// Token shared by this repository and by every repository made from it through Filter.
            /// It is handed to each EdocsUpdate for its requests.
            /// </summary>
            private string token;
            /// <summary>
            /// Category code sent as the KodaKOPA query value; it is null for the repository
            /// created by EdocsUpdater.
            /// </summary>
            private string kodaKopa;


            /// <summary>
            /// Performs a password grant by posting a form-encoded body. Any failure, including the
            /// errors thrown inside, is rethrown as AuthenticationException with the cause as inner
            /// exception.
            /// </summary>
            private string GetToken()
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(Path.Combine(httpPath, "Token"));

                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";

                    // Escaping keeps characters such as & or = in credentials from splitting the
                    // form body; null credentials are sent as empty values.
                    var byteParameters = Encoding.ASCII.GetBytes("grant_type=password&username=" + Uri.EscapeDataString(userName ?? String.Empty) + "&password=" + Uri.EscapeDataString(password ?? String.Empty));
                    request.ContentLength = byteParameters.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(byteParameters, 0, byteParameters.Length);
                    }

                    using (var response = (HttpWebResponse)request.GetResponse())
                    {
                        // GetResponse already throws WebException for error statuses, so this
                        // check catches success codes other than 200, such as 201 or 204.
                        if (response.StatusCode != HttpStatusCode.OK) throw new Exception("Edocs server respoding with an error code!");

                        using (var responseStream = response.GetResponseStream())
                        {
                            if (responseStream != null) using (var reader = new StreamReader(responseStream))
                                {
                                    try
                                    {
                                        // Takes the value of the first property without a JSON
                                        // parser. For {"access_token":"abc","token_type":"bearer"}
                                        // the comma split gives {"access_token":"abc", the colon
                                        // split gives "abc", and trimming quotes leaves abc. The
                                        // token must therefore be the first property and contain
                                        // no comma or colon.
                                        return reader.ReadToEnd()
                                                    .Split(',')[0]
                                                    .Split(':')[1]
                                                    .TrimStart('"')
                                                    .TrimEnd('"');
                                    }
                                    catch
                                    {
                                        // A body with no colon fails the [1] index and ends up
                                        // here.
                                        throw new Exception("Error parsing response from the server!");
                                    }
                                }
                            else
                                throw new Exception("There was no response from the server!");
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new AuthenticationException(e);
                }
            }

            /// <summary>
            /// All network, file and parsing work happens inside the EdocsUpdate constructor. Any
            /// failure there becomes UpdateNotFoundException, whose message carries "LATEST" and
            /// the category code.
            /// </summary>
            public IUpdate GetLatestUpdate()
            {
                try
                {
                    return new EdocsUpdate(this.httpPath, this.token, this.kodaKopa);
                }
                catch (Exception e)
                {
                    throw new UpdateNotFoundException("LATEST", this.kodaKopa, e);
                }
            }

            /// <summary>
            /// Passes the current token so the new repository skips GetToken. The category replaces
            /// any earlier filter rather than narrowing it.
            /// </summary>
            public IRepository Filter(string category)
            {
                return new EdocsRepository(httpPath, userName, password, token, category);
            }

            /// <summary>
            /// A null or empty token triggers a blocking authentication request; in the code shown,
            /// only Filter supplies a token.
            /// </summary>
            public EdocsRepository(string httpPath, string userName, string password, string token = null, string kodaKopa = null)
            {
                this.httpPath = httpPath;
                this.userName = userName;
                this.password = password;
                this.kodaKopa = kodaKopa;
                if (String.IsNullOrEmpty(token))
                {
                    this.token = GetToken();
                }
                else
                {
                    this.token = token;
                }
            }
            /// <summary>
            /// This class will get all data about the update from the edocs and download
            ///  the files
            /// </summary>
            private class EdocsUpdate : IUpdate
            {
                private string httpPath;
                private string token;
                private string kodaKopa;
                /// <summary>
                /// Per-update staging folder under the temp path; both download objects copy from
                /// here.
                /// </summary>
                private string edocsFilesTempPath;

                private string fileName = "";
                private string releaseNotesFileName = "";
                /// <summary>
                /// -1 marks a size that could not be read.
                /// </summary>
                private long fileSize = -1;
                private long releaseNotesFileSize = -1;
                private string description = "";
                private string changeLog = "";
                /// <summary>
                /// Set from update.info; defaults apply when the text does not parse.
                /// </summary>
                private Importance importance;
                private Category category;
                private string dependency = "";
                private string firmwareVersion = "";
                private string compatibleVersion = "";
                private string softwareVersion = "";
                private Hash hash;
                private Hash releaseNotesHash;
                private IUpdateDownload download;
                private IUpdateDownload releaseNotesDownload;

                /// <summary>
                /// Sends an authenticated GET and returns the raw response body. Errors other than
                /// the explicit ones propagate up to GetLatestUpdate.
                /// </summary>
                private string GetJson(string url)
                {
                    var request = (HttpWebRequest)WebRequest.Create(url);

                    request.Method = "GET";
                    request.ContentType = "text/xml";
                    // The single-string Add overload splits at the first colon, giving a header
                    // named Token whose value is the token.
                    request.Headers.Add("Token:" + token);


                    string json;
                    using (var response = (HttpWebResponse)request.GetResponse())
                    {
                        if (response.StatusCode != HttpStatusCode.OK) throw new Exception("Edocs server respoding with an error code!");

                        using (var responseStream = response.GetResponseStream())
                        {
                            if (responseStream != null) 
                                using (var reader = new StreamReader(responseStream))
                                {
                                    try
                                    {
                                        json = reader.ReadToEnd();
                                    }
                                    catch
                                    {
                                        throw new Exception("Error parsing response from the server!");
                                    }
                                }
                            else
                                throw new Exception("There was no response from the server!");
                        }
                    }
                    return json;
                }

                /// <summary>
                /// Selects the first entry in List whose OldVersion prints as "false" in any casing
                /// (a JSON false prints as False, then lowercases), then takes the first file of
                /// that entry. A missing key, an empty list or no current version raises an
                /// exception, which is rewrapped with a parsing message.
                /// </summary>
                private EdocsFileInfo GetEdocsFileInfoFromJson(string json)
                {
                    try
                    {
                        var obj = JObject.Parse(json);
                        var latestVersion = obj["List"].First(x => x["OldVersion"].ToString().ToLowerInvariant() == "false");
                        var versionId = latestVersion["VersionId"].ToString();
                        var code = latestVersion["Code"].ToString();
                        var file = latestVersion["Files"][0];
                        var fileId = file["FileId"].ToString();
                        var fileSize = file["Size"].ToString();
                        return new EdocsFileInfo(versionId, code, fileId, fileSize);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Error parsing json data from edocs!", e);
                    }
                }

                /// <summary>
                /// Sends the same Token header as GetJson; any failure is wrapped with a download
                /// message.
                /// </summary>
                private void DownloadEdocsFile(string localFilePath, string httpFilePath)
                {
                    try
                    {
                        using (var client = new WebClient())
                        {
                            client.Headers.Add("Token", token);
                            client.DownloadFile(httpFilePath, localFilePath);
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Error downloading file from edocs!", e);
                    }
                }

                /// <summary>
                /// Resolves name against folder and tells whether the result lies strictly below
                /// it; case is ignored. The root gets exactly one trailing separator, so C:\Temp2
                /// does not pass for C:\Temp. With folder C:\Temp (no trailing separator): a.zip
                /// gives true, ..\a.zip resolves to C:\a.zip and gives false, and an empty name
                /// resolves to C:\Temp itself, which lacks the separator and gives false. A rooted
                /// name replaces folder in Combine and is judged as is.
                /// </summary>
                private static bool IsInsideFolder(string folder, string name)
                {
                    var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    var fullPath = Path.GetFullPath(Path.Combine(folder, name));
                    return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
                }

                /// <summary>
                /// Recreates dstPath empty before extracting, so leftovers at that path are not
                /// mixed with this update's files.
                /// </summary>
                private void UnzipEdocsFile(string srcFilePath, string dstPath)
                {
                    try
                    {
                        if (Directory.Exists(dstPath)) Directory.Delete(dstPath, true);
                        Directory.CreateDirectory(dstPath);
                        CommonUtility.UnzipContainer(srcFilePath, dstPath);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Error unzipping edocs file!", e);
                    }
                }

                /// <summary>
                /// Runs the staging steps in a fixed order: metadata query, zip download,
                /// extraction, update.info parsing, name checks, then the rename of update.zip.
                /// Each step needs the previous step's output, and any exception aborts the
                /// EdocsUpdate constructor.
                /// </summary>
                private void GetInfoFromEdocs()
                {
                    // A null kodaKopa concatenates as an empty string, giving Documents?KodaKOPA=
                    // with no value.
                    var url = Path.Combine(httpPath, "Documents?KodaKOPA=" + kodaKopa);
                    var json = GetJson(url);
                    var edocsFileInfo = GetEdocsFileInfoFromJson(json);

                    // The zip is named after the version Code. The check rejects codes that
                    // resolve outside the temp folder, such as ..\x, which would become ..\x.zip.
                    var zipFileName = edocsFileInfo.Code + ".zip";
                    if (!IsInsideFolder(Path.GetTempPath(), zipFileName))
                        throw new Exception("Invalid file code returned by edocs!");
                    var localFilePath = Path.Combine(Path.GetTempPath(), zipFileName);
                    // Produces base + Documents/{VersionId}/Files/{FileId} by plain concatenation.
                    var httpFilePath = this.httpPath + "Documents/" + edocsFileInfo.VersionId + "/Files/" + edocsFileInfo.FileId;
                    DownloadEdocsFile(localFilePath, httpFilePath);

                    // A new GUID folder (format N is 32 hex digits, no dashes) gives each
                    // EdocsUpdate its own folder, so separate updates do not overwrite each
                    // other's extracted files.
                    var edocsFilesTempPath = Path.Combine(Path.GetTempPath(), "RenreNex", Guid.NewGuid().ToString("N"));
                    UnzipEdocsFile(localFilePath, edocsFilesTempPath);
                    // Stored only after extraction succeeds; the download objects read it later
                    // through the constructor.
                    this.edocsFilesTempPath = edocsFilesTempPath;

                    var document = new XmlDocument();
                    document.Load(Path.Combine(edocsFilesTempPath, "update.info"));
                    string temp;
                    // Tags that are absent or repeated in update.info come back as empty strings,
                    // as FillData returns them.
                    CommonUtility.FillData(document, "FileName", out fileName);
                    CommonUtility.FillData(document, "ReleaseNotesFileName", out releaseNotesFileName);
                    CommonUtility.FillData(document, "Description", out description);
                    CommonUtility.FillData(document, "ChangeLog", out changeLog);
                    CommonUtility.FillData(document, "Dependency", out dependency);
                    CommonUtility.FillData(document, "FirmwareVersion", out firmwareVersion);
                    CommonUtility.FillData(document, "SoftwareVersion", out softwareVersion);
                    CommonUtility.FillData(document, "CompatibleVersion", out compatibleVersion);
                    CommonUtility.FillData(document, "Importance", out temp);
                    // Empty or unrecognised text fails the case-sensitive TryParse and falls back
                    // to Normal; Category below falls back to Firmware the same way.
                    if (!Enum.TryParse(temp, out importance)) importance = Importance.Normal;
                    CommonUtility.FillData(document, "Category", out temp);
                    if (!Enum.TryParse(temp, out category)) category = Category.Firmware;
                    CommonUtility.FillData(document, "Hash", out temp);
                    // Stores the expected hash text as read; it is empty when the tag is absent.
                    hash = new Hash(temp);
                    CommonUtility.FillData(document, "ReleaseNotesHash", out temp);
                    releaseNotesHash = new Hash(temp);

                    // An empty FileName resolves to the staging folder itself and fails this
                    // check, so update.info must name the file. An empty release notes name is
                    // allowed and skips its check.
                    if (!IsInsideFolder(edocsFilesTempPath, fileName))
                        throw new Exception("Invalid file name in update.info!");
                    if (!String.IsNullOrEmpty(releaseNotesFileName) && !IsInsideFolder(edocsFilesTempPath, releaseNotesFileName))
                        throw new Exception("Invalid release notes file name in update.info!");

                    var zipFilePath = Path.Combine(edocsFilesTempPath, "update.zip");
                    var filePath = Path.Combine(edocsFilesTempPath, fileName);
                    // Gives the extracted payload its declared name in place. File.Move throws,
                    // aborting the update, if the container held no update.zip.
                    File.Move(zipFilePath, filePath);
                    try
                    {
                        // The size is read after the rename, from the final path.
                        this.fileSize = new FileInfo(filePath).Length;
                    }
                    catch
                    {
                        this.fileSize = -1;
                    }

                    try
                    {
                        // With no release notes name the path is the folder itself, which has no
                        // file length, so the size becomes -1. The same happens when the named
                        // file is absent.
                        this.releaseNotesFileSize = new FileInfo(Path.Combine(edocsFilesTempPath, releaseNotesFileName)).Length;
                    }
                    catch
                    {
                        this.releaseNotesFileSize = -1;
                    }
                }

                public string FileName
                {
                    get { return fileName; }
                }

                public string ReleaseNotesFileName
                {
                    get { return releaseNotesFileName; }
                }

                public long FileSize
                {
                    get { return fileSize; }
                }

                public long ReleaseNotesFileSize
                {
                    get { return releaseNotesFileSize; }
                }

                public string Description
                {
                    get { return description; }
                }

                public string ChangeLog
                {
                    get { return changeLog; }
                }
                public Importance Importance
                {
                    get { return importance; }
                }

                public Category Category
                {
                    get { return category; }
                }

                public string Dependency
                {
                    get { return dependency; }
                }

                public string FirmwareVersion
                {
                    get { return firmwareVersion; }
                }

                public string CompatibleVersion
                {
                    get { return compatibleVersion; }
                }

                public string SoftwareVersion
                {
                    get { return softwareVersion; }
                }

                public Hash Hash
                {
                    get { return hash; }
                }

                public Hash ReleaseNotesHash
                {
                    get { return releaseNotesHash; }
                }

                public IUpdateDownload Download
                {
                    get { return download; }
                }

                public IUpdateDownload ReleaseNotesDownload
                {
                    get { return releaseNotesDownload; }
                }

                /// <summary>
                /// GetInfoFromEdocs must run first. It fills fileName, releaseNotesFileName and
                /// edocsFilesTempPath, which the two download objects capture when they are built.
                /// </summary>
                public EdocsUpdate(string httpPath, string token, string kodaKopa)
                {
                    this.httpPath = httpPath;
                    this.token = token;
                    this.kodaKopa = kodaKopa;
                    GetInfoFromEdocs();
                    this.download = new EdocsUpdateDownload(fileName, edocsFilesTempPath);
                    this.releaseNotesDownload = new EdocsUpdateDownload(releaseNotesFileName, edocsFilesTempPath);
                }

                /// <summary>
                /// This class can be used to download updates from the the local path
                /// </summary>
                private class EdocsUpdateDownload : IUpdateDownload
                {
                    private string sourcePath;
                    private string fileName;

                    /// <summary>
                    /// State flags exposed through the properties below; only Start and Cancel
                    /// write them.
                    /// </summary>
                    private bool hasDownloadFinished;
                    private bool wasDownloadSuccessful;
                    private bool wasDownloadCanceled;
                    private bool isDownloadInProgress;

                    /// <summary>
                    /// Each raising helper checks for subscribers first, so an event with no
                    /// handlers is skipped.
                    /// </summary>
                    protected virtual void OnDownloadStarted(StartedDownloadEventArgs e)
                    {
                        if (DownloadStarted != null)
                        {
                            DownloadStarted(this, e);
                        }
                    }

                    protected virtual void OnDownloadProgressChange(DownloadProgressEventArgs e)
                    {
                        if (DownloadProgressChange != null)
                        {
                            DownloadProgressChange(this, e);
                        }
                    }

                    protected virtual void OnDownloadFinished(FinishedDownloadEventArgs e)
                    {
                        if (DownloadFinished != null)
                        {
                            DownloadFinished(this, e);
                        }
                    }
                    public event EventHandler<StartedDownloadEventArgs> DownloadStarted;

                    public event EventHandler<DownloadProgressEventArgs> DownloadProgressChange;

                    public event EventHandler<FinishedDownloadEventArgs> DownloadFinished;
                    public bool IsDownloadInProgress
                    {
                        get { return isDownloadInProgress; }
                    }
                    public bool HasDownloadFinished
                    {
                        get { return hasDownloadFinished; }
                    }
                    public bool WasDownloadSuccessful
                    {
                        get { return wasDownloadSuccessful; }
                    }
                    public bool WasDownloadCanceled
                    {
                        get { return wasDownloadCanceled; }
                    }
                    /// <summary>
                    /// Only changes the state flags and raises no event; Start does not read them.
                    /// </summary>
                    public void Cancel()
                    {
                        wasDownloadSuccessful = false;
                        wasDownloadCanceled = true;
                        isDownloadInProgress = false;
                    }

                    /// <summary>
                    /// Makes a synchronous local copy from the staging folder. It raises
                    /// DownloadStarted with the target path, copies with overwrite, then reports
                    /// 100 percent and raises DownloadFinished with no error. On failure it raises
                    /// only DownloadFinished, carrying the exception, and leaves
                    /// HasDownloadFinished false. WasCancelled is false in both outcomes.
                    /// </summary>
                    public void Start(string destinationPath)
                    {
                        try
                        {
                            // For an empty fileName, as when there are no release notes, source
                            // and target both become bare folders. File.Copy then throws, and the
                            // failure branch runs.
                            var dstPath = Path.Combine(destinationPath, fileName);
                            isDownloadInProgress = true;
                            wasDownloadSuccessful = false;
                            wasDownloadCanceled = false;
                            hasDownloadFinished = false;

                            // Fires before the copy, so handlers learn the destination even if the
                            // copy fails.
                            OnDownloadStarted(new StartedDownloadEventArgs(dstPath));
                            File.Copy(Path.Combine(sourcePath, fileName), dstPath, true);
                            isDownloadInProgress = false;
                            wasDownloadSuccessful = true;
                            hasDownloadFinished = true;
                            OnDownloadProgressChange(new DownloadProgressEventArgs(100));
                            OnDownloadFinished(new FinishedDownloadEventArgs(false, null));
                        }
                        catch (Exception e)
                        {
                            isDownloadInProgress = false;
                            wasDownloadSuccessful = false;
                            hasDownloadFinished = false;
                            OnDownloadFinished(new FinishedDownloadEventArgs(false, e));
                        }
                    }

                    public EdocsUpdateDownload(string fileName, string sourcePath)
                    {
                        this.fileName = fileName;
                        this.sourcePath = sourcePath;
                    }
                }

                /// <summary>
                /// This class holds the file information returned by edocs
                /// </summary>
                private class EdocsFileInfo
                {
                    /// <summary>
                    /// Holder for the four strings read from the chosen version; FileSize stays as
                    /// text.
                    /// </summary>
                    private string versionId;
                    private string code;
                    private string fileId;
                    private string fileSize;

                    public string VersionId
                    {
                        get { return versionId; }
                    }

                    public string Code
                    {
                        get { return code; }
                    }

                    public string FileId
                    {
                        get { return fileId; }
                    }

                    public string FileSize
                    {
                        get { return fileSize; }
                    }

                    public EdocsFileInfo(string versionId, string code, string fileId, string fileSize)
                    {
                        this.versionId = versionId;
                        this.code = code;
                        this.fileId = fileId;
                        this.fileSize = fileSize;
                    }
                }
            }
        }
    }
}
