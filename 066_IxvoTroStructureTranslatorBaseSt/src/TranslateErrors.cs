using System;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties
{
    /// <summary>
    /// All the Error Codes that the Translator may produce.
    /// </summary>
    public enum TranslateErrors
    {
        /// <summary>
        /// No Error occurred.
        /// </summary>
        NoError,

        /// <summary>
        /// The Tran0 file do not exists or an Read Error occurred.
        /// </summary>
        SchemaFileDoesntExistsOrReadError,

        /// <summary>
        /// The CRC16 for the Tran0 file didn't check out.
        /// </summary>
        ParsingCrcError,

        /// <summary>
        /// A none specific Error inside the Tran0 file was found.
        /// </summary>
        ParsingUnknownException,

        /// <summary>
        /// The line read from the Tran0 file was empty.
        /// </summary>
        EmptyLine,

        /// <summary>
        /// A general Error occurred during the translation of a Test step.
        /// </summary>
        TranslateForwardError,

        /// <summary>
        /// The Parameter count of an command didn't match the expected count.
        /// </summary>
        ParameterCountMismatch,

        /// <summary>
        /// The Instrument.xml file wasn't found or an Error occurred during parsing of the file.
        /// </summary>
        MissingOrParsingInstrumentXmlError,

        /// <summary>
        /// A Translated Measurement was not found in the XmlDocument.
        /// </summary>
        MissingTranslatedMeasurement,

        /// <summary>
        /// An Error occurred during parsing of the Instrument.xml file.
        /// </summary>
        ParsingInstrumentError,

        /// <summary>
        /// An Corrupted Instrument.xml Struct tag was found.
        /// </summary>
        InternalInstrumentMemoryError,

        /// <summary>
        /// The original translated object got lost (Should never happen).
        /// </summary>
        MissingTranslatedObject,

        /// <summary>
        /// The object of the translator got lost (Should never happen).
        /// </summary>
        MissingTranslatorObject,

        /// <summary>
        /// The Translator doesn't support the Instrument Type.
        /// </summary>
        InstrumentNotSupported,

        /// <summary>
        /// An Error happened in the Measurement Translation.
        /// </summary>
        MeasurementTranslationError,
        Error_Head,
        Error_ParsingData,
        Error_InvalidStructureObject,
        NotStructural,
        YoungInstrument,
        InstrumentNotConfigured,
        DownObjectIdRecognise,
        TransferObjectFormat,
        InternalSchemaError,
        InternalStructureError,
        OfflineDataBlockEmpty,
        ParsingDataError,
        UnknownObject,
        Unknown,

        // The names the callers use for the same errors.
        None = NoError,
        Ok = NoError,
        DataOk = NoError,
        Error_Crc = ParsingCrcError,
        Error_EmptyData = EmptyLine,
        Error_Measurement = MeasurementTranslationError,
    }
}
