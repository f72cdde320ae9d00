namespace Ion.Sdk.Ddr.Interfaces.Services.Logic.Base
{
    /// <summary>
    /// Marks a model type whose list a cache also keeps keyed by id.
    /// </summary>
    public interface ILargeModelToDict
    {
    }
}
