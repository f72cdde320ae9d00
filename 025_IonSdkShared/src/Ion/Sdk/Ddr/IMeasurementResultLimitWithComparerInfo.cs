using System.Threading.Tasks;
using Ion.Sdk.Ddr.Models.MeasurementModels;

namespace Ion.Sdk.Ddr
{
    /// <summary>
    /// A limit of a measurement paired with the result it bounds and the comparer between them.
    /// </summary>
    public interface IMeasurementResultLimitWithComparerInfo
    {
        string Comparer { get; }

        Task<MeasurementResultInfo> GetResultInfoAsync();

        Task<MeasurementResultLimitInfo> GetLimitInfoAsync();
    }
}
