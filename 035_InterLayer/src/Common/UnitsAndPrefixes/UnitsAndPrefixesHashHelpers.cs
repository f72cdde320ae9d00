/*
 * Builds two lazily filled dictionaries that map unit-with-prefix text to a combined unit and
 * prefix, and uses them to parse strings made of a number and a unit. One key joins the prefix and
 * unit coded values; the other joins the prefix coded value and the unit display value. Both are
 * filled from IntLayer.Units and IntLayer.UnitPrefixes the first time either is read while empty.
 * ResetUnitsAndPrefixesHash clears both so the next read rebuilds them after the lists change. The
 * nested UnitAndPrefix here is a separate type from the serializable UnitAndPrefix in the same
 * namespace.
 */
using InterLayer.Common.UnitsAndPrefixes;
using SmartHelpers;
using System.Collections.Generic;
using System.Linq;
namespace InterLayer.Common.UnitsAndPrefixes
{
    public static class UnitsAndPrefixesHashHelpers
    {
        /// <summary>
        /// private collection of units and prefixes
        /// </summary>
        private static Dictionary<string, UnitAndPrefix> _unitAndPrefixesHash = new Dictionary<string, UnitAndPrefix>();
        /// <summary>
        /// Reading either property while its dictionary is empty runs ReloadHash, which fills both;
        /// if the lists yield nothing, the rebuild repeats on every read.
        /// </summary>
        public static Dictionary<string, UnitAndPrefix> UnitAndPrefixesHash
        {
            get
            {
                if (_unitAndPrefixesHash.Count == 0)
                {
                    ReloadHash();
                }
                return UnitsAndPrefixesHashHelpers._unitAndPrefixesHash;
            }
        }

        private static readonly Dictionary<string, UnitAndPrefix> _codedUnitAndPrefixesHash = new Dictionary<string, UnitAndPrefix>();
        public static Dictionary<string, UnitAndPrefix> CodedUnitAndPrefixesHash
        {
            get
            {
                if (_codedUnitAndPrefixesHash.Count == 0)
                {
                    ReloadHash();
                }
                return UnitsAndPrefixesHashHelpers._codedUnitAndPrefixesHash;
            }
        }

        /// <summary>
        /// Combines one unit with one prefix and precomputes both lookup keys.
        /// </summary>
        public class UnitAndPrefix
        {
            public Unit Unit { get; private set; }
            public UnitPrefix Prefix { get; private set; }
            public bool DisplayUnitAndPrefix { get; private set; }
            public string UnitPrefixStr
            {
                get;
                private set;
            }
            public string CodedUnitPrefixStr
            {
                get;
                private set;
            }

            /// <summary>
            /// Keys are built prefix first: prefix code "k" with unit code "V" and display "V"
            /// gives "kV" for both. A unit or prefix with id -1 contributes nothing, so the id -1
            /// prefix leaves only the unit part. Neither argument may be null, since their Id is
            /// read directly.
            /// </summary>
            public UnitAndPrefix(Unit unit, UnitPrefix prefix)
            {
                Unit = unit;
                Prefix = prefix;

                UnitPrefixStr = "";
                if (prefix.Id > -1)
                {
                    UnitPrefixStr += prefix.CodedValue;
                    CodedUnitPrefixStr += prefix.CodedValue;
                }

                if (unit.Id > -1)
                {
                    UnitPrefixStr += unit.CodedValue;
                    CodedUnitPrefixStr += unit.DisplayValue;
                }

            }

            public override string ToString()
            {
                return CodedUnitPrefixStr;
            }
        }

        public class ValueWithUnitAndPrefix
        {
            public double Value { get; private set; }
            public UnitAndPrefix UnitAndPrefix { get; private set; }
            public string Mask { get; private set; }
            /// <summary>
            /// Mask is passed to double.ToString as a numeric format string.
            /// </summary>
            public ValueWithUnitAndPrefix(double value, string mask, Unit unit, UnitPrefix prefix)
            {
                this.Value = value;
                Mask = mask;
                UnitAndPrefix = new UnitAndPrefix(unit, prefix);
            }

            public override string ToString()
            {
                // Value 1.5 with mask "0.00" and key "kV" gives "1.50 kV", with the decimal
                // separator taken from the current culture.
                return Value.ToString(Mask) + " " + UnitAndPrefix.UnitPrefixStr;
            }
            public string ToDisplayString()
            {
                return Value.ToString(Mask) + " " + UnitAndPrefix.CodedUnitPrefixStr;
            }
        }

        /// <summary>
        /// Call after the unit or prefix lists change so that both dictionaries are rebuilt on the
        /// next read.
        /// </summary>
        public static void ResetUnitsAndPrefixesHash()
        {
            _unitAndPrefixesHash.Clear();
            _codedUnitAndPrefixesHash.Clear();
        }

        /// <summary>
        /// Only units with id above -1 are hashed. Units 15 and 28 are paired only with the id -1
        /// prefix, so that prefix must exist for them or the constructor throws on null. Every
        /// other unit is paired with each prefix, including id -1, which adds the bare unit key.
        /// The first entry for a key wins, and later pairs producing the same text are skipped.
        /// </summary>
        private static void ReloadHash()
        {
            foreach (var u in IntLayer.Units.Where(x => x.Id > -1))
            {
                switch (u.Id)
                {
                    case 15:
                    case 28:
                        var h = new UnitAndPrefix(u, IntLayer.UnitPrefixes.GetById(-1));
                        // hash by prefixes
                        if (!_unitAndPrefixesHash.ContainsKey(h.UnitPrefixStr))
                        {
                            _unitAndPrefixesHash.Add(h.UnitPrefixStr, h);
                        }

                        // hash by prefixes
                        if (!_codedUnitAndPrefixesHash.ContainsKey(h.CodedUnitPrefixStr))
                        {
                            _codedUnitAndPrefixesHash.Add(h.CodedUnitPrefixStr, h);
                        }
                        break;

                    default:
                        foreach (var p in IntLayer.UnitPrefixes)
                        {
                            var h1 = new UnitAndPrefix(u, p);

                            // hash by prefixes
                            if (!_unitAndPrefixesHash.ContainsKey(h1.UnitPrefixStr))
                            {
                                _unitAndPrefixesHash.Add(h1.UnitPrefixStr, h1);
                            }

                            // hash by prefixes
                            if (!_codedUnitAndPrefixesHash.ContainsKey(h1.CodedUnitPrefixStr))
                            {
                                _codedUnitAndPrefixesHash.Add(h1.CodedUnitPrefixStr, h1);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Looks up the key made of prefix code and unit code.
        /// </summary>
        public static UnitAndPrefix GetUnitAndPrefix(string prefUnit)
        {
            if (string.IsNullOrEmpty(prefUnit)) return null;
            // Strips a single leading space, so " kV" finds "kV" but "  kV" does not.
            if (prefUnit.StartsWith(" ")) { prefUnit = prefUnit.Substring(1); }

            if (UnitAndPrefixesHash.ContainsKey(prefUnit))
            {
                return UnitAndPrefixesHash[prefUnit];
            }
            return null;
        }

        /// <summary>
        /// Looks up the key made of prefix code and unit display value.
        /// </summary>
        public static UnitAndPrefix GetCodedUnitAndPrefix(string codedPrefUnit)
        {
            if (string.IsNullOrEmpty(codedPrefUnit)) return null;
            if (codedPrefUnit.StartsWith(" ")) { codedPrefUnit = codedPrefUnit.Substring(1); }

            if (CodedUnitAndPrefixesHash.ContainsKey(codedPrefUnit))
            {
                return CodedUnitAndPrefixesHash[codedPrefUnit];
            }
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="textIn"></param>
        /// <param name="value"></param>
        /// <param name="unitAndPrefix"></param>
        /// <returns></returns>
        public static bool TryConvertToDataWithUnit(this string textIn, out double value, out UnitAndPrefix unitAndPrefix)
        {
            // Both outputs are reset first, but if the number parses and the unit lookup fails,
            // value keeps the parsed number while the method returns false.
            value = 0;
            unitAndPrefix = null;

            // The text must be exactly one number and one unit separated by a single space: "1.5
            // kV" passes, while "1.5kV" gives one part and "1.5  kV" gives three, so both fail. A
            // null textIn throws at Trim.
            var sArr = textIn.Trim().Split(' ');
            if (sArr.Count() != 2) return false;

            if (!SmartConverter.TryParseToDouble(sArr[0], out value)) return false;
            unitAndPrefix = GetUnitAndPrefix(sArr[1]);
            if (unitAndPrefix == null) return false;

            return true;
        }

        /// <summary>
        /// Uses the same parsing and coded-value key, then wraps the number, mask, unit and prefix
        /// in a new ValueWithUnitAndPrefix.
        /// </summary>
        public static bool TryConvertToDataWithUnit(this string textIn, string maskIn, out ValueWithUnitAndPrefix valueUnitAndPrefix)
        {
            double value = 0;
            valueUnitAndPrefix = null;

            var sArr = textIn.Trim().Split(' ');
            if (sArr.Count() != 2) return false;

            if (!SmartConverter.TryParseToDouble(sArr[0], out value)) return false;
            var c = GetUnitAndPrefix(sArr[1]);
            if (c == null) return false;

            valueUnitAndPrefix = new ValueWithUnitAndPrefix(value, maskIn, c.Unit, c.Prefix);

            return true;
        }



    }
}
