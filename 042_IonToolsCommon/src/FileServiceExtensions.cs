/*
 * Asks the service for a blank file, casts it to TFile and initializes it from a location. The
 * cast throws InvalidCastException if the instance is not a TFile.
 */
namespace Ion.Tools.Common
{
    public static class FileServiceExtensions
    {
        public static IFile CreateFileInstance<TFile>(this IFileService fileService, string location) where TFile : ILocationInitializer<IFile>
        {
            return ((TFile)fileService.CreateFileInstance()).From(location);
        }
    }
}
