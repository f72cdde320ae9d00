/*
 * Wraps one string so a list of values can be bound and edited as objects; bound views show its
 * one property under the resource text Name.
 */
using Common.Attributes;
using ResourceDealer.Properties;

namespace Manager.Database
{
    public class StringValue
    {
        private string sValue;
        public StringValue() { }
        public StringValue(string p)
        {
            this.sValue = p;
        }

        [DisplayNameLocalized("Name", typeof(Resources))]
        public string SValue
        {
            get
            {
                return sValue;
            }
            set
            {
                sValue = value;
            }
        }
    }
}
