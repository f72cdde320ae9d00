/*
 * Serializable content type record: id, name, code, system flag and optional deletion time;
 * Content holds one in its ContentType property.
 */
using System;
using Ion.Cloud.Service.Models.Interfaces;

namespace Ion.Cloud.Service.Models.WebApi
{
    [Serializable]
    public class ContentType
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public bool IsSystemContentType { get; set; }
        public string ContentTypeCode { get; set; }
        public DateTime? Deleted { get; set; }
    }
}
