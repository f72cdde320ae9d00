namespace Ml2.Val
{
    /// <summary>
    /// Ids in IntLayer.ParameterDataTypes of the wizard parameter value types whose defaults a page fills in.
    /// </summary>
    public enum ValueType
    {
        Simple = 17,
        BaseWizardSimpleNode = 19,
        ProtocolHierarchy = 41
    }
}
