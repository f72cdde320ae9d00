namespace Ion.Sdk.Ddr
{
    /// <summary>
    /// Which provider instance backs the data display lists.
    /// </summary>
    public static class DataDisplayInfosAsync
    {
        public enum InstanceType
        {
            InterLayerDataCache,
        }

        public static InstanceType SelectedInstanceType { get; private set; }

        public static void SelectInstanceType(InstanceType instanceType)
        {
            SelectedInstanceType = instanceType;
        }
    }
}
