using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp
{
    /// <summary>
    /// One command for the instrument and how its answer ends: the answer is every data row
    /// received until a row that starts with one of the endings; rows that start with one of the
    /// error starts are kept apart as errors.
    /// </summary>
    public class IppCommand
    {
        public string Command { get; }
        public List<string> EndingRows { get; }
        public List<string> ErrorRows { get; }
        /// <summary>
        /// An error row ends the answer too.
        /// </summary>
        public bool BreakOnError { get; }
        /// <summary>
        /// The ending row only marks the end and is not part of the answer's data.
        /// </summary>
        public bool DropEndingRow { get; }

        public IppCommand(string command, List<string> endingRows, List<string> errorRows, bool breakOnError, bool dropEndingRow)
        {
            Command = command;
            EndingRows = endingRows ?? new List<string>();
            ErrorRows = errorRows ?? new List<string>();
            BreakOnError = breakOnError;
            DropEndingRow = dropEndingRow;
        }

        public override string ToString()
        {
            return Command;
        }
    }
}
