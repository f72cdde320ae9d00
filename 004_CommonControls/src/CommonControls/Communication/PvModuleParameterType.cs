namespace CommonControls.Communication
{
    /// <summary>
    /// Which parameter table of a PV module a node uses: a structure object's parameters or a measurement's.
    /// </summary>
    public enum PvModuleParameterType
    {
        StructureObject,
        Measurement
    }
}
