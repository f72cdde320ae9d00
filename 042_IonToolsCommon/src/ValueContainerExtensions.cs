/*
 * Reads the container's Value through a fluent call.
 */
namespace Ion.Tools.Common
{
    public static class ValueContainerExtensions
    {
        public static TValue Get<TValue>(this IValueContainer<TValue> container)
        {
            return container.Value;
        }
    }
}
