namespace Manager.AppUtility
{
    /// <summary>
    /// Lists the kinds of data a structure object can hold.
    /// </summary>
    public enum StructureObjectDataType
    {
        None,
        StructureObject,
        Function,
        Autotest,
        Inspection,
        Node,
        TreeViewData
    }
}
