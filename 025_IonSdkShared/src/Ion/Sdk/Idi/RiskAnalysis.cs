namespace Ion.Sdk.Idi
{
    using System;

    /// <summary>
    /// The counts of a risk analysis over a project's tests: how many objects there are, how many
    /// were tested, passed and failed, the error rate and the period the tests span.
    /// </summary>
    public class RiskAnalysis
    {
        public int Total { get; set; }

        public int Tested { get; set; }

        public int Passes { get; set; }

        public int Fails { get; set; }

        public double? ErrorRatePercent { get; set; }

        public DateTime? EvaluationDateStart { get; set; }

        public DateTime? EvaluationDateEnd { get; set; }
    }
}
