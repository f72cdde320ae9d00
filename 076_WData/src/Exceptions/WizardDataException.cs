/*
 * Defines an exception that carries the wizard data being processed, a structure object id and an
 * error category from the enum below, alongside the usual message and inner exception. Most
 * constructors only forward to the base exception, and some format the message first. Three also
 * attach the wizard data. One sets the category and id without passing any message to the base.
 */
using System;
using System.Runtime.Serialization;

namespace WData.Exceptions
{
    [Serializable()]
    public class WizardDataException : System.Exception
    {
        private int structureObjectId;
        private WizardData _WizardData;

        public WizardDataErrorType wizardDataErrorType { get; set; }

        public int StructureObjectId
        {
            get
            {
                return structureObjectId;
            }
            set
            {
                structureObjectId = value;
            }
        }

        public WizardData WizardData
        {
            get
            {
                return _WizardData;
            }
            set
            {
                _WizardData = value;
            }
        }

        public WizardDataException()
            : base()
        { }

        public WizardDataException(string message)
            : base(message)
        { }

        /// <summary>
        /// The message is built with string.Format before it reaches the base, so a format string
        /// with more placeholders than args throws FormatException instead of creating this
        /// exception.
        /// </summary>
        public WizardDataException(string format, params object[] args)
            : base(string.Format(format, args))
        { }

        public WizardDataException(string message, System.Exception innerException)
            : base(message, innerException)
        { }

        public WizardDataException(string format, System.Exception innerException, params object[] args)
            : base(string.Format(format, args), innerException)
        { }

        /// <summary>
        /// Serialization constructor: only the base fields are restored, so the wizard data,
        /// structure object id and error category are not read back from info.
        /// </summary>
        protected WizardDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public WizardDataException(string message, WizardData wd, Exception innerException)
            : this(message, innerException)
        {
            this._WizardData = wd;
        }

        public WizardDataException(string message, WizardData wizardData)
            : base(message)
        {
            this._WizardData = wizardData;
        }

        /// <summary>
        /// Chains to the parameterless base constructor, so Message is the default text and there
        /// is no inner exception. Callers must read wizardDataErrorType and StructureObjectId to
        /// learn what failed.
        /// </summary>
        public WizardDataException(WizardDataErrorType wizardDataErrorType, int structureObjectId, WizardData _wizardData)
        {
            this.wizardDataErrorType = wizardDataErrorType;
            this.structureObjectId = structureObjectId;
            this.WizardData = _wizardData;
        }
    }

    public enum WizardDataErrorType
    {
        WrongStructureElement,
        StructureObjectElementNotFound,
        InvalidData,
        NO_DATA_FOR_CERTIFICATE,
        NoContent,
        NoStructureObjectData,
        WrongObjectType,
    }
}
