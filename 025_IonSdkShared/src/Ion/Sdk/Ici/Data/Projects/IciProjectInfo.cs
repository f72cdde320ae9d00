using System.IO;

namespace Ion.Sdk.Ici.Data.Projects
{
    /// <summary>
    /// A project stored on an instrument, named by its full name there (folder and file).
    /// </summary>
    public class IciProjectInfo
    {
        private IciProjectInfo(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public string Name => Path.GetFileNameWithoutExtension(FullName.Replace('\\', '/'));

        public static IciProjectInfo CreateFrom(string fullName) => new IciProjectInfo(fullName);
    }
}
