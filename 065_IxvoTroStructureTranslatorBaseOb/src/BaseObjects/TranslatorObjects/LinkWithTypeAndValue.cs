namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects
{
    /// <summary>
    /// Where the value of one record field goes (a parameter, limit, result, status ... by id) and
    /// how the raw text is cleaned first.
    /// </summary>
    public class LinkWithTypeAndValue
    {
        public int LinkedObjectId { get; }
        public FunctObjectParamType LinkedObjectType { get; }
        public FunctObjectParamType? SubLinkedObjectType { get; set; }
        /// <summary>
        /// The raw text of the field, once a record has been read into it.
        /// </summary>
        public string Value { get; set; }
        public bool RawValueNeedsToBeTranslated { get; set; }
        public bool RawValueDecodingValueWithUnit { get; set; }
        public int? TrimOnEndNumberOfChars { get; set; }
        public string TrimOnEndString { get; set; }
        public string PrefixEnding { get; set; }
        public string UnitEnding { get; set; }
        public int? HolderReference { get; set; }
        public int HolderReferenceLeftOffset { get; set; }
        public string StructureShemaHolder { get; set; }

        public LinkWithTypeAndValue(int linkedObjectId, FunctObjectParamType linkedObjectType)
        {
            LinkedObjectId = linkedObjectId;
            LinkedObjectType = linkedObjectType;
        }

        public LinkWithTypeAndValue Clone()
        {
            return (LinkWithTypeAndValue)MemberwiseClone();
        }
    }
}
