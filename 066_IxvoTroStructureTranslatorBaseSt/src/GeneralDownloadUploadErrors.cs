/*
 * Lists the error codes for instrument download and upload, file reading, merging and parsing as
 * named integer values. Several names share one value, so any code that compares values treats
 * them as the same error.
 */
namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties
{
    public enum GeneralDownloadUploadErrors
    {
        /// <summary>
        /// Zero means success; Ok, None and ErrorNoError below are the same value.
        /// </summary>
        NoError = 0,
        InstrumentNotSupported = 1,
        InstrumentNotReady = 2,
        InstrumentNoAnswer = 3,
        TranslatingGeneralObjectError = 4,
        UploadErrors = 5,
        UploadLevelsNotSupported = 6,
        UploadStructureNotSupported = 7,
        UploadStructureNameOverflow = 8,
        DownloadingCrcError = 9,
        FirmwareNotCompatible = 10,
        VersionNotSupported = 11,
        VersionNotFound = 12,
        InstrumentDataNotFoundInFile = 13,
        UploadNotSupported = 14,
        InstrumentProfileCodeMissingInFile = 15,
        DownloadOrMemoryErrors = 16,
        InstrumentNotDefined = 17,
        InstrumentFwToOld = 18,

        FileNotReadableOrMissing = 51,
        ParsingFileError = 52,

        MergeNotPossible = 80,

        AndroidPatUnzipError = 91,
        AndroidPatParsingError = 92,

        ParsingError = 100,

        UnknownError = 1000,

        // The names the callers use for the same errors.
        Ok = NoError,
        /// <summary>
        /// Because aliases share a value, a switch cannot hold case labels for two names of one
        /// value, and ToString on such a value may return any of its names.
        /// </summary>
        None = NoError,
        ErrorNoError = NoError,
        ErrorNoSupported = InstrumentNotSupported,
        InstrumentIsNotCompatible = InstrumentNotSupported,
        ErrorInstrumentNotReady = InstrumentNotReady,
        /// <summary>
        /// ErrorSerialPort and CannotConnectToTheInstrument both equal InstrumentNotReady, 2, so
        /// they cannot be told apart once stored.
        /// </summary>
        ErrorSerialPort = InstrumentNotReady,
        CannotConnectToTheInstrument = InstrumentNotReady,
        ErrorNoAnswer = InstrumentNoAnswer,
        ErrorTranslatingGeneralObject = TranslatingGeneralObjectError,
        ErrorUpload = UploadErrors,
        ErrorUploadLevelsNotSupported = UploadLevelsNotSupported,
        ProjectTooDeep = UploadLevelsNotSupported,
        ErrorUploadStructureNotSuppored = UploadStructureNotSupported,
        ProjectNotUploable = UploadStructureNotSupported,
        ErrorUploadStructureNameOverFlov = UploadStructureNameOverflow,
        ObjectNameTooLong = UploadStructureNameOverflow,
        CrcNotOk = DownloadingCrcError,
        FirmwareIsNotCompatible = FirmwareNotCompatible,
        NoXmlFoundInFile = InstrumentDataNotFoundInFile,
        UploadingOperationNotAllowed = UploadNotSupported,
        NotSupported = UploadNotSupported,
        InstrumentIsNotFound = InstrumentNotDefined,
        ErrorOnParsing = ParsingFileError,
        ErrorParsingError = ParsingError,

        // Errors the callers report that have no number above.
        InstrumentCannotBeRecognizedOrDataIsNotCorrect = 19,
        ProjectHasNoInstrument = 20,
        SchemaIsObsoleteCheckProgrammerApp = 21,
        NotParsedInstrumentData = 22,
        ObjectNotUploadable = 23,
        MissingLevel = 24,
        /// <summary>
        /// Like 19 to 24 after 18, these continue after 52; a new member given a number already in
        /// use becomes another name for that error rather than a new one.
        /// </summary>
        MissingDataToTranslate = 53,
        NullReferenceObject = 54,
        NoPreparedTranslationsFound = 55,
        ProjectHasBeenProcessedWithErrors = 56,
         
    }
}
