using System;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties
{
    /// <summary>
    /// A translate error of one downloaded record (or imported object), by its position.
    /// </summary>
    public class PossitionError : TranslateErrorWithInternalException
    {
        public int Possition { get; set; }

        /// <summary>
        /// Free text the caller attaches, e.g. the function name of the record.
        /// </summary>
        public string Tag { get; set; }

        public PossitionError(int possition, TranslateErrors err)
            : base(err, null, string.Empty)
        {
            Possition = possition;
        }

        public PossitionError(int possition, TranslateErrors err, string text)
            : base(err, text)
        {
            Possition = possition;
        }

        public PossitionError(int possition, TranslateErrors err, Exception ex, string text = "")
            : base(err, ex, text)
        {
            Possition = possition;
        }
    }

    /// <summary>
    /// A translate error of the download as a whole.
    /// </summary>
    public class GeneralError : TranslateErrorWithInternalException
    {
        public GeneralError(TranslateErrorWithInternalException error)
            : base(error.Error, error.InternalException, error.ExceptionText)
        {
        }
    }
}
