/*
 * Wraps a risk analysis from the Ion.Sdk.Idi library. It holds counts of total, tested, passed and
 * failed items, an optional error-rate percentage and optional start and end dates of the
 * evaluation.
 */
using Ion.Sdk.Idi;

using System;

namespace IxvoTro.StructureTranslator.Models
{
    public class RiskAnalysisData
    {
        public int Total { get; private set; }
        public int Tested { get; private set; }
        public int Passes { get; private set; }
        public int Fails { get; private set; }
        public double? ErrorRatePercent { get; private set; }

        public DateTime? EvaluationDateStart { get; private set; }
        public DateTime? EvaluationDateEnd { get; private set; }


        /// <summary>
        /// The setters are private, so this factory is the only place that fills the values. A null
        /// analysis throws when its members are read.
        /// </summary>
        internal static RiskAnalysisData From(RiskAnalysis analysis)
        {
            return new RiskAnalysisData
            {
                Total = analysis.Total,
                Tested = analysis.Tested,
                Passes = analysis.Passes,
                Fails = analysis.Fails,
                ErrorRatePercent = analysis.ErrorRatePercent,
                EvaluationDateStart = analysis.EvaluationDateStart,
                EvaluationDateEnd = analysis.EvaluationDateEnd,
            };
        }
    }
}
