using System.Collections.Generic;
using Ion.Sdk.Ici.Data.Common;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Sdk.Ici.Data.Tests;

namespace Ion.Sdk.Ici.Data.StructureObjects
{
    /// <summary>
    /// A node of a project tree (site, room, appliance...): its kind (StructureObjectId), its
    /// GuId, its parameters, tests and attached files, and its children.
    /// </summary>
    public class IciStructureObject
    {
        public IciStructureObject()
        {
        }

        public IciStructureObject(int structureObjectId, string guid)
        {
            StructureObjectId = structureObjectId;
            Guid = guid;
        }

        public int StructureObjectId { get; set; }

        public string Guid { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public IciStructureObject Parent { get; set; }

        public List<IciStructureObject> Children { get; } = new List<IciStructureObject>();

        public List<IciBaseParameter> Parameters { get; } = new List<IciBaseParameter>();

        public List<IciTest> Tests { get; } = new List<IciTest>();

        public List<IciProjectResource> Resources { get; } = new List<IciProjectResource>();
    }
}
