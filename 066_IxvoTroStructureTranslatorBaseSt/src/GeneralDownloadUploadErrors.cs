namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties
{
    /// <summary>
    /// Error codes for instrument download and upload; the numbers are fixed values, grouped by
    /// range.
    /// </summary>
    public enum GeneralDownloadUploadErrors
    {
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

        /// <summary>
        /// Codes from 51 are file reading errors.
        /// </summary>
        FileNotReadableOrMissing = 51,
        ParsingFileError = 52,

        /// <summary>
        /// Code 80 is a merge error.
        /// </summary>
        MergeNotPossible = 80,

        /// <summary>
        /// Codes in the 90s are Android package errors.
        /// </summary>
        AndroidPatUnzipError = 91,
        AndroidPatParsingError = 92,

        ParsingError = 100,

        /// <summary>
        /// Catch-all when no other code fits.
        /// </summary>
        UnknownError = 1000,
         
    }
}
