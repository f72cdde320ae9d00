namespace Ion.Sdk.Ici.Communication.Standard.BaseTranslator
{
    /// <summary>
    /// How translating an instrument's raw record text ended.
    /// </summary>
    public enum TranslateErrors
    {
        NoError = 0,
        None = NoError,
        EmptyData,
        CrcNotOk,
        UnknownRecord
    }

    /// <summary>
    /// What part of a record could not be translated.
    /// </summary>
    public enum ErrorType
    {
        Record,
        Measurement
    }

    /// <summary>
    /// One line the translator could not turn into a test: its kind, the measurement's id on the
    /// instrument and the line itself.
    /// </summary>
    public class MeasurementTranslateError
    {
        public MeasurementTranslateError(ErrorType errorType, int measurementId, string rawLine)
        {
            ErrorType = errorType;
            MeasurementId = measurementId;
            RawLine = rawLine;
        }

        public ErrorType ErrorType { get; }

        public int MeasurementId { get; }

        public string RawLine { get; }
    }

    /// <summary>
    /// The outcome of a translation step.
    /// </summary>
    public class TranslateResult
    {
        public TranslateResult(TranslateErrors error)
        {
            Error = error;
        }

        public TranslateErrors Error { get; }
    }
}
