/*
 * Holds a value part and a unit string checked against the units lookup, writes them back as one
 * text, and supports custom serialization of the two strings. A unit is kept only when the lookup
 * finds it, so after the main constructor PrefixAndUnit and BaseUnitAndPrefix are either both set
 * or both null.
 */
using System;
using System.Runtime.Serialization;
using InterLayer.Common.UnitsAndPrefixes;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon
{
    [Serializable]
    public class TrDataValueWithUnit : ISerializable
    {
        public string Value { get; protected set; }
        
        public string PrefixAndUnit { get; protected set; }
        
        public UnitsAndPrefixesHashHelpers.UnitAndPrefix BaseUnitAndPrefix { get; protected set; }

        /// <summary>
        /// Reads back the Value and PrefixAndUnit entries under the names GetObjectData uses.
        /// </summary>
        public TrDataValueWithUnit(SerializationInfo info, StreamingContext context)
        {
            Value = (string)info.GetValue("Value", typeof(string));
            PrefixAndUnit = (string)info.GetValue("PrefixAndUnit", typeof(string));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="prefixAndUnit"></param>
        public TrDataValueWithUnit(string value, string prefixAndUnit)
        {
            // value must not be null; it is trimmed before it is stored.
            Value = value.Trim();
            if (!string.IsNullOrEmpty(prefixAndUnit))
            {
                var unitPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(prefixAndUnit);
                if (unitPrefix != null)
                {
                    BaseUnitAndPrefix = unitPrefix;
                    PrefixAndUnit = prefixAndUnit;
                }
            }
        }

        public string GetCombinedToString()
        {
            // A space separates value and unit: "12.5" and "mA" give "12.5 mA"; without a unit
            // only the value is returned.
            return string.Format("{0}{1}", Value,PrefixAndUnit!=null?" "+PrefixAndUnit:string.Empty);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("info");

            info.AddValue("Version", "1");
            info.AddValue("Value", Value);
            info.AddValue("PrefixAndUnit",PrefixAndUnit);
            if (BaseUnitAndPrefix == null)
            {
                info.AddValue("BaseUnitAndPrefix",null);
            }
            

        }
    }
}
