/*
 * Each row ties SoId and ParamId to position PossIdx and to a group through the GuId string
 * GroupGuid, while also having its own GuId.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class SoGenericGroupParametersPosIdx : BaseModel
    {
        public string GuId { get; set; }
        public int SoId { get; set; }
        public int ParamId { get; set; }
        public int PossIdx { get; set; }
        public string GroupGuid { get; set; }
    }
}
