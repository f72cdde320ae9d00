namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects
{
    /// <summary>
    /// What a function object or a link of it stands for in the program's measurement.
    /// </summary>
    public enum FunctObjectParamType
    {
        Parameter,
        Limit,
        Measurement,
        Status,
        Holder,
        PointerReference,
        ValuesPointer,
        Graph,
        MeasurementInternal,
        MeasurementParameter,
        MeasurementLimit,
        MeasurementResult,
        MeasurementStatusCode,
        InspectionResult,
        InspectionCustomValue,
        Security
    }
}
