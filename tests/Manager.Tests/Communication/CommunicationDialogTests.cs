/*
 * Runs a one-step sequence that ends in a chosen state while a CommunicationDialog exists for it.
 * The dialog reports any error text back through IStepSequenceErrorInfo, which the sequence
 * collects by step. Each failing outcome must yield its own localized message, and FinishedOK must
 * yield none.
 */
using System.Collections.Generic;
using System.Linq;
using Manager.Communication;
using Manager.Main.Communication;
using ResourceDealer.Properties;
using Xunit;

namespace Manager.Tests.Communication
{
    public class CommunicationDialogTests
    {
        /// <summary>
        /// One step that ends in the given state; the dialog hands its message back through
        /// IStepSequenceErrorInfo.
        /// </summary>
        private class OutcomeSequence : StepSequence, IStepSequenceErrorInfo
        {
            /// <summary>
            /// Keyed by step, so a repeated message for one step replaces the earlier one.
            /// </summary>
            public readonly Dictionary<IStep, string> Errors = new Dictionary<IStep, string>();

            public OutcomeSequence(StepState outcome)
            {
                // The action ignores its step argument and always returns the given outcome.
                steps.Add(step => outcome, StepActionType.BackgroundAction, string.Empty);
            }

            public void SetErrorText(IStep step, string error) => Errors[step] = error;
        }

        [Theory]
        [InlineData(StepState.WrongRegion, "WrongInstrumentRegion")]
        [InlineData(StepState.IllegalCharacters, "IllegalCharactersInFile")]
        [InlineData(StepState.NoDownloadedData, "NoResultsToDownload")]
        [InlineData(StepState.InstrumentNotSupported, "NotSupportedInstrument")]
        [InlineData(StepState.CloseCommunicationFailed, "CloseCommunicationFailed")]
        [InlineData(StepState.FinishedOK, null)]
        public void AStepOutcomeIsReportedWithItsMessage(StepState outcome, string messageKey)
        {
            var sequence = new OutcomeSequence(outcome);

            // The dialog is never shown; it is disposed once Execute returns.
            using (new CommunicationDialog(sequence))
                sequence.Execute();

            // The expected text is read from Messages in its current culture. SingleOrDefault also
            // fails the test if more than one step got an error.
            Assert.Equal(messageKey == null ? null : Messages.ResourceManager.GetString(messageKey, Messages.Culture),
                sequence.Errors.Values.SingleOrDefault());
        }
    }
}
