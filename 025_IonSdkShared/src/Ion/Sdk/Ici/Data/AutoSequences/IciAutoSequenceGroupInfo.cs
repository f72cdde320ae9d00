using System.IO;

namespace Ion.Sdk.Ici.Data.AutoSequences
{
    /// <summary>
    /// An autotest (auto sequence) group stored on an instrument, named by its full name there.
    /// </summary>
    public class IciAutoSequenceGroupInfo
    {
        private IciAutoSequenceGroupInfo(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public string Name => Path.GetFileNameWithoutExtension(FullName.Replace('\\', '/'));

        public static IciAutoSequenceGroupInfo CreateFrom(string fullName) => new IciAutoSequenceGroupInfo(fullName);
    }
}
