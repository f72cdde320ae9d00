/*
 * Builds SDK StructureObjectInfo models from the shared IntLayer.StructureObjects, turning each
 * object's links into Id lists. LoadList appends all objects, GetModel returns the first match or
 * null, and GetListFromIds filters and stops once enough have been found. ConvertToModel collects
 * the naming parameter, the parents with their regions, the area groups and the direct parameters.
 * Through the recursive FindStructureObjectSubParameters, it also collects every structure
 * parameter reachable through parameter values.
 */
namespace InterLayer.DdrLoader.Repositories.StructureObjects
{
    using System.Collections.Generic;
    using System.Linq;
    using Ion.Sdk.Ddr.Models.StructureObjectsModels;
    using global::InterLayer.BaseClasses.Formulas;
    using global::InterLayer.DdrLoader.Interfaces;
    using global::InterLayer.DBParameters.DataSets.StructureParameters;
    using global::InterLayer.DBParameters.DataSets.StructureObjects;
    using global::InterLayer.Common.CommonSimpleNodes;
    using global::InterLayer.DdrLoader.Extensions;

    public class StructureObjectInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo> items)
        {
            foreach (StructureObject obj in IntLayer.StructureObjects)
            {
                items.Add(ConvertToModel(obj));
            }
        }

        public Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo GetModel(int id)
        {
            foreach (StructureObject obj in IntLayer.StructureObjects)
            {
                if (obj.Id == id)
                {
                    return ConvertToModel(obj);
                }
            }

            return null;
        }

        public List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo> StructureObjects = new List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo>();
            foreach (StructureObject obj in IntLayer.StructureObjects)
            {
                if (ids.Contains(obj.Id))
                {
                    StructureObjects.Add(ConvertToModel(obj));
                }
                // Early return once the result count equals ids.Count; results follow source
                // order, not the order of ids.
                if (StructureObjects.Count == ids.Count)
                {
                    return StructureObjects;
                }
            }

            return StructureObjects;
        }

        private Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo ConvertToModel(StructureObject obj)
        {
            Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo StructureObject = new Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureObjectInfo
            {
                Id = obj.Id,
                Name = obj.Name,
                IsObsolete = obj.IsObsolete
            };

            // -1 marks an object that has no naming parameter.
            if (obj.ObjectNamingParameter != null)
            {
                StructureObject.ObjectNamingParameterInfoId = obj.ObjectNamingParameter.Id;
            }
            else
                StructureObject.ObjectNamingParameterInfoId = -1;

            // Each parent's BaseObject Id is added both to ParentIds and to a parent info that
            // also carries that link's regions. Both entries are added in the same iteration, so
            // the two lists line up by index.
            foreach (ParentNode obj_parent in obj.Parents)
            {
                StructureObject.ParentIds.Add(obj_parent.BaseObject.Id);
                StructureObjectParentInfo oi = new StructureObjectParentInfo 
                    {
                        StructureObjectId = obj_parent.BaseObject.Id,
                    };
                oi.RegionInfoList.AddRange(SimpleRegionExtensions.ConvertToSimpleRegions(obj_parent.InRegions));
                StructureObject.ParentInfoList.Add(oi);
            }

            foreach (global::InterLayer.AreaGroups.AreaGroup areaGroup in obj.AreaGroups)
            {
                StructureObject.AreaGroupsIds.Add(areaGroup.Id);
            }

            // One list is shared across all direct parameters, so a sub-parameter reachable from
            // several of them is recorded only once. Direct parameter Ids go to ParameterIds
            // without that de-duplication.
            List<global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter> SubParameters = new List<global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter>();
            foreach (DataBaseBaseObjectParameter obj_parameter in obj.Parameters)
            {
                StructureObject.ParameterIds.Add(obj_parameter.Parameter.Id);
                FindStructureObjectSubParameters(obj_parameter.Parameter, SubParameters);
            }

            foreach (global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter item in SubParameters)
            {
                StructureObject.SubParameterInfoIds.Add(item.Id);
            }

            return StructureObject;
        }

        /// <summary>
        /// Depth-first walk over the values of first. Each value whose child type is
        /// DataBaseParameter and whose child is a StructureParameter is added and then explored.
        /// The Contains check removes duplicates and also ends cycles: for A to B, B to C, C to B,
        /// the list becomes [B, C]. first itself is added only if some value leads back to it, and
        /// children that are not StructureParameter are skipped.
        /// </summary>
        public static void FindStructureObjectSubParameters(StructureParameter first, List<StructureParameter> list)
        {
            foreach (SimpleNode secondSimpleNode in first.Values)
            {
                if (secondSimpleNode.DataParameterChildType == ParameterChildType.DataBaseParameter)
                {
                    StructureParameter parameter = secondSimpleNode.DataParameterChild as StructureParameter;

                    if ((parameter != null) && !list.Contains(parameter))
                    {
                        list.Add(parameter);

                        FindStructureObjectSubParameters(parameter, list);
                    }
                }
            }
        }
    }
}
