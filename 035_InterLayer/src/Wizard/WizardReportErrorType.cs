/*
 * Wizard report error kinds; values are implicit from 0 in order, so inserting a member shifts
 * later values.
 */
namespace InterLayer.Wizard
{
    public enum WizardReportErrorType
    {
        ParameterError,
        ParameterCountError,
        VariableWrongType,
        VariableMissing,
        AtrributeError,
        SimpleTableLineError,
        TextArrayError,
        PrefixAndUnitError
    }
}
