/*
 * Pairs a display Text with a generic Value, and Init overwrites both on an existing instance.
 */
namespace InterLayer.Common
{
    public class DropDownTextVal<TVal>
    {
        public string Text { get; set; }
        public TVal Value { get; set; }

        public DropDownTextVal()
        {

        }
        public DropDownTextVal(string text, TVal val)
        {
            Text = text;
            Value = val;
        }

        public void Init(string text, TVal val)
        {
            Text = text;
            Value = val;
        }

        /// <summary>
        /// The returned names match the Value and Text properties exactly and must change together
        /// with them.
        /// </summary>
        public static string GetValueMember()
        {
            return "Value";
        }
        public static string GetDisplayMember()
        {
            return "Text";
        }
    }
}
