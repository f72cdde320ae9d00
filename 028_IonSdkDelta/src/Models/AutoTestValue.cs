/*
 * Represents one selectable option with a value, display text and unit; its owner registers a
 * callback, so that calling SetValue makes the owner select this option.
 */
using System;
using Newtonsoft.Json;

namespace Ion.Sdk.Delta.Models
{
    public delegate void SetValueCallBack(AutoTestValue atValue);

    public class AutoTestValue
    {
        [JsonProperty]
        internal string Index { get; private set; }

        public string Value { get; }

        [JsonIgnore]
        public string DisplayValue { get; }

        [JsonIgnore]
        public string Unit { get; }

        [JsonIgnore]
        private SetValueCallBack setValueCallBack;

        /// <summary>
        /// Builds an identity from the contents: index "2", value "10", display "10" and unit "V"
        /// give "2-10-10-V"; ParamBase compares this string rather than references.
        /// </summary>
        internal string GuId { get { return Index + "-" + Value + "-" + DisplayValue + "-" + Unit; } }

        internal void SetSetCallBack(SetValueCallBack valueCallBack) { setValueCallBack = valueCallBack; }

        private AutoTestValue(string index, string value, string unit, string displayValue = null)
        {
            Index = index;
            Value = value;
            DisplayValue = !String.IsNullOrEmpty(displayValue) ? displayValue : value;
            Unit = unit;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Unit))
                return Value.TrimEnd('k', 'm') + " " + Unit;
            return Value;
        }

        public static AutoTestValue CreateNew(string index, string value, string unit, string displayValue = null)
        {
            return new AutoTestValue(index, value, unit, displayValue);
        }

        public void SetValue()
        {
            // SetSetCallBack must run first; otherwise the field is null and this throws.
            setValueCallBack.Invoke(this);
        }
    }
}
