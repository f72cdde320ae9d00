/*
 * Pairs an Id of type T with a string Value.
 */
namespace IxvoTro.StructureTranslator.Models.IdValues
{
    public abstract class BaseIdValue<T>
    {
        public T Id { get; set; }
        public string Value { get; set; }
    }
}
