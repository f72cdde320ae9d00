/*
 * A node in a tree of file system items: it wraps an IFileSystemItem, keeps a link to its parent
 * and a lazily created child list, and builds its full path by walking up the parent links.
 * AddChild and AddChildren both set each child's Parent to this node.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Manager.Database.GUIDataHelper
{
    using FileSystemItem;

    public class CloudFileSystemItem
    {
        public string Id => FileSystemItem.Id;
        public CloudFileSystemItem Parent { get; private set; }

        public IFileSystemItem FileSystemItem { get; private set; }

        private List<CloudFileSystemItem> children;

        public List<CloudFileSystemItem> Children {
            // The list is created on first read, so Children never returns null.
            get => children ?? (children = new List<CloudFileSystemItem>());
        }

        public CloudFileSystemItem(IFileSystemItem fileSystemItem, CloudFileSystemItem parent)
        {
            FileSystemItem = fileSystemItem;
            Parent = parent;
        }

        public void AddChildren(IEnumerable<CloudFileSystemItem> childrenItems)
        {
            // Only the incoming batch is sorted by name before it is appended; existing children
            // keep their order. Parent is set inside Select, which runs while AddRange enumerates
            // it.
            Children.AddRange(
                childrenItems.OrderBy(a => a.FileSystemItem.Name).Select(child =>
                {
                    child.Parent = this;
                    return child;
                })
                );

        }

        public void AddChild(CloudFileSystemItem child)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            child.Parent = this;
            Children.Add(child);
        }

        /// <summary>
        /// Collects this node and its ancestors and then reverses them, so a chain Root &gt; Proj
        /// &gt; A gives "Root\Proj\A".
        /// </summary>
        public string GetPath()
        {
            CloudFileSystemItem current = Parent;
            List<CloudFileSystemItem> items = new List<CloudFileSystemItem>() { this };

            while (current != null)
            {
                items.Add(current);
                current = current.Parent;
            }

            return string.Join("\\", items.Select(x => x.FileSystemItem.Name).Reverse());
        }
    }
}
