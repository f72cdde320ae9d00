namespace Ion.Tools.Common
{
    /// <summary>
    /// An object that carries a Context bag.
    /// </summary>
    public interface IContextualObject
    {
        Context Context { get; }
    }
}
