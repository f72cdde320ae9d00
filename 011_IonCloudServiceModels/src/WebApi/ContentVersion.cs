/*
 * One stored version of a content item. It holds the content id, version number, blob URI, size,
 * author, creator id, dates and FileSha256 value. Its ids and creation date are non-nullable,
 * unlike most records here.
 */
using System;

namespace Ion.Cloud.Service.Models.WebApi
{
    public class ContentVersion
    {
        public Guid ContentId { get; set; }
        public int Version { get; set; }

        public string BlobUri { get; set; }

        public long FileSize { get; set; }
        public string Author { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? Deleted { get; set; }
        public string FileSha256 { get; set; }
    }
}
