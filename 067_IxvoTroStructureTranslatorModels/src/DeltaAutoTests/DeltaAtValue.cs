using System;

namespace IxvoTro.StructureTranslator.Models.DeltaAutoTests
{
    /// <summary>
    /// One selectable value of a parameter or limit.
    /// </summary>
    public class DeltaAtValue
    {
        public string Index { get; }
        public string Value { get; }
        public string DisplayValue { get; }
        public string Unit { get; }

        /// <summary>
        /// Two values are the same when index, value, display text and unit all match.
        /// </summary>
        public string GuId => Index + "-" + Value + "-" + DisplayValue + "-" + Unit;

        private DeltaAtValue(string index, string value, string unit, string displayValue)
        {
            Index = index;
            Value = value;
            DisplayValue = !String.IsNullOrEmpty(displayValue) ? displayValue : value;
            Unit = unit;
        }

        public static DeltaAtValue CreateNew(string index, string value, string unit, string displayValue = null)
        {
            return new DeltaAtValue(index, value, unit, displayValue);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Unit) ? Value : Value + " " + Unit;
        }
    }
}
