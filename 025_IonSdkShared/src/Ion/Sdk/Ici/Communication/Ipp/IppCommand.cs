using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Sdk.Ici.Communication.Ipp
{
    /// <summary>
    /// What the sender wants back from a command: nothing but its end, or the tagged fields of
    /// the answer.
    /// </summary>
    public enum IppCommandResultType
    {
        NoValue,
        TaggedValues
    }

    /// <summary>
    /// How an "ERROR;E&lt;n&gt;" answer is reported: as the result's ErrorNumber, or thrown as an
    /// IppException.
    /// </summary>
    public enum IppCommandErrorType
    {
        ReturnErrorNumber,
        ThrowIppException
    }

    /// <summary>
    /// An application command sent as text in one IPP data packet: its name and the
    /// "KEY=value" arguments, joined by ';' ("DIR;F=\__MOS__").
    /// </summary>
    public class IppCommand
    {
        public IppCommand(string name, IEnumerable<string> arguments, IppCommandResultType resultType, IppCommandErrorType errorType)
        {
            Name = name;
            Arguments = arguments?.ToList() ?? new List<string>();
            ResultType = resultType;
            ErrorType = errorType;
        }

        public string Name { get; }

        public IReadOnlyList<string> Arguments { get; }

        public IppCommandResultType ResultType { get; }

        public IppCommandErrorType ErrorType { get; }

        public string Serialize()
        {
            return Arguments.Count == 0 ? Name : Name + ";" + string.Join(";", Arguments);
        }

        public override string ToString() => Serialize();
    }

    public class IppCommandResult<T>
    {
        public bool WasError { get; set; }

        public int ErrorNumber { get; set; }

        public bool WasCanceled { get; set; }

        public T Value { get; set; }
    }

    /// <summary>
    /// An instrument's error answer (ErrorNumber &gt; 0), or a command that got no answer
    /// (ErrorNumber 0).
    /// </summary>
    public class IppException : Exception
    {
        public IppException(string message, int errorNumber) : base(message)
        {
            ErrorNumber = errorNumber;
        }

        public int ErrorNumber { get; }
    }
}
