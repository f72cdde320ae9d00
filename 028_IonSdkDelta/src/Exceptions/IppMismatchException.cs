/*
 * Defines exception types that each pass a fixed default message to Exception; most also accept a
 * custom message or wrap an inner exception as the cause.
 */
using System;

namespace Ion.Sdk.Delta.Exceptions
{
    public class IppMismatchException : Exception
    {
        /// <summary>
        /// Takes no arguments, so the message is always the fixed text.
        /// </summary>
        public IppMismatchException() : base("Ipp Protocol Mismatch!") { }
    }

    public class DeltaAutoTestDownloadException : Exception
    {
        public DeltaAutoTestDownloadException() : base("Download Exception!") { }
        /// <summary>
        /// Keeps the caught exception as InnerException, so its original stack trace survives the
        /// rewrap.
        /// </summary>
        public DeltaAutoTestDownloadException(Exception innerException) : base("Download Exception!", innerException) { }
    }

    public class DeltaAutoTestCoreTranslateException : Exception
    {
        /// <summary>
        /// The string supplied by the caller replaces the default message entirely.
        /// </summary>
        public DeltaAutoTestCoreTranslateException(string exceptionString) : base(exceptionString) { }
        public DeltaAutoTestCoreTranslateException() : base("Core Translate Exception!") { }
        public DeltaAutoTestCoreTranslateException(Exception innerException) : base("Core Translate Exception!", innerException) { }
    }

    public class DeltaAutoTestJsonParsingException : Exception
    {
        public DeltaAutoTestJsonParsingException(string exceptionString) : base(exceptionString) { }
        public DeltaAutoTestJsonParsingException() : base("Json Parsing Exception!") { }
        public DeltaAutoTestJsonParsingException(Exception innerException) : base("Json Parsing Exception", innerException) { }
    }

    public class DeltaAutoTestCrcException : Exception
    {
        public DeltaAutoTestCrcException(string exceptionString) : base(exceptionString) { }
        public DeltaAutoTestCrcException() : base("Crc Exception!") { }
        public DeltaAutoTestCrcException(Exception innerException) : base("Crc Exception", innerException) { }
    }
}
