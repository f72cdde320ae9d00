using System;

namespace Ion.Tools.Results
{
    /// <summary>
    /// A reason that makes a result failed. The nested classes are the known kinds of error;
    /// callers test for them with HasError&lt;Error.Kind&gt;().
    /// </summary>
    public class Error : ResultWarningErrorValueBase<Error>
    {
        /// <summary>
        /// Set when the error stands for an exception.
        /// </summary>
        public Exception Exception { get; }

        public Error() : base(NoValue)
        {
        }

        public Error(int status) : base(status)
        {
        }

        public Error(string message) : this(message, NoValue)
        {
        }

        public Error(string message, int status) : base(status)
        {
            Message = message;
        }

        public Error(Exception exception) : this(exception, NoValue)
        {
        }

        public Error(Exception exception, int status) : base(status)
        {
            Exception = exception;
            Message = exception?.Message;
        }

        /// <summary>
        /// Base of the known kinds: the kind's class name becomes the MessageCode.
        /// </summary>
        public abstract class Kind : Error
        {
            protected Kind()
            {
                MessageCode = GetType().Name;
            }
        }

        public sealed class TokenError : Kind { }
        public sealed class ParsingError : Kind { }
        public sealed class UnzipError : Kind { }
        public sealed class CannotTranslate : Kind { }
        public sealed class NotSupported : Kind { }
        public sealed class InstrumentNotSupported : Kind { }
        public sealed class InstrumentFwVersionMismatch : Kind { }
        public sealed class MeasurementNotCompatible : Kind { }
        public sealed class FileNotCompatible : Kind { }
        public sealed class FileNotFound : Kind { }
        public sealed class FileSaveFailed : Kind { }
        public sealed class FileSaveLocalFailed : Kind { }
        public sealed class FileSaveRemoteFailed : Kind { }
        public sealed class UploadFailed : Kind { }
        public sealed class DownloadFailed : Kind { }
        public sealed class DeleteFailed : Kind { }
        public sealed class ElementCountMismatch : Kind { }
        public sealed class DataIntegrityCheckFailed : Kind { }
        public sealed class ValueMissing : Kind { }
        public sealed class ValueMismatch : Kind { }
        public sealed class OperationCanceledError : Kind { }
    }
}
