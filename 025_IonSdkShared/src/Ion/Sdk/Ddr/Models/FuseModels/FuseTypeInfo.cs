/*
 * A fuse type with a value type id and its unit as text.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.FuseModels
{
    public class FuseTypeInfo : Model
    {
        public int ValueTypeId { get; set; }
        public string Unit { get; set; }
    }
}
