using System.Collections.Generic;
using System.Linq;
using Elsalix.SDK.Ipp;
using Ion.Sdk.Ici.Data.AutoSequences;
using Ion.Sdk.Ici.Data.Projects;

namespace Ion.Sdk.Ici.Communication.Ipp
{
    /// <summary>
    /// A channel to an instrument that speaks IPP, over serial, Bluetooth or TCP.
    /// </summary>
    public class IppInstrumentChannel : InstrumentChannel
    {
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
            return new IciTask<IEnumerable<IciProjectInfo>>(progress =>
                List(progress, "PROJECT").Select(IciProjectInfo.CreateFrom).ToList());
        }

        public override IciTask<IEnumerable<IciAutoSequenceGroupInfo>> GetAutotestGroupList()
        {
            return new IciTask<IEnumerable<IciAutoSequenceGroupInfo>>(progress =>
                List(progress, "AUTOTEST").Select(IciAutoSequenceGroupInfo.CreateFrom).ToList());
        }

        public override IciTask<bool> DeleteProject(IciProjectInfo project)
        {
            return new IciTask<bool>(progress => Delete(project.FullName, progress));
        }

        public override IciTask<bool> DeleteAutotestGroup(IciAutoSequenceGroupInfo group)
        {
            return new IciTask<bool>(progress => Delete(group.FullName, progress));
        }

        public override void Close()
        {
            connection.Close();
        }

        private IEnumerable<string> List(System.Action<int> progress, string tag)
        {
            var answer = IppTools.SendCommand(connection, IppUtility.Commands.CreateGetListOfProjectsCommand(), progressChanged: progress);
            if (answer.WasError)
                throw new IppException("FILES_DIR answered ERROR;E" + answer.ErrorNumber, answer.ErrorNumber);
            return answer.Value.Where(v => v.Tag == tag).Select(v => v.Value);
        }

        private bool Delete(string fullName, System.Action<int> progress)
        {
            var answer = IppTools.SendCommand(connection,
                new IppCommand("FILE_DELETE", new[] { "F=" + fullName }, IppCommandResultType.NoValue, IppCommandErrorType.ReturnErrorNumber),
                progressChanged: progress);
            return !answer.WasError && !answer.WasCanceled;
        }
    }
}
