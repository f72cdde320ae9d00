using System.Collections.Generic;

namespace Manager.Util
{
    /// <summary>
    /// A value shown to the user by its Caption and stored by its Name.
    /// </summary>
    public class CaptionNamePair
    {
        public CaptionNamePair(string caption, string name)
        {
            Caption = caption;
            Name = name;
        }

        public string Caption { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Shown unless hidden, as attributes are (MvvValue.SetAttributeVisible).
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Lists and combo boxes that display the pair show its caption.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }
    }

    public class CaptionNamePairCollection : List<CaptionNamePair>
    {
        /// <summary>
        /// Empties the collection.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }
    }

    /// <summary>
    /// A caption with any object behind it, for example a parsed date shown in its short form.
    /// </summary>
    public class CaptionObjectPair
    {
        public CaptionObjectPair()
        {
        }

        public CaptionObjectPair(string caption, object value)
        {
            Caption = caption;
            Value = value;
        }

        public string Caption { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class CaptionValuePair<T>
    {
        public CaptionValuePair(string caption, T value)
        {
            Caption = caption;
            Value = value;
        }

        public string Caption { get; set; }

        public T Value { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class NameValuePair
    {
        public NameValuePair(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
