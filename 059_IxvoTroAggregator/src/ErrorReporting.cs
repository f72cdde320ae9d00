/*
 * Holds CRC and unknown error counts as two plain settable counters.
 */
namespace IxvoTro.Aggregator
{
    public class ErrorReporting
    {
        public int CrcErrorCnt { get; set; }
        public int UnknownErrorCnt { get; set; }
    }
}
