/*
 * Root of every provider model; Id is what GetModel and GetListFromIds match on.
 */
namespace Ion.Sdk.Ddr.Models.Base
{
    public abstract class BaseModel : IBaseModel
    {
        public int Id { get; set; }
    }
}
