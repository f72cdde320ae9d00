/*
 * Serializable category record with an optional id, a name, a deletion time and a parent category
 * id.
 */
using System;
using Ion.Cloud.Service.Models.Interfaces;

namespace Ion.Cloud.Service.Models.WebApi
{
    [Serializable]
    public class Category
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public DateTime? Deleted { get; set; }
        public Guid? ParentCategoryId { get; set; }
    }
}
