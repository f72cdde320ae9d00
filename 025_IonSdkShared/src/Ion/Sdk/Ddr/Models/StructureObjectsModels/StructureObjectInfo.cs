/*
 * A data model for one structure object. It refers to its naming parameter, its parameters,
 * sub-parameters, parents and area groups by integer ids, and also lists its parents with region
 * data.
 */
using Ion.Sdk.Ddr.Models.Base;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.StructureObjectsModels
{
    public class StructureObjectInfo : Model
    {
        public int ObjectNamingParameterInfoId { get; set; }
        public List<int> ParameterIds { get; set; } = new List<int>();
        public List<int> SubParameterInfoIds { get; set; } = new List<int>();
        /// <summary>
        /// Nothing in this class keeps these ids in step with the StructureObjectId values in
        /// ParentInfoList.
        /// </summary>
        public List<int> ParentIds { get; set; } = new List<int>();
        public List<int> AreaGroupsIds { get; set; } = new List<int>();
        public List<StructureObjectParentInfo> ParentInfoList { get; set; } = new List<StructureObjectParentInfo>();
    }
}
