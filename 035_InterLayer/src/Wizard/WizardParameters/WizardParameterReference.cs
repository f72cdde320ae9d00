/*
 * Reference kinds coded 0 to 3, with NoReference as the default.
 */
namespace InterLayer.Wizard.WizardParameters
{
    public enum WizardParameterReference
    {
        NoReference = 0,
        Parameter = 1,
        ParameterAndAttributes = 2,
        Attributes = 3,
    }
}
