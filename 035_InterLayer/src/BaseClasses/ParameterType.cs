namespace InterLayer.BaseClasses
{
    /// <summary>
    /// Identifies parameter available in the source: <see cref="Garbetra.InterLayer.GeneratedAccess.GarbetraDBDataSet"/>, readyFor <see cref="ParameterStore"/>
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// Identifies a parameter as <see cref="Garbetra.InterLayer.GeneratedAccess.GarbetraDBDataSet.base_parameter"/>
        /// </summary>
        BaseParameter,
        /// <summary>
        /// Identifies a parameter as <see cref="Garbetra.InterLayer.GeneratedAccess.GarbetraDBDataSet.measurment_parameter"/>
        /// </summary>
        MeasurmentParameter,
        /// <summary>
        /// Identifies a parameter as <see cref="Garbetra.InterLayer.GeneratedAccess.GarbetraDBDataSet.wizard_parameter"/>
        /// </summary>
        WizardParameter
    };
}
