namespace Ion.Sdk.Ddr.Models.Base
{
    /// <summary>
    /// A model that belongs to a parent model, such as a value of a parameter.
    /// </summary>
    public interface IChildObject
    {
        int? ParentId { get; }
    }
}
