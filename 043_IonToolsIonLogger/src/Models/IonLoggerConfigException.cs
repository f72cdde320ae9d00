/*
 * Adds nothing to Exception: its three constructors forward to the base, giving only a distinct
 * type to catch.
 */
using System;

namespace Ion.Tools.IonLogger.Models
{
    public class IonLoggerConfigException : Exception
    {
        public IonLoggerConfigException() { }
        public IonLoggerConfigException(string message) : base(message) { }
        public IonLoggerConfigException(string message, Exception inner) : base(message, inner) { }
    }
}
