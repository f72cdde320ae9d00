namespace Manager.Database
{
    /// <summary>
    /// Element names of the tree nodes in a project file, as constants for switch statements
    /// (the same names as MStructure.StructureObject, Measurement, Autotest, InspectionTest and
    /// CustomInspectionTest).
    /// </summary>
    public static class TVD
    {
        public const string SO = "SO";
        public const string M = "M";
        public const string AT = "AT";
        public const string IT = "IT";
        public const string CIT = "CIT";
    }
}
