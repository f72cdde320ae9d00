/*
 * Describes list items: a Descriptor holds a fixed value, label and optional description, plus a
 * selection flag that the list can change. Its covariant interfaces let, for example, a
 * Descriptor<string> be used where an IDescriptor<object> is expected.
 */
namespace Ion.Tools.Common
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }

    public interface IValueContainer<out TValue>
    {
        TValue Value { get; }
    }

    /// <summary>
    /// A value with the label and description that a list shows for it.
    /// </summary>
    public interface IDescriptor<out TValue> : IValueContainer<TValue>, ISelectable
    {
        string Label { get; }

        string Description { get; }
    }

    public class Descriptor<TValue> : IDescriptor<TValue>
    {
        public Descriptor(TValue value, string label, string description = null)
        {
            Value = value;
            Label = label;
            Description = description;
        }

        public TValue Value { get; }

        public string Label { get; }

        public string Description { get; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// The label is the text a control shows when it lists the object itself.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }
    }
}
