/*
 * Abstract base for cloud files and folders. It holds the identity, timestamps, name and path from
 * IIonModelBase, and leaves lazy-data clearing, equality and ordering to subclasses. The
 * three-argument constructor leaves ProjectKey null, so IsProject is false; the four-argument one
 * sets it.
 */
using System;
using Ion.Cloud.Service.Models.Interfaces;

namespace Ion.Cloud.Service.Models.BaseModels
{
    public abstract class IonFileFolder : IIonModelBase, IEquatable<IonFileFolder>, IComparable<IonFileFolder>
    {
        public string CloudId { get; set; }

        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }
        
        public string ProjectKey { get; set; }
        
        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// True only for a non-null, non-empty key, so an empty ProjectKey counts as a non-project
        /// item.
        /// </summary>
        public bool IsProject => !string.IsNullOrEmpty(ProjectKey);

        protected IonFileFolder(string cloudId, string path, string name)
        {
            CloudId = cloudId;
            Name = name;
            Path = path;
        }

        protected IonFileFolder(string projectKey, string cloudId, string path, string name)
        {
            ProjectKey = projectKey;
            CloudId = cloudId;
            Name = name;
            Path = path;
        }

        public abstract void ClearLazy();

        public abstract bool Equals(IonFileFolder other);
        public abstract int CompareTo(IonFileFolder other);
    }
}
