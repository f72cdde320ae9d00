using System.Collections.Generic;
using System.Threading.Tasks;
using Ion.Sdk.Ici.Data.AutoSequences;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Sdk.Idi;

namespace Ion.Sdk.Ici
{
    /// <summary>
    /// An open line to one instrument. Every operation comes back as an IciTask that runs when
    /// executed.
    /// </summary>
    public abstract class InstrumentChannel
    {
        public abstract ProtocolType CommunicationProtocol { get; }

        public abstract IciTask<bool> IsOnline();

        /// <summary>
        /// singleProperties false keeps repeated ids (licences, 17) as separate properties.
        /// </summary>
        public abstract IciTask<IInstrumentInfo> GetInstrumentInfo(bool singleProperties = true);

        public abstract IciTask<IEnumerable<IciProjectInfo>> GetProjectList();

        public abstract IciTask<IEnumerable<IciAutoSequenceGroupInfo>> GetAutotestGroupList();

        public abstract IciTask<bool> DeleteProject(IciProjectInfo project);

        public abstract IciTask<bool> DeleteAutotestGroup(IciAutoSequenceGroupInfo group);

        /// <summary>
        /// Saves the instrument's log files into targetDir (a new temp folder when null) and
        /// gives that folder.
        /// </summary>
        public abstract IciTask<string> DownloadLogs(string targetDir = null);

        /// <summary>
        /// Custom lists travel over IPP from protocol 1.7 on.
        /// </summary>
        public abstract Task<IciTask<bool>> UploadCustomList(CustomList list);

        public abstract IciTask<CustomList> DownloadCustomList();

        public abstract IciTask<IciProject> DownloadProject(IciProjectInfo project);

        public abstract IciTask<bool> UploadProject(IciProject project);

        public abstract IciTask<IciAutoSequenceGroup> DownloadAutotestGroup(IciAutoSequenceGroupInfo group);

        public abstract IciTask<bool> UploadAutotestGroup(IciAutoSequenceGroup group);

        /// <summary>
        /// How many PV modules the instrument holds; 0 when it holds none.
        /// </summary>
        public abstract IciTask<int> GetMaxPvModulesAllowed();

        public abstract IciTask<IEnumerable<PvModule>> DownloadPvModules();

        public abstract Task<IciTask<bool>> UploadPvModules(IEnumerable<PvModule> modules);

        public abstract void Close();
    }
}
