using System.IO;

namespace IxvoTro.StructureTranslator.Helpers
{
    public static class CreateRandomDirectory
    {
        /// <summary>
        /// Creates a new, empty folder with a random name under the temp folder and returns its
        /// path.
        /// </summary>
        public static string GetTemporaryDirectory()
        {
            var tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }
    }
}
