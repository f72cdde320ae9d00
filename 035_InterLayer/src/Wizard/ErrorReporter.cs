/*
 * Describes one wizard parameter error: its id, its name, an error type and an optional
 * description. The values are fixed once the object is built.
 */
namespace InterLayer.Wizard
{
    public class ErrorReporter
    {
        public int ParamId { get; private set; }
        public string ParamName { get; private set; }
        public WizardReportErrorType ErrorType { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// The description defaults to null, and ErrorReporterList leaves it out of the text when
        /// it is null or empty.
        /// </summary>
        public ErrorReporter(int paramId, string name, WizardReportErrorType errorType, string description = null)
        {
            ParamId = paramId;
            ParamName = name;
            ErrorType = errorType;
            Description = description;
        }
    }
}
