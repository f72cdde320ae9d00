/*
 * Serializable product record with identity, description, image, default quota, active flag,
 * product number, deletion time, categories and a root folder.
 */
using System;
using System.Collections.Generic;

namespace Ion.Cloud.Service.Models.WebApi
{
    [Serializable]
    public class Product
    {
        public Guid? Id { get; set; }
        public string UrlKey { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid? ImageId { get; set; }
        /// <summary>
        /// ImageContent and RootFolder are full Content objects beside ImageId and ContentId. A
        /// Content can point back through its Product property, so object graphs can loop.
        /// </summary>
        public Content ImageContent { get; set; }
        public long DefaultQuota { get; set; }
        public bool IsActive { get; set; }
        public string ProductNumber { get; set; }
        public DateTime? Deleted { get; set; }

        public List<Category> Categories { get; set; }

        public Guid? ContentId { get; set; }
        public Content RootFolder { get; set; }
    }
}
