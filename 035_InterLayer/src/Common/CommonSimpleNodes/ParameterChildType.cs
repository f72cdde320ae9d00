namespace InterLayer.Common.CommonSimpleNodes
{
    public enum ParameterChildType
    {
        /// <summary>
        /// Null is the default first member, with value 0.
        /// </summary>
        Null,
        DataBaseParameter,
        WizardParameter,
        MeasurementParameter,
        FuseType,
        Measurement,
        MeasurementResultHolder,
        DataBaseAttributes,
        Structure_parameter,
        Reference_button_AND_Reference_checkButton,
    }
}
