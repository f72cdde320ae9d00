/*
 * A group keyed by a GuId string besides Id; the base DataProvider's GuId lookups throw
 * NotSupportedException unless overridden.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class SoGenericGroupInfo : BaseModel
    {
        public string GuId { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
    }
}
