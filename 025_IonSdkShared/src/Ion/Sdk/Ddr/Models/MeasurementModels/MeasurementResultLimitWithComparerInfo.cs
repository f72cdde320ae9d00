/*
 * Looks up the measurement result and limit that this link names by id, and keeps the comparer
 * text between them. Both lookups go through the default data provider.
 */
using System.Threading.Tasks;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementResultLimitWithComparerInfo : IMeasurementResultLimitWithComparerInfo
    {
        public int LimitInfoId { get; set; }
        public int ResultInfoId { get; set; }
        public string Comparer { get; set; }

        /// <summary>
        /// The lookup runs at once on the calling thread, and the task is already completed when it
        /// is returned.
        /// </summary>
        public Task<MeasurementResultInfo> GetResultInfoAsync()
        {
            return Task.FromResult(DataProvider.Default.GetModel<MeasurementResultInfo>(ResultInfoId));
        }

        public Task<MeasurementResultLimitInfo> GetLimitInfoAsync()
        {
            return Task.FromResult(DataProvider.Default.GetModel<MeasurementResultLimitInfo>(LimitInfoId));
        }
    }
}
