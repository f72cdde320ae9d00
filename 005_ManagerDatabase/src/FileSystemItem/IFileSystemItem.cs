/*
 * Read-only contract for a tree item: its name, owning project name, kind, icon image and
 * identifier.
 */
using System.Drawing;

namespace Manager.Database.FileSystemItem
{
    public interface IFileSystemItem
    {
        string Name { get; }
        string ProjectName { get; }
        FileSystemItemType ItemType { get; }
        Image Image { get; }
        string Id { get; }
    }
}
