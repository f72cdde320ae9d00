/*
 * Lets an IFile copy, check or save itself by forwarding each call to the file service that owns
 * it, with the file as the argument. The returned task comes straight from that service.
 */
using System.Threading.Tasks;

namespace Ion.Tools.Common
{
    public static class FileExtensions
    {
        public static Task<IFile> CreateLocalCopy(this IFile file)
        {
            return file.FileService.CreateLocalCopy(file);
        }

        public static Task<bool> Exists(this IFile file)
        {
            return file.FileService.Exists(file);
        }

        public static Task<IFile> Save(this IFile file)
        {
            return file.FileService.Save(file);
        }
    }
}
