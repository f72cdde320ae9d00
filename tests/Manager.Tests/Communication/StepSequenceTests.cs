/*
 * Runs StepSequence over scripted steps that only record that they ran and return a fixed state,
 * then checks which steps run, which are skipped or cancelled, and the state the sequence ends in.
 * Each test builds a ScriptedSequence from S tuples, calls Execute, and reads Ran alongside each
 * step's StepState and SequenceState. Groups, execute conditions, the Enabled flag and a second
 * Execute show how one step's result reaches the steps after it.
 */
using System.Collections.Generic;
using System.Linq;
using Manager.Main.Communication;
using Xunit;

namespace Manager.Tests.Communication
{
    public class StepSequenceTests
    {
        /// <summary>
        /// A sequence of steps that only return the states given; Ran lists the steps that did work.
        /// </summary>
        private class ScriptedSequence : StepSequence
        {
            /// <summary>
            /// Indices of the steps whose work delegate was called, in call order; a step that is
            /// skipped or cancelled without running adds nothing.
            /// </summary>
            public readonly List<int> Ran = new List<int>();

            public ScriptedSequence(params (StepState result, ExecuteCondition condition, string group)[] script)
            {
                for (int i = 0; i < script.Length; i++)
                {
                    // Copied on each pass because the for variable is shared by every lambda;
                    // capturing i directly would make every step record script.Length.
                    int index = i;
                    var entry = script[i];
                    steps.Add(step =>
                    {
                        Ran.Add(index);
                        // A step scripted as Cancelled also calls Cancel on the sequence, so the
                        // tests see what cancelling does to the later steps, not only a Cancelled
                        // state.
                        if (entry.result == StepState.Cancelled)
                            Cancel();
                        return entry.result;
                    }, StepActionType.BackgroundAction, entry.group);
                    steps[-1].ExecuteCondition = entry.condition;
                }
            }
        }

        /// <summary>
        /// Builds one script entry; the condition defaults to None and the group to the empty
        /// string, which the tests use for ungrouped steps.
        /// </summary>
        private static (StepState, ExecuteCondition, string) S(StepState result, ExecuteCondition condition = ExecuteCondition.None, string group = "")
            => (result, condition, group);

        [Fact]
        public void AFailedStepSkipsTheRestOfItsGroupOnly()
        {
            var sequence = new ScriptedSequence(
                S(StepState.FinishedFailed, group: "file1"),
                S(StepState.FinishedOK, group: "file1"),
                S(StepState.FinishedOK, group: "file2"),
                S(StepState.FinishedOK));

            sequence.Execute();

            // Step 1 shares group file1 with the failed step 0, so it never runs and ends Skipped;
            // steps 2 and 3 still run, and this grouped failure leaves the sequence FinishedOK.
            Assert.Equal(new[] { 0, 2, 3 }, sequence.Ran);
            Assert.Equal(new[] { StepState.FinishedFailed, StepState.Skipped, StepState.FinishedOK, StepState.FinishedOK },
                sequence.Steps.Select(s => s.StepState).ToArray());
            Assert.Equal(StepState.FinishedOK, sequence.SequenceState);
        }

        [Theory]
        [InlineData(ExecuteCondition.None, false)]
        [InlineData(ExecuteCondition.SequenceSuccessful, false)]
        [InlineData(ExecuteCondition.SequenceFailed, true)]
        [InlineData(ExecuteCondition.Always, true)]
        public void AfterAnUngroupedFailureOnlyFailedAndAlwaysStepsRun(ExecuteCondition condition, bool runs)
        {
            // Step 0 fails ungrouped with WrongRegion; for example, with None step 1 never runs,
            // Ran stays [0] and step 1 ends Skipped.
            var sequence = new ScriptedSequence(S(StepState.WrongRegion), S(StepState.FinishedOK, condition));

            sequence.Execute();

            Assert.Equal(runs, sequence.Ran.Contains(1));
            Assert.Equal(runs ? StepState.FinishedOK : StepState.Skipped, sequence.Steps[1].StepState);
            // The last step decides the sequence state, and the earlier failure stays.
            Assert.Equal(StepState.FinishedFailed, sequence.SequenceState);
        }

        [Fact]
        public void CancelMarksLaterStepsCancelledAndLastsForOneRunOnly()
        {
            var sequence = new ScriptedSequence(
                S(StepState.Cancelled),
                S(StepState.FinishedOK, ExecuteCondition.SequenceSuccessful),
                S(StepState.FinishedOK, ExecuteCondition.Always));

            sequence.Execute();

            // Step 0 cancels: step 1 (SequenceSuccessful) ends Cancelled without running, while
            // step 2 (Always) still runs.
            Assert.Equal(new[] { 0, 2 }, sequence.Ran);
            Assert.Equal(StepState.Cancelled, sequence.Steps[1].StepState);
            Assert.False(sequence.Steps.Any(s => s.StepState == StepState.InProgress));

            // Step 0 now succeeds; a second Execute must end all three steps FinishedOK, so the
            // cancel from the first run does not carry over.
            sequence.Steps[0].DoWork = step => StepState.FinishedOK;
            sequence.Execute();

            Assert.All(sequence.Steps, s => Assert.Equal(StepState.FinishedOK, s.StepState));
            Assert.Equal(StepState.FinishedOK, sequence.SequenceState);
        }

        [Fact]
        public void ADisabledStepIsSkippedWithoutRunning()
        {
            var sequence = new ScriptedSequence(S(StepState.FinishedOK), S(StepState.FinishedOK));
            // Disabling is enough to skip: step 0 has no condition that would skip it, yet its
            // delegate is not called.
            sequence.Steps[0].Enabled = false;

            sequence.Execute();

            Assert.Equal(new[] { 1 }, sequence.Ran);
            Assert.Equal(StepState.Skipped, sequence.Steps[0].StepState);
        }

        [Fact]
        public void EveryStateChangeOfAStepReachesTheSequence()
        {
            var sequence = new ScriptedSequence(S(StepState.FinishedOK));
            var seen = new List<StepState>();
            sequence.StateChanged += (sender, args) => seen.Add(args.Step.StepState);

            sequence.Execute();

            // One step raises three events: it is reset to Clear, set InProgress, then set to its
            // result.
            Assert.Equal(new[] { StepState.Clear, StepState.InProgress, StepState.FinishedOK }, seen.ToArray());
        }
    }
}
