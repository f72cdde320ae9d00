/*
 * Keeps one raw text value and, when decoding is on, splits it into a value part and a trailing
 * unit. The constructor reads the trailing letters with getPossibleUnitAndValue and keeps them as
 * a unit only if the units lookup knows them. It stores the split in DataValueWithUnit, which
 * GetValueWithUnit reads and CloneRaw rebuilds.
 */
using System;
using InterLayer.Common.UnitsAndPrefixes;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon
{
    [Serializable]
    public class TrDataValue
    {
        public string Value { get; protected set; }

        public TrDataValueWithUnit DataValueWithUnit { get; protected set; }

        /// <summary>
        /// Remembered so that CloneRaw decodes the copy the same way; the copy gets its own
        /// DataValueWithUnit, built again from Value.
        /// </summary>
        private readonly bool _decodedWithValue;

        public TrDataValue()
        {
        }

        public TrDataValue(string val, bool decodeValueWithUnit = true)
        {
            Value = val;
            _decodedWithValue = decodeValueWithUnit;
            if (decodeValueWithUnit)
            {
                TrDataValueWithUnit dataValueWithUnit = getDataValueWithUnit(val);
                if (dataValueWithUnit != null)
                {
                    DataValueWithUnit = dataValueWithUnit;
                }
            }
            
        }

        public string GetValueWithUnit()
        {
            string result = "";

            result = Value;
            if (DataValueWithUnit!=null)
            {
                result = DataValueWithUnit.GetCombinedToString();
            }
            return result;
        }

        
        private static TrDataValueWithUnit getDataValueWithUnit(string value)
        {
            // Null or empty text gives no unit object; any other text, even whitespace, gives one.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            string unit = getPossibleUnitAndValue(value.Trim());
            string val;
            if (!string.IsNullOrEmpty(unit) && UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(unit) != null)
            {
                // Known trailing letters are cut off the number, e.g. "12.5mA" gives value "12.5"
                // and unit "mA"; any other trailing word stays in the value.
                val = value.Trim().Substring(0, value.Trim().Length-unit.Trim().Length);
            }
            else
            {
                val = value.Trim();
            }
            // An unknown suffix is still passed on, but TrDataValueWithUnit looks it up again and
            // drops it, so "10 abc" keeps Value "10 abc" with no unit.
            return new TrDataValueWithUnit( val,  unit);
            

        }


        private static string getPossibleUnitAndValue(string dataIn)
        {
            if (string.IsNullOrEmpty(dataIn))
            {
                return "";
            }
            string result = "";
            // Scans from the end while characters are letters: "12.5 mA" gives "mA", "12.5" gives
            // "", and text made only of letters runs past the start and returns null.
            for (int i = dataIn.Length-1; i >=0  ; i--)
            {
                char currentChar = dataIn.ToCharArray()[i];
                if (char.IsLetter(currentChar))
                {
                    result = currentChar+result;
                }
                else
                {
                    return result;
                }
            }

            return null;
        }

        public TrDataValue CloneRaw()
        {
            return new TrDataValue(Value, _decodedWithValue);
        }
    }
}
