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
        /// <summary>
        /// A value that opens no child parameter of its own (its editor is a reference button or
        /// check button).
        /// </summary>
        Reference_button_AND_Reference_checkButton,
        // the names the project window and the parameter editor use for the same kinds
        Structure_parameter = DataBaseParameter,
        fuse_ampere = FuseType,
    }
}
