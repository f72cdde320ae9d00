/*
 * Wraps any value in a Descriptor with a label, an optional description and an initial selection
 * state, allowing fluent calls such as 5.As("Five").
 */
namespace Ion.Tools.Common
{
    public static class DescriptorExtensions
    {
        public static IDescriptor<TValue> As<TValue>(this TValue value, string label, string description = null, bool isSelected = false)
        {
            return new Descriptor<TValue>(value, label, description) { IsSelected = isSelected };
        }
    }
}
