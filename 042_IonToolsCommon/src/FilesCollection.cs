/*
 * Keeps an observable list of files that persists itself as JSON in app settings, under a key
 * chosen by the subclass. Registered file services are indexed by name. On construction the stored
 * list is read back and each entry is rebuilt by its own service. Every later change rewrites the
 * setting before observers are notified. During the load, an IsLoading flag suppresses that save
 * and turns unsupported-type errors into silent skips.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Newtonsoft.Json;

namespace Ion.Tools.Common
{
    public abstract class FilesCollection : ObservableCollection<IFile>
    {
        protected bool IsLoading { get; private set; }

        protected virtual HashSet<FileType> SupportedFileTypes { get; } = new HashSet<FileType> { FileType.File };
        public virtual int MaxCapacity { get; } = 5;

        protected abstract string SettingKey { get; }
        private readonly IAppSettings appSettings;

        private readonly Dictionary<string, IFileService> fileServices = new Dictionary<string, IFileService>();

        protected FilesCollection(IAppSettings appSettings, IEnumerable<IFileService> fileServices)
        {
            this.appSettings = appSettings;

            foreach (var fileService in fileServices)
            {
                // Services are keyed by Name, so a later service with the same name replaces an
                // earlier one.
                this.fileServices[fileService.Name] = fileService;
            }

            // SettingKey and SupportedFileTypes are read here, before a subclass constructor body
            // runs. Overrides therefore must not depend on fields that the subclass constructor
            // sets.
            LoadFromSettings();
        }

        protected override void InsertItem(int index, IFile item)
        {
            if (!IsSupportedFile(item))
            {
                // While loading, a stored file of an unsupported type is dropped instead of
                // failing the whole load.
                if (IsLoading) return;

                throw new ArgumentException($"{nameof(RecentFilesCollection)}.{nameof(InsertItem)}(): File type not supported.");
            }
            
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, IFile item)
        {
            if (!IsSupportedFile(item))
            {
                if (IsLoading) return;

                throw new ArgumentException($"{nameof(RecentFilesCollection)}.{nameof(SetItem)}(): File type not supported.");
            }

            base.SetItem(index, item);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The setting is saved before base raises CollectionChanged, so handlers already see
            // it updated.
            SaveToSettings();

            base.OnCollectionChanged(e);
        }

        private void SaveToSettings()
        {
            if (IsLoading) return;

            // The stored shape is {"Files":[{"FileServiceName":…,"JsonData":…}]}. JsonData holds
            // the file's own JSON as a string, which the named service later turns back into a
            // file through From.
            var save = JsonConvert.SerializeObject(new
                {
                    Files = this.Select(file => new FileData
                    {
                        FileServiceName = file.FileService.Name,
                        JsonData = JsonConvert.SerializeObject(file)
                    })
                });

            appSettings[SettingKey] = save;
        }

        protected bool IsSupportedFile(IFile file)
        {
            return SupportedFileTypes.Contains(file.Type);
        }
        
        private void LoadFromSettings()
        {
            IsLoading = true;

            try
            {
                var load = appSettings[SettingKey];

                if (!string.IsNullOrEmpty(load))
                {
                    try
                    {
                        var template = new
                        {
                            Files = new List<FileData>()
                        };

                        var files = JsonConvert.DeserializeAnonymousType(load, template);
                        foreach (var file in files.Files)
                        {
                            // Entries that name an unregistered service or have no data are
                            // skipped. Any exception while parsing or rebuilding ends the load
                            // silently, and files already added are kept.
                            if (fileServices.ContainsKey(file.FileServiceName) && file.JsonData != null)
                            {
                                Add(fileServices[file.FileServiceName].CreateFileInstance().From(file.JsonData));
                            }
                        }
                    }
                    catch { }
                }
            }
            finally
            {
                // Reset in finally, so later changes are saved again even if reading the setting
                // throws.
                IsLoading = false;
            }
        }

        internal class FileData
        {
            public string FileServiceName { get; set; }
            public string JsonData { get; set; }
        }
    }
}
