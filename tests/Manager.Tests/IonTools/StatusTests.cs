/*
 * Checks how IonOperationStatusList folds its entries into a single GeneralStatus.
 */
using Ion.Tools.Status;
using Xunit;

namespace Manager.Tests.IonTools
{
    public class StatusTests
    {
        private static IonOperationStatus Status(OperationResult result) =>
            new IonOperationStatus("", result, MessageCode.CommunicationNoResponseFromInstrument, null, "No answer");

        [Theory]
        [InlineData(new OperationResult[0], OperationResult.Success)]
        [InlineData(new[] { OperationResult.Ok, OperationResult.Warning }, OperationResult.Warning)]
        [InlineData(new[] { OperationResult.TryConnectFailed, OperationResult.Success, OperationResult.OperationFailure }, OperationResult.Error)]
        public void GeneralStatusIsTheWorstEntryAndAFailureAnError(OperationResult[] results, OperationResult expected)
        {
            // An empty list gives Success, and Ok with Warning gives Warning. TryConnectFailed or
            // OperationFailure gives Error, even next to a Success.
            var list = new IonOperationStatusList();
            foreach (var result in results)
                list.Add(Status(result));

            Assert.Equal(expected, list.GeneralStatus);
        }
    }
}
