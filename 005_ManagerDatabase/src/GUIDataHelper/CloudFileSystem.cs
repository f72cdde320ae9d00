/*
 * Builds an in-memory tree of cloud file system items keyed by id and resolves backslash-separated
 * paths to folders in that tree. Add wraps each IFileSystemItem in a CloudFileSystemItem, links it
 * under a parent only if that parent is already in ItemDictionary, and stores it by id, so parents
 * must be added before their children. AddRange does the same for a batch under one parent.
 * SelectedPath and SelectedProject are shared state read by PathWithoutRoot, GetFolderPath,
 * PathExists and GetSelectedFolderIdByPath, so they must be set before those members are used.
 */
namespace Manager.Database.GUIDataHelper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ion.Cloud.Service.Models;
    using FileSystemItem;

    public class CloudFileSystem
    {
        /// <summary>
        /// Maps item id to its wrapper; a repeated id overwrites the earlier entry, so the last
        /// added wrapper wins.
        /// </summary>
        public Dictionary<string, CloudFileSystemItem> ItemDictionary { get; set; }

        public CloudFileSystem()
        {
            ItemDictionary = new Dictionary<string, CloudFileSystemItem>();
        }

        /// <summary>
        /// Gets the flat- or indexobjects. These should be retrieved with <c>GetFileSystemFlatObjects</c> or <c>GetFileSystemIndexObjects</c> 
        /// </summary>
        /// <value>
        /// The objects that should be one of the values retrieved by <c>GetFileSystemFlatObjects</c> or <c>GetFileSystemIndexObjects</c>
        /// </value>
        public IEnumerable<IFileSystemItem> FlatObjects { get; private set; }
        /// <summary>
        /// Chains to the default constructor so ItemDictionary exists before anything is added.
        /// </summary>
        public CloudFileSystem(IEnumerable<IFileSystemItem> flatObjects) : this()
        {
            FlatObjects = flatObjects;
        }

        public List<CloudFileSystemItem> List { get; set; }

        public IonProject SelectedProject { get; set; }

        public string SelectedPath { get; set; } = "";

        public string PathWithoutRoot
        {
            get
            {
                // Drops the first five characters, which is the length of "Root\", so
                // "Root\Proj\A" becomes "Proj\A"; a shorter path is returned unchanged.
                return SelectedPath.Count() >= 5 ? SelectedPath.Substring(5) : SelectedPath;
            }
        }


        public void Add(IFileSystemItem fileSystemItem, string parentId)
        {
            // A null or unknown parent id leaves parent null, so the item is stored as a root with
            // no Parent.
            CloudFileSystemItem parent = null;
            if (parentId != null && ItemDictionary.ContainsKey(parentId))
            {
                parent = ItemDictionary[parentId];
            }

            var item = new CloudFileSystemItem(fileSystemItem, parent);

            // A child with the same id already under this parent is not added twice, but the new
            // wrapper still replaces the dictionary entry and still gets this parent as its
            // Parent.
            if (parent != null
                && parent.Children.All(x => x.Id != item.Id)
                )
            {
                parent.AddChild(item);
            }

            ItemDictionary[item.Id] = item;
        }

        public void AddRange(IEnumerable<IFileSystemItem> fileSystemItems, string parent)
        {
            // A null parent is mapped to a string because Dictionary.ContainsKey throws on a null
            // key.
            var parentString = "";
            if (parent != null)
            {
                parentString = parent;
            }

            if(fileSystemItems == null)
            {
                return;
            }

            CloudFileSystemItem parentItem = null;
            if (ItemDictionary.ContainsKey(parentString))
            {
                parentItem = ItemDictionary[parentString];
            }

            foreach(var item in fileSystemItems)
            {
                // The parent is resolved once for the whole batch; when it was not found, null is
                // passed and every item becomes a root.
                Add(item, parentItem?.Id);
            }
        }

        public void AddRange(IEnumerable<IFileSystemItem> fileSystemItems, IFileSystemItem parentItem)
        {
            // A null parent item gives a null id, which the other overload treats as "no parent".
            AddRange(fileSystemItems, parentItem?.Id);
        }

        public void Dispose()
        {
            List.Clear();
            ItemDictionary.Clear();
        }

        public CloudFileSystemItem FindById(string _id)
        {
            // This guard is needed because ContainsKey throws on null; any other exception from
            // the lookup is also turned into null.
            if (_id == null)
            {
                return null;
            }
            try
            {
                return ItemDictionary.ContainsKey(_id) ? ItemDictionary[_id] : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Strips the root prefix and then the selected project's name, e.g. SelectedPath
        /// "Root\Proj\A" with project "Proj" gives "Proj\A" and then "\A".
        /// </summary>
        public string GetFolderPath()
        {
            var path = PathWithoutRoot;
            if(SelectedProject == null)
            {
                return path;
            }
            if (path.StartsWith(SelectedProject.Name))
            {
                return path.Substring(SelectedProject.Name.Count());
            }
            return path;
        }

        public bool PathExists(string path)
        {
            // Plain string equality with GetFolderPath, so with the example above "\A" matches but
            // "A" does not.
            return (path == GetFolderPath());
        }

        /// <summary>
        /// Walks PathWithoutRoot segment by segment; returns "" for an empty path or an unknown
        /// first segment, and null when a later segment is missing.
        /// </summary>
        public string GetSelectedFolderIdByPath()
        {
            string parentPath = this.PathWithoutRoot;
            // Empty segments are dropped, so doubled or trailing backslashes do not create empty
            // names.
            var folders = parentPath.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            if (folders.Count() == 0)
            {
                return "";
            }

            // The first segment is matched by name against every stored item, not only roots, and
            // the first match in dictionary enumeration order wins; with no match, the default
            // pair's Value is null.
            var item = ItemDictionary.FirstOrDefault(x => x.Value.FileSystemItem.Name == folders[0]).Value;
            if(item == null)
            {
                return "";
            }
            if (folders.Count() == 1)
            {
                return item.Id;
            }

            for (int i = 1; i < folders.Length && item != null; i++)
            {
                // Each later segment must be a direct child of the previous match; once one is
                // missing, item stays null and the loop stops.
                item = item.Children.FirstOrDefault(x => x.FileSystemItem.Name == folders[i]);
            }


            return item?.Id;
        }

        /// <summary>
        /// Accepts a path with or without the "Root" prefix, e.g. "Proj\A" becomes "Root\Proj\A"
        /// with segments Root, Proj and A; segment 0 is skipped, Proj is matched among all items,
        /// and A among Proj's children.
        /// </summary>
        public CloudFileSystemItem GetSelectedFolderByPath(string path)
        {
            if (!path.StartsWith("Root"))
            {
                path = @"Root\" + path;
            }
            string parentPath = path;
            var folders = parentPath.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            // A path that is only "Root" has a single segment and yields null.
            if (folders.Count() < 2)
            {
                return null;
            }
            var item = ItemDictionary.FirstOrDefault(x => x.Value.FileSystemItem.Name == folders[1]).Value;
            if (item == null)
            {
                return null;
            }

            if (folders.Count() == 2)
            {
                return item;
            }

            for (int i = 2; i < folders.Length && item != null; i++)
            {
                item = item.Children.FirstOrDefault(x => x.FileSystemItem.Name == folders[i]);
            }

            return item;
        }
    }
}
