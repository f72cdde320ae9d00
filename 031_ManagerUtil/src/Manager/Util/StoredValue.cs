using System;
using System.Globalization;
using System.Text.RegularExpressions;
using InterLayer.Common.UnitsAndPrefixes;

namespace Manager.Util
{
    /// <summary>
    /// A value as the project files store it: a number with an optional prefixed unit, e.g.
    /// "1.5 kOhm" (stored form, invariant culture, unit by its codes) or "1.5 kΩ" (display form),
    /// or any other text. Numbers are kept as decimals as written, so "1.50" stays "1.50".
    /// </summary>
    [Serializable]
    public class StoredValue
    {
        /// <summary>
        /// A number, then optional spaces, then the rest as the unit: "1.5 kOhm", "1.5kΩ", "-2E3 V".
        /// </summary>
        private static readonly Regex numberAndUnit =
            new Regex(@"^\s*([-+]?(?:\d+(?:[.,]\d*)?|[.,]\d+)(?:[eE][-+]?\d+)?)\s*(.*?)\s*$");

        /// <summary>
        /// A comparison sign before the number, as instruments write results out of their range:
        /// ">199.9 MOhm", "<0.01 Ohm".
        /// </summary>
        private static readonly Regex symbolPrefix = new Regex(@"^\s*([<>≤≥]=?)\s*");

        public StoredValue(string value)
        {
            Value = value;
            Parse(value);
        }

        /// <summary>
        /// value is written in the default prefix of unitAndPrefix, e.g. 10 with "A" and default
        /// prefix "m" gives "10 mA".
        /// </summary>
        public StoredValue(object value, UnitAndPrefix unitAndPrefix)
            : this(Convert.ToString(value, CultureInfo.InvariantCulture))
        {
            if (IsFloat && UnitPrefix == null && unitAndPrefix != null)
            {
                UnitPrefix = ToHashUnitAndPrefix(unitAndPrefix);
            }
        }

        /// <summary>
        /// baseValue is in the unit without prefix and is shown in the given prefix, e.g. 0.006
        /// with "mA" gives "6 mA". With no unit the value is a bare number.
        /// </summary>
        public StoredValue(decimal baseValue, UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix)
        {
            IsFloat = true;
            UnitPrefix = unitAndPrefix;
            FloatValue = baseValue / Factor(unitAndPrefix);
            Value = ToString();
        }

        /// <summary>
        /// The text the value was made from.
        /// </summary>
        public string Value { get; private set; }

        public bool IsFloat { get; private set; }

        /// <summary>
        /// The comparison sign before the number, e.g. ">" for ">199.9 MOhm"; empty when there is
        /// none. A value with a sign stays text (IsFloat is false), but its number and unit are
        /// read into FloatValue and UnitPrefix.
        /// </summary>
        public string Symbol { get; private set; } = string.Empty;

        /// <summary>
        /// The number as written, in the prefix of UnitPrefix.
        /// </summary>
        public decimal FloatValue { get; private set; }

        /// <summary>
        /// Null for a bare number. Setting it relabels the number without converting it.
        /// </summary>
        public UnitsAndPrefixesHashHelpers.UnitAndPrefix UnitPrefix { get; set; }

        /// <summary>
        /// The number in the unit without prefix, e.g. 1500 for "1.5 kOhm".
        /// </summary>
        public decimal ToBaseNumberValue()
        {
            return FloatValue * Factor(UnitPrefix);
        }

        /// <summary>
        /// The same amount in another prefix of the unit, e.g. "0.006 A" to "mA" gives "6 mA". Text
        /// values and a null target come back unchanged.
        /// </summary>
        public StoredValue ConvertToNewPrefix(UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix)
        {
            if (!IsFloat || unitAndPrefix == null)
            {
                return this;
            }

            return new StoredValue(ToBaseNumberValue(), unitAndPrefix);
        }

        public StoredValue ConvertToNewPrefix(UnitAndPrefix unitAndPrefix)
        {
            return ConvertToNewPrefix(ToHashUnitAndPrefix(unitAndPrefix));
        }

        /// <summary>
        /// The product of the base values, e.g. 2 mA × 3 gives 0.006.
        /// </summary>
        public static decimal operator *(StoredValue value1, StoredValue value2)
        {
            return value1.ToBaseNumberValue() * value2.ToBaseNumberValue();
        }

        public static decimal operator /(StoredValue value1, StoredValue value2)
        {
            return value1.ToBaseNumberValue() / value2.ToBaseNumberValue();
        }

        /// <summary>
        /// The stored form: invariant number and the unit's codes, e.g. "1.5 kOhm"; text values as
        /// given.
        /// </summary>
        public override string ToString()
        {
            return ToString(CultureInfo.InvariantCulture, false);
        }

        public string ToString(bool displayUnit)
        {
            return ToString(CultureInfo.InvariantCulture, displayUnit);
        }

        public string ToString(CultureInfo culture)
        {
            return ToString(culture, false);
        }

        /// <summary>
        /// The number in the given culture; displayUnit shows the unit's symbol ("kΩ") instead of
        /// its codes ("kOhm").
        /// </summary>
        public string ToString(CultureInfo culture, bool displayUnit)
        {
            if (!IsFloat)
            {
                return Value;
            }

            string number = FloatValue.ToString(culture);
            string unit = UnitPrefix == null ? null : (displayUnit ? UnitPrefix.CodedUnitPrefixStr : UnitPrefix.UnitPrefixStr);
            return string.IsNullOrEmpty(unit) ? number : number + " " + unit;
        }

        /// <summary>
        /// The invariant number alone, e.g. "1.5" for "1.5 kOhm".
        /// </summary>
        public string ToNumberString()
        {
            return IsFloat ? FloatValue.ToString(CultureInfo.InvariantCulture) : Value;
        }

        public string ToStringWithoutUnit()
        {
            return ToNumberString();
        }

        /// <summary>
        /// The number alone, in the current culture when currentCulture is set.
        /// </summary>
        public string ToStringWithoutPrefUnit(bool currentCulture)
        {
            if (!IsFloat)
            {
                return Value;
            }

            return FloatValue.ToString(currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The invariant number without the sign, prefix and unit: "199.9" for ">199.9 MOhm".
        /// Other text comes back unchanged.
        /// </summary>
        public string ToStringWithoutSymbolPrefUnit()
        {
            if (Symbol.Length == 0)
            {
                return ToStringWithoutPrefUnit(false);
            }

            return FloatValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A stored value in display form for the culture; other text unchanged.
        /// </summary>
        public static string Format(string value, CultureInfo culture)
        {
            return new StoredValue(value).ToString(culture, true);
        }

        /// <summary>
        /// resultNew / resultOld on base values; NaN when either is not a number or both are zero.
        /// </summary>
        public static double CalculateRatio(string resultNew, string resultOld)
        {
            StoredValue valueNew = new StoredValue(resultNew);
            StoredValue valueOld = new StoredValue(resultOld);
            if (!valueNew.IsFloat || !valueOld.IsFloat)
            {
                return double.NaN;
            }

            return (double)valueNew.ToBaseNumberValue() / (double)valueOld.ToBaseNumberValue();
        }

        /// <summary>
        /// The larger of two values by base value. A value that is not a number loses against one
        /// that is; two texts give the first.
        /// </summary>
        public static StoredValue GetMaxStoredValue(string value1, string value2)
        {
            return Pick(value1, value2, true);
        }

        public static StoredValue GetMinStoredValue(string value1, string value2)
        {
            return Pick(value1, value2, false);
        }

        private static StoredValue Pick(string value1, string value2, bool max)
        {
            StoredValue first = new StoredValue(value1);
            StoredValue second = new StoredValue(value2);

            if (!second.IsFloat)
            {
                return first.IsFloat || string.IsNullOrEmpty(value2) ? first : (string.IsNullOrEmpty(value1) ? second : first);
            }

            if (!first.IsFloat)
            {
                return second;
            }

            bool secondIsGreater = second.ToBaseNumberValue() > first.ToBaseNumberValue();
            return secondIsGreater == max ? second : first;
        }

        private void Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            Match symbol = symbolPrefix.Match(text);
            if (symbol.Success)
            {
                StoredValue rest = new StoredValue(text.Substring(symbol.Length));
                if (rest.IsFloat)
                {
                    Symbol = symbol.Groups[1].Value;
                    FloatValue = rest.FloatValue;
                    UnitPrefix = rest.UnitPrefix;
                }
                return;
            }

            Match match = numberAndUnit.Match(text);
            if (!match.Success)
            {
                return;
            }

            decimal number;
            if (!TryParseNumber(match.Groups[1].Value, out number))
            {
                return;
            }

            string unit = match.Groups[2].Value;
            UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix = null;
            if (unit.Length > 0)
            {
                unitAndPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(unit) ?? UnitsAndPrefixesHashHelpers.GetCodedUnitAndPrefix(unit);
                if (unitAndPrefix == null)
                {
                    // "3 apples" is text, not a number.
                    return;
                }
            }

            IsFloat = true;
            FloatValue = number;
            UnitPrefix = unitAndPrefix;
        }

        /// <summary>
        /// '.' or ',' as the decimal point, exponent allowed.
        /// </summary>
        private static bool TryParseNumber(string text, out decimal number)
        {
            string invariant = text.Replace(',', '.');
            if (decimal.TryParse(invariant, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return true;
            }

            double d;
            if (double.TryParse(invariant, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && !double.IsInfinity(d) && Math.Abs(d) < (double)decimal.MaxValue)
            {
                number = (decimal)d;
                return true;
            }

            return false;
        }

        private static decimal Factor(UnitsAndPrefixesHashHelpers.UnitAndPrefix unitAndPrefix)
        {
            if (unitAndPrefix?.Prefix == null || unitAndPrefix.Prefix.Id < 0 || unitAndPrefix.Prefix.Factor == 0)
            {
                return 1m;
            }

            return (decimal)unitAndPrefix.Prefix.Factor;
        }

        private static UnitsAndPrefixesHashHelpers.UnitAndPrefix ToHashUnitAndPrefix(UnitAndPrefix unitAndPrefix)
        {
            if (unitAndPrefix?.Unit == null)
            {
                return null;
            }

            return UnitsAndPrefixesHashHelpers.GetUnitAndPrefix((unitAndPrefix.DefaultPrefix?.CodedValue ?? string.Empty) + unitAndPrefix.Unit.CodedValue);
        }
    }
}
