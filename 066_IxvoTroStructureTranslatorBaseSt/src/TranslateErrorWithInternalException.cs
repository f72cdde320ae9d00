/*
 * Bundles a translation error value with an optional exception and message text; it only stores
 * them.
 */
using System;
using IxvoTro.TraceAndConsoleHelper;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties
{
    public class TranslateErrorWithInternalException
    {
        #region Members
        public System.Exception InternalException
        {
            get;
            set;
        }

        public string ExceptionText
        {
            get;
            set;
        }

        public TranslateErrors Error
        {
            get;
            set;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Leaves all three properties at their defaults, to be filled through the public setters.
        /// </summary>
        public TranslateErrorWithInternalException() { }

        /// <summary>
        /// Stores no exception, so InternalException stays null.
        /// </summary>
        public TranslateErrorWithInternalException(TranslateErrors err,
                                                   string text)
        {
            this.ExceptionText = text;
            this.Error = err;
        }
        /// <summary>
        /// Does the same as the constructor below with the first two arguments swapped, so either
        /// order compiles; text defaults to an empty string.
        /// </summary>
        public TranslateErrorWithInternalException(TranslateErrors err,
                                                   System.Exception ex,
                                                   string text = "")
        {
            this.InternalException = ex;
            this.ExceptionText = text;
            this.Error = err;
        }

        public TranslateErrorWithInternalException(System.Exception ex,
                                                   TranslateErrors err,
                                                   string text = "")
        {
            this.InternalException = ex;
            this.ExceptionText = text;
            this.Error = err;
        }
        #endregion
    }
}
