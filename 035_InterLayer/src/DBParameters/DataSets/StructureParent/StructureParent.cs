/*
 * A plain named entity with an id and an optional parent of its own type, adding only constructors
 * to CoreEntity.
 */
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Core;

namespace InterLayer.DBParameters.DataSets.StructureParent
{
    public class StructureParent : CoreEntity<StructureParent>
    {
        public StructureParent(int id, string name) : base(id, name)
        {
        }

        public StructureParent(int id, string name, StructureParent parrent) :
            base(id, name, parrent)
        {

        }
    }
}
