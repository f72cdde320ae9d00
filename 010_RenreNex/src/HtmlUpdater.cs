/*
 * Resolves a repository root once, at construction, by downloading latest.txt and giving its
 * trimmed text a trailing slash. Every later path is built by string concatenation on that root.
 * Filter adds folder levels. GetLatestUpdate builds an HtmlUpdate, which downloads and parses
 * update.info from the folder at once. The update then prepares two HtmlUpdateDownload objects,
 * one for the update file and one for the release notes, and each fetches its file from the same
 * folder in the background. A WebException while reading latest.txt surfaces as
 * LatestPathNotFoundException, and any failure while building an update surfaces as
 * UpdateNotFoundException.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;

namespace RenreNex
{
    /// <summary>
    /// This updater reads the updates from a plain http repository: "latest.txt" under the given
    /// path names the current repository, each filter is a sub folder of it, and the folder of an
    /// update holds update.info beside the update and release notes files.
    /// </summary>
    public class HtmlUpdater : IUpdater
    {
        private const string LatestPathFileName = "latest.txt";
        private const string StatsServiceName = "stats";

        private readonly HtmlRepository _repository;

        public string LatestPath { get; }

        /// <summary>
        /// LatestPath always ends with "/", so a LatestPath of "a/b/" gives "a/b/stats".
        /// </summary>
        public string LatestStatsServicePath => LatestPath + StatsServiceName;

        public IRepository GetRepository() => _repository;

        /// <summary>
        /// Makes a blocking network request, and can throw LatestPathNotFoundException before the
        /// repository exists.
        /// </summary>
        public HtmlUpdater(string httpPath)
        {
            LatestPath = GetLatestPath(httpPath);
            _repository = new HtmlRepository(LatestPath);
        }

        /// <summary>
        /// httpPath is joined to "latest.txt" as it stands, so it must already end with a
        /// separator. Text such as " repo/v2 " is returned as "repo/v2/". Exceptions other than
        /// WebException pass through unchanged.
        /// </summary>
        private static string GetLatestPath(string httpPath)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.Headers.Add(HttpRequestHeader.UserAgent, GlobalSettings.USER_AGENT);
                    var latestPath = client.DownloadString(httpPath + LatestPathFileName).Trim();
                    if (string.IsNullOrEmpty(latestPath))
                        throw new LatestPathNotFoundException();
                    return latestPath.EndsWith("/") ? latestPath : latestPath + "/";
                }
            }
            catch (WebException)
            {
                throw new LatestPathNotFoundException();
            }
        }

        private class HtmlRepository : IRepository
        {
            private readonly string _httpPath;

            /// <summary>
            /// Only builds a path and touches no network. Filter("a").Filter("b") on root "r/"
            /// points at "r/a/b/".
            /// </summary>
            public IRepository Filter(string category) => new HtmlRepository(_httpPath + category + "/");

            /// <summary>
            /// Each call downloads update.info again, since nothing is cached. Errors from
            /// downloading, XML parsing or the file name checks are all wrapped together with the
            /// info file name and folder path.
            /// </summary>
            public IUpdate GetLatestUpdate()
            {
                try
                {
                    return new HtmlUpdate(_httpPath);
                }
                catch (Exception e)
                {
                    throw new UpdateNotFoundException(CommonValues.DEFAULT_UPDATE_INFO_FILE_NAME, _httpPath, e);
                }
            }

            public HtmlRepository(string httpPath)
            {
                _httpPath = httpPath;
            }

            private class HtmlUpdate : IUpdate
            {
                private string _fileName = "";
                private string _releaseNotesFileName = "";
                private string _description = "";
                private string _changeLog = "";
                private Importance _importance;
                private Category _category;
                private string _dependency = "";
                private string _firmwareVersion = "";
                private string _compatibleVersion = "";
                private string _softwareVersion = "";
                /// <summary>
                /// -1 marks a size that update.info does not give as a number that long.TryParse
                /// accepts.
                /// </summary>
                private long _fileSize = -1;
                private long _releaseNotesFileSize = -1;

                /// <summary>
                /// Blocks on the download. Malformed XML makes LoadXml throw before any field is
                /// set, and the caller turns that into UpdateNotFoundException.
                /// </summary>
                private void GetInfo(string httpPath)
                {
                    var document = new XmlDocument();
                    using (var client = new WebClient())
                    {
                        client.Headers.Add(HttpRequestHeader.UserAgent, GlobalSettings.USER_AGENT);
                        document.LoadXml(client.DownloadString(httpPath + CommonValues.DEFAULT_UPDATE_INFO_FILE_NAME));
                    }

                    string temp;
                    CommonUtility.FillData(document, "FileName", out _fileName);
                    CommonUtility.FillData(document, "ReleaseNotesFileName", out _releaseNotesFileName);
                    CommonUtility.FillData(document, "Description", out _description);
                    CommonUtility.FillData(document, "ChangeLog", out _changeLog);
                    CommonUtility.FillData(document, "Dependency", out _dependency);
                    CommonUtility.FillData(document, "FirmwareVersion", out _firmwareVersion);
                    CommonUtility.FillData(document, "SoftwareVersion", out _softwareVersion);
                    CommonUtility.FillData(document, "CompatibleVersion", out _compatibleVersion);
                    CommonUtility.FillData(document, "Importance", out temp);
                    // Enum.TryParse is case-sensitive here and also accepts numeric text. Any
                    // other unparseable text falls back to Normal, just as Category falls back to
                    // Firmware below.
                    if (!Enum.TryParse(temp, out _importance)) _importance = Importance.Normal;
                    CommonUtility.FillData(document, "Category", out temp);
                    if (!Enum.TryParse(temp, out _category)) _category = Category.Firmware;
                    CommonUtility.FillData(document, "FileSize", out temp);
                    // Text like "12.5" or a missing value fails the parse, and the size becomes
                    // -1.
                    if (!long.TryParse(temp, out _fileSize)) _fileSize = -1;
                    CommonUtility.FillData(document, "ReleaseNotesFileSize", out temp);
                    if (!long.TryParse(temp, out _releaseNotesFileSize)) _releaseNotesFileSize = -1;
                    CommonUtility.FillData(document, "Hash", out temp);
                    Hash = new Hash(temp);
                    CommonUtility.FillData(document, "ReleaseNotesHash", out temp);
                    ReleaseNotesHash = new Hash(temp);

                    // The names become local file names, so they must not leave the target folder.
                    if (_fileName != Path.GetFileName(_fileName))
                        throw new Exception("Invalid file name in update.info!");
                    // For a name such as "../notes.txt", Path.GetFileName returns "notes.txt",
                    // which differs from the name, so the update is refused.
                    if (_releaseNotesFileName != Path.GetFileName(_releaseNotesFileName))
                        throw new Exception("Invalid release notes file name in update.info!");
                }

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

                public Hash Hash { get; private set; }

                public Hash ReleaseNotesHash { get; private set; }

                /// <summary>
                /// GetInfo must run first, because each download receives its file name when it is
                /// built here and would otherwise get the field's initial value.
                /// </summary>
                public HtmlUpdate(string httpPath)
                {
                    GetInfo(httpPath);
                    Download = new HtmlUpdateDownload(_fileName, httpPath);
                    ReleaseNotesDownload = new HtmlUpdateDownload(_releaseNotesFileName, httpPath);
                }

                /// <summary>
                /// Downloads one file of the update folder in the background; the events tell its
                /// start, progress and end.
                /// </summary>
                private class HtmlUpdateDownload : IUpdateDownload
                {
                    private readonly string _httpPath;
                    private readonly string _fileName;
                    /// <summary>
                    /// Each Start replaces this client, so Cancel only reaches the most recent
                    /// download.
                    /// </summary>
                    private WebClient _client;

                    public event EventHandler<StartedDownloadEventArgs> DownloadStarted;
                    public event EventHandler<DownloadProgressEventArgs> DownloadProgressChange;
                    public event EventHandler<FinishedDownloadEventArgs> DownloadFinished;

                    public bool IsDownloadInProgress { get; private set; }

                    public bool HasDownloadFinished { get; private set; }

                    public bool WasDownloadSuccessful { get; private set; }

                    public bool WasDownloadCanceled { get; private set; }

                    /// <summary>
                    /// Before any Start there is no client, and the call does nothing. A cancelled
                    /// download reports WasDownloadCanceled from the completion handler.
                    /// </summary>
                    public void Cancel()
                    {
                        _client?.CancelAsync();
                    }

                    /// <summary>
                    /// The flags are reset before any event, so DownloadStarted handlers already
                    /// see the download as in progress. The file is saved under its update.info
                    /// name inside destinationPath, and it is fetched from the folder path plus
                    /// that name.
                    /// </summary>
                    public void Start(string destinationPath)
                    {
                        var dstPath = Path.Combine(destinationPath, _fileName);
                        IsDownloadInProgress = true;
                        WasDownloadSuccessful = false;
                        WasDownloadCanceled = false;
                        HasDownloadFinished = false;

                        _client = new WebClient();
                        _client.Headers.Add(HttpRequestHeader.UserAgent, GlobalSettings.USER_AGENT);
                        // Forwards WebClient's 0–100 percentage, with this download as the sender
                        // instead of the client.
                        _client.DownloadProgressChanged += (sender, e) => DownloadProgressChange?.Invoke(this, new DownloadProgressEventArgs(e.ProgressPercentage));
                        // Sets every flag before raising DownloadFinished, so handlers read the
                        // final state. Success requires both no cancellation and no error.
                        _client.DownloadFileCompleted += (sender, e) =>
                        {
                            IsDownloadInProgress = false;
                            WasDownloadCanceled = e.Cancelled;
                            WasDownloadSuccessful = !e.Cancelled && e.Error == null;
                            HasDownloadFinished = true;
                            _client.Dispose();
                            DownloadFinished?.Invoke(this, new FinishedDownloadEventArgs(e.Cancelled, e.Error));
                        };
                        DownloadStarted?.Invoke(this, new StartedDownloadEventArgs(dstPath));
                        try
                        {
                            // Only starts the transfer. The outcome arrives later through
                            // DownloadFileCompleted.
                            _client.DownloadFileAsync(new Uri(_httpPath + _fileName), dstPath);
                        }
                        catch (Exception e)
                        {
                            IsDownloadInProgress = false;
                            HasDownloadFinished = true;
                            DownloadFinished?.Invoke(this, new FinishedDownloadEventArgs(false, e));
                        }
                    }

                    /// <summary>
                    /// Only stores the name and folder. No network access happens until Start.
                    /// </summary>
                    public HtmlUpdateDownload(string fileName, string httpPath)
                    {
                        _fileName = fileName;
                        _httpPath = httpPath;
                    }
                }
            }
        }
    }
}
