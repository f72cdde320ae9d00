namespace Phy.Interlayer.Model.Projects
{
    using System.Collections.Generic;

    /// <summary>
    /// A node of a project as the data display sees it: its kind, name, whether it is a piece of
    /// equipment (a test item, such as an appliance or a machine), its tests and its children.
    /// </summary>
    public class StructureObject
    {
        public StructureObject(int structureObjectId, string name, bool isEquipment)
        {
            StructureObjectId = structureObjectId;
            Name = name;
            IsEquipment = isEquipment;
        }

        public int StructureObjectId { get; }

        public string Name { get; }

        public bool IsEquipment { get; }

        public List<Test> Tests { get; } = new List<Test>();

        public List<StructureObject> Children { get; } = new List<StructureObject>();
    }
}
