namespace Ion.Sdk.Ddr.Models.Base
{
    /// <summary>
    /// A named model that translations are kept for.
    /// </summary>
    public interface IModel : IBaseModel
    {
        string Name { get; set; }
    }
}
