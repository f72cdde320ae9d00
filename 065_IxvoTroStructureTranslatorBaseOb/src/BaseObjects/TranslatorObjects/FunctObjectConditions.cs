using System;
using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects
{
    /// <summary>
    /// Takes a function object only when the field TargetId (SubTargetId) compares, by
    /// ConditionSign, to ConditionValue read as ConditionValueType.
    /// </summary>
    public class Condition
    {
        public int TargetId { get; set; }
        public int? SubTargetId { get; set; }
        public string ConditionValue { get; set; }
        public Type ConditionValueType { get; set; }
        public string ConditionSign { get; set; }
    }

    /// <summary>
    /// A master region and the mask of its child regions.
    /// </summary>
    public class IntRegion
    {
        public int MasterRegion { get; set; }
        public int ChildRegionMask { get; set; }
    }

    /// <summary>
    /// The patterns, in order, that pick the value out of the field.
    /// </summary>
    public class PatternExtractCondition
    {
        public List<string> ConnditionPaterns { get; }

        public PatternExtractCondition(IEnumerable<string> patterns)
        {
            ConnditionPaterns = new List<string>(patterns);
        }
    }

    /// <summary>
    /// Splits the field by SplittingString and takes the part at ArrayPossitionValue, then cuts
    /// characters from its ends.
    /// </summary>
    public class SplittingCondition
    {
        public string SplittingString { get; set; }
        public bool TrimData { get; set; }
        public bool KeepSplittingString { get; set; }
        public int ArrayPossitionValue { get; set; }
        public int? UseOnlyLeftChars { get; set; }
        public int? UseOnlyRightChars { get; set; }
        public int? RemoveLeftChars { get; set; }
        public int? RemoveRightChars { get; set; }
    }

    /// <summary>
    /// Maps an instrument's enum text to the id of an attribute of the linked parameter.
    /// </summary>
    public class EnumToAttributeValue
    {
        public string OldEnumSource { get; set; }
        public int NewAttributeIdTarget { get; set; }
        public int LinkingParameterId { get; set; }
    }
}
