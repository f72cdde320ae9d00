namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementResultLimitWithComparerInfo
    {
        public int LimitInfoId { get; set; }
        public int ResultInfoId { get; set; }
        public string Comparer { get; set; }
    }
}
