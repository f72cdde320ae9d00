/*
 * Records a position index and owning group for every parameter of every structure object,
 * producing one SoGenericGroupParametersPosIdx per parameter. The position comes from the
 * parameter's generic group when it has a group GuId, and from the structure object's own
 * parameter list otherwise.
 */
using System.Collections.Generic;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class SoParameterGroupIxInfo : IBaseInterLaylerRepository<SoGenericGroupParametersPosIdx>
    {
        public void LoadList(List<SoGenericGroupParametersPosIdx> items)
        {
            foreach (var structureObject in IntLayer.StructureObjects)
            foreach (var parameter in structureObject.Parameters)
            {
                // Grouped parameters are indexed inside their generic group, so PossIdx counts
                // positions among that group's members rather than among the object's parameters.
                if (parameter.ParameterBaseObjectsGroupGuId != null)
                {
                    var i = parameter.Parameter.GenericGroup.IndexOf(parameter.Parameter);

                    var value = new SoGenericGroupParametersPosIdx
                    {
                        GuId = $"{structureObject.Id}-{parameter.Parameter.Id}",
                        SoId = structureObject.Id,
                        ParamId = parameter.Parameter.Id,
                        PossIdx = i,
                        GroupGuid = parameter.ParameterBaseObjectsGroupGuId
                    };
                    items.Add(value);
                }
                else
                {
                    // Ungrouped parameters get an empty GroupGuid instead of null and are indexed
                    // by their place in the structure object's list.
                    var i = structureObject.Parameters.IndexOf(parameter);
                    var value = new SoGenericGroupParametersPosIdx
                    {
                        GuId = $"{structureObject.Id}-{parameter.Parameter.Id}",
                        SoId = structureObject.Id,
                        ParamId = parameter.Parameter.Id,
                        PossIdx = i,
                        GroupGuid = string.Empty
                    };
                    items.Add(value);
                }
            }
        }

        public SoGenericGroupParametersPosIdx GetModel(int id)
        {
            throw new System.NotImplementedException();
        }

        public List<SoGenericGroupParametersPosIdx> GetListFromIds(List<int> ids)
        {
            throw new System.NotImplementedException();
        }
    }
}
