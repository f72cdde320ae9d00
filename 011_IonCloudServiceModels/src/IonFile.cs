/*
 * Cloud file model. It adds a hash, size, version and containing folder path to the shared base.
 * Two files are equal when their names match. In ordering, files always come after folders.
 */
using System;
using Ion.Cloud.Service.Models.BaseModels;

namespace Ion.Cloud.Service.Models
{
    public class IonFile : IonFileFolder
    {
        public string Hash { get; set; }
        public long Size { get; set; }
        public int Version { get; set; }
        public string FolderPath { get; private set; }
        
        public IonFile(string id, string path, string name, string hash, DateTime? created, DateTime? modified, long size, int version)
            : base(id, path, name)
        {
            Hash = hash;
            Created = created;
            Modified = modified;
            Size = size;
            Version = version;
            // FolderPath is Path with Name cut off the end, e.g. Path "docs/a.txt" and Name
            // "a.txt" give "docs/". Path must be at least as long as Name, or Substring throws; a
            // null Path or Name throws too.
            FolderPath = Path.Substring(0, Path.Length - Name.Length);
        }
        
        /// <summary>
        /// Project variant: sets ProjectKey, so IsProject is true unless the key is empty.
        /// </summary>
        public IonFile(string projectKey, string id, string path, string name, string hash, DateTime? created, DateTime? modified, long size, int version)
            : base(projectKey, id, path, name)
        {
            Hash = hash;
            Created = created;
            Modified = modified;
            Size = size;
            Version = version;
            FolderPath = Path.Substring(0, Path.Length - Name.Length);
        }
        
        public override void ClearLazy()
        {
            // ignore
        }

        public override bool Equals(IonFileFolder other)
        {
            // Equal only when both are files with the same name. Path is not compared, so
            // same-named files in different folders count as equal.
            if (!(other is IonFile))
            {
                return false;
            }

            return Name == other.Name;
        }

        public override int CompareTo(IonFileFolder other)
        {
            // A file placed against a folder returns 1, so folders sort first. Otherwise names
            // compare by string.CompareTo, which is culture-sensitive. A null other throws.
            if (other is IonFolder)
            {
                return 1;
            }

            return Name.CompareTo(other.Name);
        }
    }
}
