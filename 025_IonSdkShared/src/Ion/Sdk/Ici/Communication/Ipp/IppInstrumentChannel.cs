/*
 * Serves the instrument-channel operations over one IPP connection by sending commands and file
 * transfers through IppTools. Listing and deleting use directory and delete commands. Projects go
 * through a temporary .solrerel file, so SolrerelFileChannel does the conversion in both
 * directions. Custom lists and PV modules are single JSON files at fixed instrument paths. A
 * failed transfer mostly throws IppException, but Delete returns false and IsOnline returns false.
 * Each operation is wrapped in an IciTask that is given a progress callback.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Elsalix.SDK.Ipp;
using Ion.Sdk.Ici.Communication.Files;
using Ion.Sdk.Ici.Data.AutoSequences;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Sdk.Idi;

namespace Ion.Sdk.Ici.Communication.Ipp
{
    /// <summary>
    /// A channel to an instrument that speaks IPP, over serial, Bluetooth or TCP.
    /// </summary>
    public class IppInstrumentChannel : InstrumentChannel
    {
        /// <summary>
        /// Log files are listed in this folder and downloaded one by one into a local folder.
        /// </summary>
        private const string LogFolder = @".\__MOS__\LOGS";

        /// <summary>
        /// Where an instrument keeps its custom lists (IPP protocol 1.7 and later).
        /// </summary>
        private const string CustomListPath = @".\__MOS__\CUSTOM_LISTS.json";

        /// <summary>
        /// The whole PV module list is read and written as this one file.
        /// </summary>
        private const string PvModulesPath = @".\__MOS__\PV_MODULES.json";

        /// <summary>
        /// Where projects go that the PC uploads; downloads use the full name the instrument lists.
        /// </summary>
        private const string ProjectFolder = @".\__MOS__\PROJECTS";

        /// <summary>
        /// Uploaded autotest groups go here as the group name plus ".atmpx"; downloads use the full
        /// name from the listing.
        /// </summary>
        private const string AutotestFolder = @".\__MOS__\AUTOTESTS";

        /// <summary>
        /// The single connection used by every operation; Close closes it and GetIppConnection
        /// hands it out.
        /// </summary>
        private readonly IppConnection connection;

        internal IppInstrumentChannel(IppConnection connection)
        {
            this.connection = connection;
        }

        public override ProtocolType CommunicationProtocol => ProtocolType.Ipp;

        public IppConnection GetIppConnection() => connection;

        /// <summary>
        /// Online means the instrument answers its info query.
        /// </summary>
        public override IciTask<bool> IsOnline()
        {
            return new IciTask<bool>(progress =>
            {
                // The cancel callback always returns false, so this query cannot be cancelled. Any
                // error or an empty answer counts as offline.
                var info = IppTools.GetInstrumentInfo(connection, () => false, progress);
                return !info.WasError && info.Value != null;
            });
        }

        public override IciTask<IInstrumentInfo> GetInstrumentInfo(bool singleProperties = true)
        {
            return new IciTask<IInstrumentInfo>(progress =>
            {
                var info = IppTools.GetInstrumentInfo(connection, () => false, progress);
                if (info.WasError || info.Value == null)
                    throw new IppException("INSTRUMENT_INFO failed", info.ErrorNumber);
                // Without singleProperties, the raw info is returned with any repeated ids still
                // in it.
                if (!singleProperties)
                    return info.Value;

                // Only the last of a repeated id is kept.
                return new InstrumentInfo(info.Value.GetAllRawProperties()
                    .GroupBy(p => p.Key)
                    .Select(g => g.Last()));
            });
        }

        public override IciTask<IEnumerable<IciProjectInfo>> GetProjectList()
        {
            // List has already received and filtered the answer, and ToList copies the projects
            // tagged "PROJECT".
            return new IciTask<IEnumerable<IciProjectInfo>>(progress =>
                List(progress, "PROJECT").Select(IciProjectInfo.CreateFrom).ToList());
        }

        public override IciTask<IEnumerable<IciAutoSequenceGroupInfo>> GetAutotestGroupList()
        {
            // This listing uses the same command as projects and keeps only the values tagged
            // "AUTOTEST".
            return new IciTask<IEnumerable<IciAutoSequenceGroupInfo>>(progress =>
                List(progress, "AUTOTEST").Select(IciAutoSequenceGroupInfo.CreateFrom).ToList());
        }

        public override IciTask<bool> DeleteProject(IciProjectInfo project)
        {
            // A failed or cancelled delete gives false rather than an exception.
            return new IciTask<bool>(progress => Delete(project.FullName, progress));
        }

        public override IciTask<bool> DeleteAutotestGroup(IciAutoSequenceGroupInfo group)
        {
            return new IciTask<bool>(progress => Delete(group.FullName, progress));
        }

        /// <summary>
        /// Writes the lists to the instrument's custom list file; a failed transfer throws.
        /// </summary>
        public override async Task<IciTask<bool>> UploadCustomList(CustomList list)
        {
            // The version check runs before the task is built, so an unsupported or unreadable
            // instrument faults the returned Task rather than the IciTask.
            await Task.Run(() => CheckCustomListSupport());
            return new IciTask<bool>(progress =>
            {
                using (var content = new MemoryStream(Encoding.UTF8.GetBytes(list.Json)))
                {
                    // No progress callback is passed, so progress jumps to 100 only after a
                    // successful upload.
                    var answer = IppTools.UploadFile(connection, content, CustomListPath);
                    if (answer.WasError || answer.WasCanceled)
                        throw new IppException("Uploading " + CustomListPath + " failed", answer.ErrorNumber);
                }

                progress(100);
                return true;
            });
        }

        public override IciTask<CustomList> DownloadCustomList()
        {
            return new IciTask<CustomList>(progress =>
            {
                // Unlike the upload, the version check here runs inside the task.
                CheckCustomListSupport();
                var answer = IppTools.DownloadFile(connection, CustomListPath, progressChanged: progress);
                if (answer.WasError || answer.WasCanceled)
                    throw new IppException("Downloading " + CustomListPath + " failed", answer.ErrorNumber);
                return CustomList.FromJson(Encoding.UTF8.GetString(answer.Value));
            });
        }

        public override IciTask<string> DownloadLogs(string targetDir = null)
        {
            return new IciTask<string>(progress =>
            {
                // With no target, a temp folder is named after the local time to the second, so
                // two calls in the same second share a folder. CreateDirectory accepts an existing
                // folder.
                var folder = targetDir ?? Path.Combine(Path.GetTempPath(), "InstrumentLogs_" + System.DateTime.Now.ToString("yyyyMMddHHmmss"));
                Directory.CreateDirectory(folder);

                var listing = IppTools.SendCommand(connection, IppUtility.Commands.CreateGetFileListCommand(LogFolder));
                if (listing.WasError)
                    throw new IppException("Listing " + LogFolder + " failed", listing.ErrorNumber);

                // Only values tagged "F" are taken as file names inside LogFolder.
                var files = listing.Value.Where(v => v.Tag == "F").Select(v => v.Value).ToList();
                for (var i = 0; i < files.Count; i++)
                {
                    var file = IppTools.DownloadFile(connection, LogFolder + "\\" + files[i]);
                    if (file.WasError || file.WasCanceled)
                        throw new IppException("Downloading " + files[i] + " failed", file.ErrorNumber);
                    // Backslashes become '/' before GetFileName, so only the last path segment
                    // names the local file; for example, "SUB\a.log" is saved as "a.log". Files
                    // with the same name overwrite each other.
                    File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(files[i].Replace('\\', '/'))), file.Value);
                    // Integer steps per file: with 3 files, 33, 66, then 100. With no files the
                    // loop never runs and no progress is reported.
                    progress((i + 1) * 100 / files.Count);
                }

                return folder;
            });
        }

        /// <summary>
        /// The instrument keeps a project as a project file; it is read over IPP and opened as one.
        /// </summary>
        public override IciTask<IciProject> DownloadProject(IciProjectInfo project)
        {
            return new IciTask<IciProject>(progress =>
            {
                // A failed download throws before any temp file exists.
                var content = Download(project.FullName, progress);
                var tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".solrerel");
                try
                {
                    File.WriteAllBytes(tempFile, content);
                    var fileChannel = InstrumentCommunicator.CreateSolrerelCommunicationChannel(tempFile);
                    // Result blocks until the file channel finishes, so a read error surfaces
                    // wrapped in an AggregateException. The name is reset because the file channel
                    // names the project after the random temp file.
                    var result = fileChannel.DownloadProject(IciProjectInfo.CreateFrom(tempFile)).ExecuteAsync().Result;
                    result.Name = project.Name;
                    return result;
                }
                finally
                {
                    // The temp file is removed whether the read succeeds or fails.
                    File.Delete(tempFile);
                }
            });
        }

        /// <summary>
        /// Writes the project as a project file named after it into the instrument's project folder.
        /// </summary>
        public override IciTask<bool> UploadProject(IciProject project)
        {
            return new IciTask<bool>(progress =>
            {
                var tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".solrerel");
                try
                {
                    // The file channel reports a failed write as false, and then nothing is sent
                    // to the instrument.
                    if (!InstrumentCommunicator.CreateSolrerelCommunicationChannel(tempFile).UploadProject(project).ExecuteAsync().Result)
                        return false;
                    // A project without a name is stored as "Project.solrerel".
                    return Upload(File.ReadAllBytes(tempFile), ProjectFolder + "\\" + (project.Name ?? "Project") + ".solrerel", progress);
                }
                finally
                {
                    File.Delete(tempFile);
                }
            });
        }

        public override IciTask<IciAutoSequenceGroup> DownloadAutotestGroup(IciAutoSequenceGroupInfo group)
        {
            return new IciTask<IciAutoSequenceGroup>(progress => new IciAutoSequenceGroup(group.Name, Download(group.FullName, progress)));
        }

        public override IciTask<bool> UploadAutotestGroup(IciAutoSequenceGroup group)
        {
            return new IciTask<bool>(progress => Upload(group.Content, AutotestFolder + "\\" + group.Name + ".atmpx", progress));
        }

        /// <summary>
        /// The instruments reached over IPP here keep no PV modules of their own.
        /// </summary>
        public override IciTask<int> GetMaxPvModulesAllowed()
        {
            // Always 0, with no query to the instrument.
            return new IciTask<int>(progress => 0);
        }

        public override IciTask<IEnumerable<PvModule>> DownloadPvModules()
        {
            return new IciTask<IEnumerable<PvModule>>(progress =>
                PvModule.FromJsonAsync(Encoding.UTF8.GetString(Download(PvModulesPath, progress)), new Region(10000, 1)).Result);
        }

        public override Task<IciTask<bool>> UploadPvModules(IEnumerable<PvModule> modules)
        {
            // The returned Task is already complete. Serializing the modules and sending them
            // happen only when the IciTask runs, so the modules are enumerated at that point.
            return Task.FromResult(new IciTask<bool>(progress => Upload(Encoding.UTF8.GetBytes(PvModule.ToJson(modules)), PvModulesPath, progress)));
        }

        private byte[] Download(string instrumentPath, System.Action<int> progress)
        {
            // Returns the file's bytes, or throws on an instrument error or a cancel.
            var answer = IppTools.DownloadFile(connection, instrumentPath, progressChanged: progress);
            if (answer.WasError || answer.WasCanceled)
                throw new IppException("Downloading " + instrumentPath + " failed", answer.ErrorNumber);
            return answer.Value;
        }

        private bool Upload(byte[] content, string instrumentPath, System.Action<int> progress)
        {
            using (var stream = new MemoryStream(content))
            {
                // Throws on an instrument error or a cancel, so this method either returns true or
                // throws.
                var answer = IppTools.UploadFile(connection, stream, instrumentPath);
                if (answer.WasError || answer.WasCanceled)
                    throw new IppException("Uploading " + instrumentPath + " failed", answer.ErrorNumber);
            }

            progress(100);
            return true;
        }

        /// <summary>
        /// Custom lists need IPP protocol 1.7 or later (info id 15); an older or unknown version
        /// throws NotSupportedException.
        /// </summary>
        private void CheckCustomListSupport()
        {
            // No progress callback is passed and the query cannot be cancelled.
            var info = IppTools.GetInstrumentInfo(connection, () => false, null);
            if (info.WasError || info.Value == null)
                throw new IppException("INSTRUMENT_INFO failed", info.ErrorNumber);

            // When the version is reported more than once, the last one is used, as in
            // GetInstrumentInfo.
            var version = info.Value.GetAllRawProperties()
                .Where(p => p.Key == InstrumentInfo.KnownIds.IppProtocolVersion)
                .Select(p => p.Value).LastOrDefault();
            // A missing version counts as unsupported.
            if (version == null || VersionInfo.Parse(version).CompareTo(VersionInfo.Parse("1.7")) < 0)
                throw new System.NotSupportedException("Custom lists need IPP protocol 1.7, the instrument speaks " + (version ?? "an unknown version") + ".");
        }

        public override void Close()
        {
            connection.Close();
        }

        private IEnumerable<string> List(System.Action<int> progress, string tag)
        {
            // The same project-listing command serves every tag, and the answer's values are
            // filtered lazily after the error check.
            var answer = IppTools.SendCommand(connection, IppUtility.Commands.CreateGetListOfProjectsCommand(), progressChanged: progress);
            if (answer.WasError)
                throw new IppException("FILES_DIR answered ERROR;E" + answer.ErrorNumber, answer.ErrorNumber);
            return answer.Value.Where(v => v.Tag == tag).Select(v => v.Value);
        }

        private bool Delete(string fullName, System.Action<int> progress)
        {
            // The instrument asks for the error as a number rather than an exception, and no
            // values are expected back.
            var answer = IppTools.SendCommand(connection,
                new IppCommand("FILE_DELETE", new[] { "F=" + fullName }, IppCommandResultType.NoValue, IppCommandErrorType.ReturnErrorNumber),
                progressChanged: progress);
            return !answer.WasError && !answer.WasCanceled;
        }
    }
}
