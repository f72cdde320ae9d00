/*
 * Holds a reminder's display text, an enabled flag and an optional period in months.
 */
namespace IxvoTro.StructureTranslator.Models
{
    public class CalibrationReminderStatus
    {
        public string Text { get; set; } = string.Empty;

        public bool IsEnabled { get; set; }
        public int? PeriodMonths { get; set; }
    }
}
