/*
 * Covariant (out T) contract for a special shallow copy returning T.
 */
namespace InterLayer.BaseClasses
{
    public interface ISpecialShalowCopies<out T>
    {
        T SpecialShalowCopy();
    }
}
