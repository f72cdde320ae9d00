namespace Ion.Sdk.Ici.Communication.Files
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Ion.Sdk.Ici.Data.AutoSequences;

    /// <summary>
    /// An autotest file (.atmpx) taken as a channel: it holds one autotest group, the file's
    /// content.
    /// </summary>
    public class AtmpxFileChannel
    {
        private readonly string _filePath;

        internal AtmpxFileChannel(string filePath)
        {
            _filePath = filePath;
        }

        public IciTask<IEnumerable<IciAutoSequenceGroupInfo>> GetAutotestGroupList()
        {
            return new IciTask<IEnumerable<IciAutoSequenceGroupInfo>>(progress => new[] { IciAutoSequenceGroupInfo.CreateFrom(_filePath) });
        }

        public IciTask<IciAutoSequenceGroup> DownloadAutotestGroup(IciAutoSequenceGroupInfo group)
        {
            return new IciTask<IciAutoSequenceGroup>(progress => new IciAutoSequenceGroup(group.Name, File.ReadAllBytes(group.FullName)));
        }

        /// <summary>
        /// Writes the group into the file and gives its path; an empty string when writing fails.
        /// </summary>
        public IciTask<string> UploadAutotestGroup(IciAutoSequenceGroup group)
        {
            return new IciTask<string>(progress =>
            {
                try
                {
                    File.WriteAllBytes(_filePath, group.Content);
                    progress(100);
                    return _filePath;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            });
        }
    }
}
