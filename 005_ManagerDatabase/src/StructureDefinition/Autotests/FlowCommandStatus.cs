namespace Manager.Database.StructureDefinition.Autotests
{
    /// <summary>
    /// Status of action command. 
    /// </summary>
    public enum FlowCommandStatus
    {
        /// <summary>
        /// Off is zero and therefore the default.
        /// </summary>
        Off,
        On,
        Unknown
    }
}
