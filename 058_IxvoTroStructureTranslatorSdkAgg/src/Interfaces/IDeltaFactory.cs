using System.Threading.Tasks;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;

namespace IxvoTro.StructureTranslator.SdkAggregator.Interfaces
{
    /// <summary>
    /// Download is asynchronous and upload is synchronous; both report their outcome through Result
    /// instead of throwing.
    /// </summary>
    public interface IDeltaFactory
    {
        /// <summary>
        ///     Downloads the auto test group asynchronous.
        /// </summary>
        Task<Result<DeltaAtTestGroup>> DownloadAutoTestGroupAsync();

        /// <summary>
        ///     Uploads the auto test group.
        /// </summary>
        /// <param name="atGroup">The group to be uploaded.</param>
        Result UploadAutoTestGroup(DeltaAtTestGroup atGroup);
    }
}
