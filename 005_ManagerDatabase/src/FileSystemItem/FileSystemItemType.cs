/*
 * Kinds of item in a file tree: a project, a folder or a file.
 */
namespace Manager.Database.FileSystemItem
{
    public enum FileSystemItemType
    {
        Project,
        Folder,
        File
    }
}
