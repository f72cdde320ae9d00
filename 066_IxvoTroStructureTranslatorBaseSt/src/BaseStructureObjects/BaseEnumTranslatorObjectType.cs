namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    /// <summary>
    /// The Type of the BaseStructurerObject.
    /// </summary>
    public enum BaseEnumTranslatorObjectType
    {
        /// <summary>
        /// Result object type.
        /// </summary>
        Result = 1,

        /// <summary>
        /// Limit object type.
        /// </summary>
        Limit = 2,

        /// <summary>
        /// Measurement Parameter object type.
        /// </summary>
        MeasurementParameter = 3,

        /// <summary>
        /// Structure Parameter object type.
        /// </summary>
        StructureParameter = 4,

        /// <summary>
        /// Status object type.
        /// </summary>
        Status = 5,

        /// <summary>
        /// General Status object type.
        /// </summary>
        GeneralStatus = 7,

        /// <summary>
        /// Any Holder object type.
        /// </summary>
        Holder = 8,

        /// <summary>
        /// Inspection custom value object type.
        /// </summary>
        BaseEnumTranslatorObjectTypeCustomValue = 6,

        // The names the callers use for the same types.
        BaseEnumTranslatorObjectTypeResult = Result,
        EnumResult = Result,
        BaseEnumTranslatorObjectTypeParameter = MeasurementParameter,
        EnumParameterValue = MeasurementParameter,
        BaseEnumTranslatorObjectTypeStatus = Status,
        EnumCommon = Status,
    }
}
