/*
 * Makes a recent-files style collection fixed after loading: items can be inserted only while it
 * is loading, and removal or replacement is refused at any time.
 */
using System;
using System.Collections.Generic;

namespace Ion.Tools.Common
{
    /// <summary>
    /// Base class for collections of application sample <see cref="IFile"/> objects.
    /// </summary>
    public abstract class SampleFilesCollection : RecentFilesCollection, ISampleFilesCollection
    {
        protected SampleFilesCollection(IAppSettings appSettings, IEnumerable<IFileService> fileServices)
            : base(appSettings, fileServices)
        {
        }

        /// <summary>
        /// IsLoading gates insertion so the collection can be filled during loading; any insert
        /// after that throws NotSupportedException.
        /// </summary>
        protected override void InsertItem(int index, IFile file)
        {
            if (!this.IsLoading) throw new NotSupportedException("SampleFilesCollection.InsertItem(): Collection cannot be changed.");
            base.InsertItem(index, file);
        }

        /// <summary>
        /// Removal is refused even during loading, unlike insertion.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            throw new NotSupportedException("SampleFilesCollection.RemoveItem(): Collection cannot be changed.");
        }

        protected override void SetItem(int index, IFile file)
        {
            throw new NotSupportedException("SampleFilesCollection.SetItem(): Collection cannot be changed.");
        }
    }
}
