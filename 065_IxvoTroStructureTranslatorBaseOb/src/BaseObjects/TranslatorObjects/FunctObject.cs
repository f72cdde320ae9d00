using System.Collections.Generic;
using System.Linq;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects
{
    /// <summary>
    /// One field (Param, by its index; "-1" for a sub-function) of an instrument's measurement
    /// record and where its value goes.
    /// </summary>
    public class FunctObject
    {
        public string ParamIndex { get; }
        /// <summary>
        /// The digit of the field the value is in, where the field packs several; null for all of it.
        /// </summary>
        public int? DigitIndex { get; set; }
        public FunctObjectParamType ParamType { get; set; }
        public string ParameterCapture { get; set; }
        public string ParameterUnit { get; set; }
        public string ParamQuantity { get; set; }
        public List<Condition> Conditions { get; private set; } = new List<Condition>();
        public List<IntRegion> ConditionRegions { get; private set; } = new List<IntRegion>();
        public List<PatternExtractCondition> PatternExtractConditions { get; private set; } = new List<PatternExtractCondition>();
        public List<SplittingCondition> SplittingConditions { get; private set; } = new List<SplittingCondition>();
        public List<LinkWithTypeAndValue> Links { get; private set; } = new List<LinkWithTypeAndValue>();
        public List<EnumToAttributeValue> EnumsToAttributes { get; private set; } = new List<EnumToAttributeValue>();

        public FunctObject(string paramIndex)
        {
            ParamIndex = paramIndex;
        }

        /// <summary>
        /// A copy with its own lists (the items in them are shared).
        /// </summary>
        public FunctObject CloneRaw()
        {
            var clone = (FunctObject)MemberwiseClone();
            clone.Conditions = Conditions.ToList();
            clone.ConditionRegions = ConditionRegions.ToList();
            clone.PatternExtractConditions = PatternExtractConditions.ToList();
            clone.SplittingConditions = SplittingConditions.ToList();
            clone.Links = Links.ToList();
            clone.EnumsToAttributes = EnumsToAttributes.ToList();
            return clone;
        }
    }
}
