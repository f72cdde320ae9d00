/*
 * Converts the structure objects' internal database parameter groups into SoGenericGroupInfo
 * models. LoadList adds one model per group from
 * IntLayer.StructureObjects.InternalDataBaseParameterGroups, in their enumeration order.
 */
using System.Collections.Generic;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class SoGenericGroups : IBaseInterLaylerRepository<SoGenericGroupInfo>
    {
        public void LoadList(List<SoGenericGroupInfo> items)
        {
            foreach (var itlInternalDataBaseParameterGroup in IntLayer.StructureObjects.InternalDataBaseParameterGroups)
                items.Add(ConvertToModel(itlInternalDataBaseParameterGroup));
        }

        public SoGenericGroupInfo GetModel(int id)
        {
            throw new System.NotImplementedException();
        }

        public List<SoGenericGroupInfo> GetListFromIds(List<int> ids)
        {
            throw new System.NotImplementedException();
        }

        private SoGenericGroupInfo ConvertToModel(BaseClasses.GenericGroups.GenericNamedGroup<DBParameters.DataSets.StructureObjects.DataBaseObjectParameterWithBaseObject> group)
        {
            // Groups are identified by GroupGuId rather than an integer Id, and the group name and
            // caption are carried over into the model.
            return new SoGenericGroupInfo
            {
                GuId = group.GroupGuId,

                Name = group.GroupName,

                Caption = group.GroupCaption,

                Description = group.GroupCaption
            };
        }
    }
}
