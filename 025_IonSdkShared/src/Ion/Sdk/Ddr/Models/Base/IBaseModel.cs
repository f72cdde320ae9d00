namespace Ion.Sdk.Ddr.Models.Base
{
    /// <summary>
    /// Anything a data provider hands out by id.
    /// </summary>
    public interface IBaseModel
    {
        int Id { get; set; }
    }
}
