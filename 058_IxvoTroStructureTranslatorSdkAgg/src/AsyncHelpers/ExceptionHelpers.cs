using System;
using System.Runtime.ExceptionServices;

namespace IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers
{
    internal static class ExceptionHelpers
    {
        /// <summary>
        /// Rethrows the exception with its original stack trace. The return value exists only so
        /// callers can write "throw PrepareForRethrow(...)".
        /// </summary>
        public static Exception PrepareForRethrow(Exception exception)
        {
            ExceptionDispatchInfo.Capture(exception).Throw();

            // The code cannot ever get here.  We just return a value to work around a badly-designed API (ExceptionDispatchInfo.Throw).
            return exception;
        }
    }
}
