/*
 * Asks an update server whether a newer version exists, and downloads that version's package while
 * reporting progress. A check builds its query from values fixed in the constructor and reads the
 * JSON answer into an UpdateInfo. It then resolves that answer's URLs against the repository,
 * fetches any release notes and stores the update in FoundUpdate, which DownloadUpdateAsync needs.
 * The download streams into a ".part" file and moves it into place once complete. The state field,
 * guarded by locker, lets one check or download run at a time, and each ends by returning it to
 * Ready.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ion.Tools.Common;
using Ion.Tools.Results;
using Newtonsoft.Json;

namespace Ion.Tools.Updates
{
    /// <summary>
    /// Client of the update server. A check asks
    /// GET {repository}latest?category={category}&amp;code={productCode}&amp;version={current}
    /// (plus &amp;hw= when a hardware version is given); 200 answers with an UpdateInfo JSON, 404 or
    /// 204 means there is no update. The package and release notes are plain GETs of the URLs in
    /// that answer.
    /// </summary>
    public class UpdateChecker
    {
        /// <summary>
        /// The application setting that holds the repository path when none is passed in.
        /// </summary>
        public const string RepositoryPathSetting = "BaseHttpUpdateRepositoryPath";

        /// <summary>
        /// TrySetState only leaves Ready, so a check and a download never overlap, and a second
        /// call while busy fails at once.
        /// </summary>
        public enum UpdateCheckerState
        {
            Ready,
            CheckingForUpdate,
            Downloading
        }

        private readonly UpdateCategory category;
        private readonly string productCode;
        private readonly VersionNumber currentVersion;
        private readonly string downloadPath;
        private readonly string releaseNotesDownloadPath;
        private readonly string repositoryPath;
        private readonly string hardwareVersion;
        /// <summary>
        /// Only DownloadUpdateAsync and DownloadAsync write it; callers see it read-only through
        /// DownloadProgress.
        /// </summary>
        private readonly ProgressIndicator downloadProgress = new ProgressIndicator();
        /// <summary>
        /// Guards state so the read in State and the test-and-set in TrySetState don't interleave
        /// across threads.
        /// </summary>
        private readonly object locker = new object();
        private UpdateCheckerState state = UpdateCheckerState.Ready;

        /// <summary>
        /// A null repositoryPath is read from the application setting BaseHttpUpdateRepositoryPath
        /// at each check, so a changed setting is used without a new checker.
        /// </summary>
        public UpdateChecker(UpdateCategory category, string productCode, VersionNumber currentVersion, string downloadPath,
            string releaseNotesDownloadPath, string repositoryPath = null, string hardwareVersion = null)
        {
            this.category = category;
            this.productCode = productCode;
            this.currentVersion = currentVersion;
            this.downloadPath = downloadPath;
            this.releaseNotesDownloadPath = releaseNotesDownloadPath;
            this.repositoryPath = repositoryPath;
            this.hardwareVersion = hardwareVersion;
        }

        /// <summary>
        /// Set by a check that found a newer version than the current one, else null.
        /// </summary>
        public IUpdateInfo FoundUpdate { get; private set; }

        public IProgressIndicator DownloadProgress => downloadProgress;

        /// <summary>
        /// Null until the first download has ended.
        /// </summary>
        public Result LastDownloadResult { get; private set; }

        public UpdateCheckerState State
        {
            get { lock (locker) return state; }
            private set { lock (locker) state = value; }
        }

        public async Task<Result> CheckForUpdateAsync(CancellationToken cancellationToken)
        {
            // The busy answer returns before the try, so the finally below never resets the state
            // that the running operation owns.
            if (!TrySetState(UpdateCheckerState.CheckingForUpdate))
            {
                return Result.Fail(new Error.NotSupported().WithMessage("The update checker is busy."));
            }

            try
            {
                // A missing repository path throws here and ends as the generic DownloadFailed
                // below.
                var repository = GetRepositoryUri();
                // The category is written by its enum name and a null productCode as empty; a
                // hardware version "1 2" would be sent as "&hw=1%202".
                var query = $"latest?category={category}&code={Uri.EscapeDataString(productCode ?? "")}&version={currentVersion}";
                if (hardwareVersion != null)
                {
                    query += "&hw=" + Uri.EscapeDataString(hardwareVersion);
                }

                // The client stays open for the release notes request, so the notes must be
                // fetched inside this block.
                using (var client = new HttpClient())
                using (var response = await client.GetAsync(new Uri(repository, query), cancellationToken).ConfigureAwait(false))
                {
                    // Both mean no update, not a failure, and clear an earlier FoundUpdate; any
                    // other non-success code fails and keeps FoundUpdate as it was.
                    if (response.StatusCode == HttpStatusCode.NotFound || response.StatusCode == HttpStatusCode.NoContent)
                    {
                        FoundUpdate = null;
                        return Result.Ok();
                    }

                    if (!response.IsSuccessStatusCode)
                    {
                        return Result.Fail(new Error.DownloadFailed().WithMessage("Update check failed: " + response.StatusCode).WithMetadata("status", (int)response.StatusCode));
                    }

                    // A body of "null" gives a null update; a version equal to or older than
                    // currentVersion also counts as no update.
                    var update = JsonConvert.DeserializeObject<UpdateInfo>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                    if (update == null || new VersionNumber(update.SoftwareVersion).CompareTo(currentVersion) <= 0)
                    {
                        FoundUpdate = null;
                        return Result.Ok();
                    }

                    // Must run before the next line, since FileNameOf needs an absolute URL: with
                    // base ".../repo/", "pkg/app.zip" becomes ".../repo/pkg/app.zip", and an
                    // absolute URL stays as it is.
                    update.PackageUrl = new Uri(repository, update.PackageUrl).ToString();
                    update.DownloadedPackagePath = Path.Combine(downloadPath, FileNameOf(update.PackageUrl));
                    if (!string.IsNullOrEmpty(update.ReleaseNotesUrl))
                    {
                        update.DownloadedReleaseNotesPath = await DownloadReleaseNotesAsync(client, new Uri(repository, update.ReleaseNotesUrl), cancellationToken).ConfigureAwait(false);
                    }

                    // Set last, so a check that fails or is cancelled partway leaves the earlier
                    // value untouched.
                    FoundUpdate = update;
                    return Result.Ok();
                }
            }
            catch (OperationCanceledException e) when (cancellationToken.IsCancellationRequested)
            {
                // Only cancellation through this token counts as cancelled; an HttpClient timeout
                // also throws an OperationCanceledException but falls to the next catch as
                // DownloadFailed.
                return Result.Fail(new Error.OperationCanceledError().CausedBy(e));
            }
            catch (Exception e)
            {
                return Result.Fail(new Error.DownloadFailed().WithMessage("Update check failed.").CausedBy(e));
            }
            finally
            {
                State = UpdateCheckerState.Ready;
            }
        }

        /// <summary>
        /// Downloads the found update's package to its DownloadedPackagePath. DownloadProgress is
        /// busy from the call until the task ends; a cancelled download fails with
        /// Error.OperationCanceledError and leaves no partial file.
        /// </summary>
        public Task<Result> DownloadUpdateAsync(CancellationToken cancellationToken)
        {
            // Tested before the state, so a call with nothing found changes neither state nor
            // progress.
            if (!(FoundUpdate is UpdateInfo update))
            {
                return Task.FromResult(Result.Fail(new Error.ValueMissing().WithMessage("No update found to download.")));
            }

            if (!TrySetState(UpdateCheckerState.Downloading))
            {
                return Task.FromResult(Result.Fail(new Error.NotSupported().WithMessage("The update checker is busy.")));
            }

            // Progress is reset and marked busy before the task is returned; Maximum stays 0 until
            // the response headers give a length.
            downloadProgress.Value = 0;
            downloadProgress.Maximum = 0;
            downloadProgress.CurrentOperation = update.PackageUrl;
            downloadProgress.IsBusy = true;

            return DownloadAsync(update, cancellationToken);
        }

        private async Task<Result> DownloadAsync(UpdateInfo update, CancellationToken cancellationToken)
        {
            // Writing under this name means an interrupted download never sits at
            // DownloadedPackagePath, and an earlier complete package there survives it.
            var partPath = update.DownloadedPackagePath + ".part";
            Result result;
            try
            {
                Directory.CreateDirectory(downloadPath);
                using (var client = new HttpClient())
                using (var response = await client.GetAsync(update.PackageUrl, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
                {
                    // An error status throws here and is reported as DownloadFailed with the URL
                    // in its metadata.
                    response.EnsureSuccessStatusCode();
                    // Without a Content-Length header Maximum stays 0, so only Value shows how far
                    // it got.
                    downloadProgress.Maximum = response.Content.Headers.ContentLength ?? 0;

                    using (var input = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var output = File.Create(partPath))
                    {
                        var buffer = new byte[81920];
                        int read;
                        // ReadAsync returns 0 at end of stream, ending the loop; Value counts
                        // bytes written, so three full reads make it 245760.
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) > 0)
                        {
                            await output.WriteAsync(buffer, 0, read, cancellationToken).ConfigureAwait(false);
                            downloadProgress.Value += read;
                        }
                    }
                }

                // Deleting a missing file does nothing, and File.Move fails when the target
                // exists, so the older package is removed first, and only once the new one is
                // complete.
                File.Delete(update.DownloadedPackagePath);
                File.Move(partPath, update.DownloadedPackagePath);
                result = Result.Ok();
            }
            catch (OperationCanceledException e) when (cancellationToken.IsCancellationRequested)
            {
                result = Result.Fail(new Error.OperationCanceledError().CausedBy(e));
            }
            catch (Exception e)
            {
                result = Result.Fail(new Error.DownloadFailed().WithMetadata("url", update.PackageUrl).CausedBy(e));
            }

            // Outside the try so it runs after either catch; after a successful move partPath no
            // longer exists.
            if (result.IsFailed && File.Exists(partPath))
            {
                File.Delete(partPath);
            }

            // The result is stored and the state is Ready before IsBusy turns false, so code
            // waiting on IsBusy finds LastDownloadResult set and can start another call.
            LastDownloadResult = result;
            State = UpdateCheckerState.Ready;
            downloadProgress.IsBusy = false;
            return result;
        }

        /// <summary>
        /// Release notes are a convenience: a failed download leaves the path null and the update
        /// is still reported.
        /// </summary>
        private async Task<string> DownloadReleaseNotesAsync(HttpClient client, Uri url, CancellationToken cancellationToken)
        {
            // Any exception while the token is not cancelled yields null; once it is cancelled the
            // exception passes on, so CheckForUpdateAsync fails as cancelled instead of only
            // losing the notes.
            try
            {
                // The file is named after the last segment of the notes URL path.
                Directory.CreateDirectory(releaseNotesDownloadPath);
                var path = Path.Combine(releaseNotesDownloadPath, FileNameOf(url.ToString()));
                using (var response = await client.GetAsync(url, cancellationToken).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    // The whole body is read into memory and overwrites any file already at that
                    // path.
                    File.WriteAllBytes(path, await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                }

                return path;
            }
            catch (Exception) when (!cancellationToken.IsCancellationRequested)
            {
                return null;
            }
        }

        /// <summary>
        /// Checks and sets state under one lock, so two callers can't both see Ready; every caller
        /// that gets true must set Ready again when done.
        /// </summary>
        private bool TrySetState(UpdateCheckerState newState)
        {
            lock (locker)
            {
                if (state != UpdateCheckerState.Ready)
                {
                    return false;
                }

                state = newState;
                return true;
            }
        }

        private Uri GetRepositoryUri()
        {
            // An explicit path wins over the setting; an explicit empty string is not null, so it
            // throws instead of falling back.
            var path = repositoryPath ?? ReadRepositoryPathSetting();
            if (string.IsNullOrEmpty(path))
            {
                throw new InvalidOperationException("No update repository path is set (" + RepositoryPathSetting + ").");
            }

            // The trailing slash keeps the last path segment when relative URLs are resolved: base
            // ".../updates" with "latest?..." gives ".../latest?...", while ".../updates/" gives
            // ".../updates/latest?...".
            return new Uri(path.EndsWith("/") ? path : path + "/");
        }

        /// <summary>
        /// Looks for the setting in the userSettings sections of the application's configuration,
        /// the user's own values (user.config) first, then the exe's config, then appSettings.
        /// </summary>
        private static string ReadRepositoryPathSetting()
        {
            // The first level with a non-empty value wins; PerUserRoamingAndLocal is the merged
            // view that includes user.config.
            foreach (var level in new[] { ConfigurationUserLevel.PerUserRoamingAndLocal, ConfigurationUserLevel.None })
            {
                var value = ReadUserSetting(ConfigurationManager.OpenExeConfiguration(level));
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }

            // May be null, in which case GetRepositoryUri throws.
            return ConfigurationManager.AppSettings[RepositoryPathSetting];
        }

        /// <summary>
        /// Walks the elements rather than calling Settings.Get, which Mono answers with null for
        /// the merged user level.
        /// </summary>
        private static string ReadUserSetting(Configuration config)
        {
            // Without a userSettings group or a matching element the result is null, so the caller
            // tries the next source.
            if (config.GetSectionGroup("userSettings") is ConfigurationSectionGroup group)
            {
                foreach (ConfigurationSection section in group.Sections)
                {
                    if (section is ClientSettingsSection settings)
                    {
                        foreach (SettingElement element in settings.Settings)
                        {
                            if (element.Name == RepositoryPathSetting && !string.IsNullOrEmpty(element.Value.ValueXml?.InnerText))
                            {
                                return element.Value.ValueXml.InnerText;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Needs an absolute URL; the query is not part of AbsolutePath, so ".../pkg/app.zip?x=1"
        /// gives "app.zip".
        /// </summary>
        private static string FileNameOf(string url)
        {
            return Path.GetFileName(new Uri(url).AbsolutePath);
        }
    }
}
