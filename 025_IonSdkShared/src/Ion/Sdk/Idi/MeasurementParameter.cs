namespace Ion.Sdk.Idi
{
    /// <summary>
    /// A parameter of an instrument data item: its id (BaseId) and its value, null when unset.
    /// </summary>
    public class MeasurementParameter
    {
        public MeasurementParameter(int baseId)
        {
            BaseId = baseId;
        }

        public int BaseId { get; }

        public CustomValue Value { get; set; }
    }
}
