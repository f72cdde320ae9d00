/*
 * Generic holder exposing one settable definition object of type T.
 */
namespace Manager.Database.Interfaces
{
    public interface IDefinitionBlock<T>
    {
        T ObjectDefinition { get; set; }
    }
}
