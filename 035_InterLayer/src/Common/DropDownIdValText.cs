/*
 * Holds a generic Id, ValueMember and DisplayMember, set through the constructor or reset in place
 * through Init, and exposes the two member property names as strings.
 */
namespace InterLayer.Common
{
    public class DropDownIdValText<Tid, Tval, Ttext>
    {
        public Tid Id { get; set; }
        public Tval ValueMember { get; set; }
        public Ttext DisplayMember { get; set; }

        public DropDownIdValText()
        {

        }
        public DropDownIdValText(Tid id, Tval val, Ttext text)
        {
            Id = id;
            ValueMember = val;
            DisplayMember = text;
        }

        public void Init(Tid id, Tval val, Ttext text)
        {
            Id = id;
            ValueMember = val;
            DisplayMember = text;
        }

        /// <summary>
        /// These strings must stay equal to the property names, since renaming DisplayMember or
        /// ValueMember would leave any lookup by these names pointing at nothing.
        /// </summary>
        public static string GetDisplayMember()
        {
            return "DisplayMember";
        }
        public static string GetValueMember()
        {
            return "ValueMember";
        }
    }
}
