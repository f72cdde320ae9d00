namespace Manager.Database.StructureDefinition.Autotests
{
    /// <summary>
    /// !!!Not remove same as in Desktop
    /// </summary>
    public enum FlowCommandType
    {
        /// <summary>
        /// The order defines the ordinal values, so keep it unchanged as the comment above
        /// requires.
        /// </summary>
        Action,
        General,        
        BeforeStep,
        BeforeSingleTest,        
        AfterSingleTest,
        AfterStep
    }
}
