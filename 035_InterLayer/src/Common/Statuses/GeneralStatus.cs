/*
 * Lists the statuses shared across the library, numbered from 0 in declaration order, plus extra
 * names that alias existing members.
 */
namespace InterLayer.Common.Statuses
{
    public enum GeneralStatus
    {
        Nothing,
        Pass,
        Fail,
        Cancel,
        Abort,
        Empty,
        // the statuses of measurements, inspections, autotest steps and instruments
        NotMeasured,
        Unknown,
        Unprocessed,
        Invalid,
        OK,
        NotAvailable,
        InDevelopment,
        RealValue,
        NotRun,
        NotEvaluated,
        None,
        Manual,
        FAULT,
        ValueMissing,
        Running,
        Nok,
        NoStatus,
        NEW,
        Interrupted,
        Ignored,
        Blocked,
        Warning,
        Valid,
        Skipped,
        Postponed,
        NotTested,
        NotStarted,
        NotSet,
        NotConcluded,
        NotChecked,
        Nominal,
        NoExists,
        Informative,
        GoodData,
        EXCLUDED,
        ERR,
        // the same statuses under the other spellings the callers use
        Passed = Pass,
        Failed = Fail,
        Aborted = Abort,
        running = Running,
        noStatus = NoStatus,
    }
}
