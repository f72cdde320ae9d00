/*
 * Holds the Step class that StepSequence runs and the event argument types that steps use to
 * report to the dialog: state changes, progress counts, output data for the user to act on, and
 * requests for information.
 */
using System;
using Manager.AppUtility;

namespace Manager.Main.Communication
{
    /// <summary>
    /// One step of a StepSequence: runs its DoWork and takes the returned state as its outcome.
    /// Every change of StepState raises StateChanged with the step itself.
    /// </summary>
    [Serializable]
    public class Step : IStep
    {
        public event StateChangedEventHandler StateChanged;

        private StepState stepState = StepState.Clear;

        public Step(DoWorkDelegate doWork, string description, StepControlType controlType)
            : this(doWork, description, StepActionType.SingleAction, controlType)
        {
        }

        public Step(DoWorkDelegate doWork, string description, StepActionType stepActionType, StepControlType controlType)
        {
            DoWork = doWork;
            Description = description;
            StepActionType = stepActionType;
            ControlType = controlType;
        }

        /// <summary>
        /// InProgress is set before DoWork runs so listeners see the step start. The state DoWork
        /// returns then replaces it, which fires StateChanged a second time.
        /// </summary>
        public void Execute()
        {
            StepState = StepState.InProgress;
            StepState = DoWork(this);
        }

        public void Cancel()
        {
            // This only raises a flag and nothing here interrupts the work, so DoWork has to check
            // CancelPending itself.
            CancelPending = true;
        }

        /// <summary>
        /// Resets the flag and the state so the step can run again; the reset to Clear also
        /// notifies listeners.
        /// </summary>
        public void Clear()
        {
            CancelPending = false;
            StepState = StepState.Clear;
        }

        public string Description { get; set; }
        public ExecuteCondition ExecuteCondition { get; set; }
        public DoWorkDelegate DoWork { get; set; }
        public StepActionType StepActionType { get; set; }

        public StepState StepState
        {
            get { return stepState; }
            // The event fires on every assignment, even when the value is unchanged.
            set
            {
                stepState = value;
                StateChanged?.Invoke(this, new StateChangedEventArgs(this));
            }
        }

        public bool CancelPending { get; set; }
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// No step estimates its duration.
        /// </summary>
        public TimeSpan RemainingTime { get { return TimeSpan.Zero; } }
        public StepControlType ControlType { get; }
        public string GroupName { get; set; }
    }

    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the concrete Step rather than IStep, so handlers can reach all of its members
        /// directly.
        /// </summary>
        public StateChangedEventArgs(Step step)
        {
            Step = step;
        }

        public Step Step { get; }
    }

    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Counter and Total are stored as given; a listener works out the fraction from them, so 5
        /// of 20 is a quarter.
        /// </summary>
        public ProgressEventArgs(IStep step, long counter, long total, string progressName, ThreeStateStatus status)
        {
            Step = step;
            Counter = counter;
            Total = total;
            ProgressName = progressName;
            Status = status;
        }

        public IStep Step { get; }
        public long Counter { get; }
        public long Total { get; }
        public string ProgressName { get; }
        public ThreeStateStatus Status { get; }
    }

    public class OutputEventArgs : EventArgs
    {
        /// <summary>
        /// OutputData is untyped. DownloadSequence, for one, sends its list of project names here,
        /// and the receiver keeps in that list the names the user checks.
        /// </summary>
        public OutputEventArgs(IStep step, object outputData)
        {
            Step = step;
            OutputData = outputData;
        }

        public IStep Step { get; }
        public object OutputData { get; }
    }

    /// <summary>
    /// InData is what the dialog needs (the instrument); the key the sequence already has comes as
    /// OldLicenseKey.
    /// </summary>
    public class InfoNeededArgs : EventArgs
    {
        public InfoNeededArgs(IStep step, object inData, string outData)
        {
            Step = step;
            InData = inData;
            OldLicenseKey = outData;
        }

        public IStep Step { get; }
        public object InData { get; }
        public string OldLicenseKey { get; }
    }
}
