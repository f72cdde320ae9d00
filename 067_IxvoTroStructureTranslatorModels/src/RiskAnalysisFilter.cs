/*
 * Carries a Disabled flag and optional from and to dates.
 */
using System;

namespace IxvoTro.StructureTranslator.Models
{
    public sealed class RiskAnalysisFilter
    {
        public bool Disabled { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
