/*
 * Read-only project summary whose key, id and name are fixed at construction; the cloudId argument
 * is stored as Id.
 */
using Ion.Cloud.Service.Models.Interfaces;

namespace Ion.Cloud.Service.Models
{
    public class IonProject
    {
        public string ProjectKey { get; }
        public string Id { get; }
        public string Name { get; }

        public IonProject(string projectKey, string cloudId, string name)
        {
            ProjectKey = projectKey;
            Id = cloudId;
            Name = name;
        }
    }
}
