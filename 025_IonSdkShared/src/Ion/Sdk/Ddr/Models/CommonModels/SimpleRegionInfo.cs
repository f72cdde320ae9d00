/*
 * Light region reference, id plus child mask; not a BaseModel, so providers don't list it.
 */
namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class SimpleRegionInfo
    {
        public int Id { get; set; }
        public uint ChildMask { get; set; }
    }
}
