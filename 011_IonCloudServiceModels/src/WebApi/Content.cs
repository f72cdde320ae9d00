/*
 * Web API record for a stored item, as Json.NET reads and writes it. It carries identity and
 * hierarchy ids, type flags, blob and file data, versions, users, paging fields and lock state.
 * Children nests further Content records into a tree. After deserialization, a missing Children
 * array is replaced by an empty one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Ion.Cloud.Service.Models.WebApi
{
    [Serializable]
    public class Content
    {
        /// <summary>
        /// A public field excluded from JSON; an async callback that stays null unless assigned.
        /// </summary>
        [JsonIgnore]
        public Func<Task> RollbackStorage = null;

        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string UrlKey { get; set; }

        public Guid? ParentContentId { get; set; }

        public Guid? RootContentId { get; set; }
        /// <summary>
        /// These default to empty strings, not null, when the JSON omits them, because Json.NET
        /// keeps initializer values for absent properties.
        /// </summary>
        public string RootContentUrlKey { get; set; } = "";
        public string RootContentName { get; set; } = "";

        public Guid? LinkContentId { get; set; }
        public string LinkContentBlobUri { get; set; }
        public long? LinkContentFileSize { get; set; }
        public string SharedLink { get; set; }

        public string LinkUrl { get; set; }

        public bool IsFolder { get; set; }
        public bool IsProject { get; set; }
        public bool IsShortcut { get; set; }
        public bool IsSystemContent { get; set; }
        public bool IsHtmlFolder { get; set; }
        public bool IsSerialFolder { get; set; }

        public Guid? ContentTypeId { get; set; }

        public ContentType ContentType { get; set; }
        public string ContentTypeCode { get; set; }

        public bool IsBetaContent { get; set; }
        public bool IsHidden { get; set; }

        public string BlobUri { get; set; }
        public int Version { get; set; }
        /// <summary>
        /// Defaults to true when not supplied.
        /// </summary>
        public bool IsNameUnique { get; set; } = true;

        public List<ContentVersion> Versions { get; set; }

        public Guid? OwnerId { get; set; }
        public User Owner { get; set; }
        public Guid? AuthorId { get; set; }
        public User Author { get; set; }
        public Guid? ModifiedById { get; set; }
        public User ModifiedBy { get; set; }

        public string FileName { get; set; }
        public string FileContentType { get; set; }
        public long? FileSize { get; set; }
        public string FileSha256 { get; set; }

        public DateTime? DateCreated { get; set; }
        public DateTime? DateModified { get; set; }
        public DateTime? MovedToTrash { get; set; }
        public DateTime? Deleted { get; set; }

        public Content[] Children { get; set; }

        /// <summary>
        /// Computed from FileSha256 wrapped in double quotes, e.g. hash abc gives "abc" with
        /// quotes. A null hash gives just the two quote characters. The property has no setter.
        /// </summary>
        public string ETag { get { return "\"" + FileSha256 + "\""; } }

        public string Path { get; set; }

        public int? Level { get; set; }

        public string CopiedBlobUri { get; set; }
        public Guid? CopiedId { get; set; }
        public Guid? CopiedParentId { get; set; }
        public Guid? ShortcutId { get; set; }

        public Product Product { get; set; }
        public bool IsLocked { get; set; }
        public User LockUser { get; set; }

        public bool? CanModify { get; set; }
        public bool? CanOwn { get; set; }

        public List<User> DestinationUsers { get; set; }

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        public UserProduct[] UserProduct { get; set; } = new UserProduct[0];

        public OwningType OwningType { get; set; }

        public string OriginalPath { get; set; }

        public int CurrentPage { get; set; }
        public int RowsPerPage { get; set; }
        public int NumberOfPages { get; set; }
        public string SortingDirection { get; set; }
        public string SortingProperty { get; set; }
        public User LoggedUser { get; set; }

        public bool UserCreatedHiddenFolder { get; set; }

        public DateTime? DateLocked { get; set; }

        /// <summary>
        /// Runs after deserialization and replaces a null Children with an empty array. Children is
        /// therefore non-null right after reading, though code may still set it to null later.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            if (Children == null)
            {
                Children = new Content[0];
            }
        }

        public Guid? OriginalId { get; set; }

        public string TempAccessToken { get; set; }
    }
}
