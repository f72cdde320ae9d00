/*
 * Turns transfer error codes and progress events from the structure translator into localized text
 * for display. Both methods are extension overloads named ToFormatedString, chosen by argument
 * type, and each maps one enum value to one string through a switch. Texts come from two sources,
 * Properties.Resources and Messages. The event overload also sets the culture Properties.Resources
 * uses before it reads anything.
 */
using System;
using System.Globalization;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using ResourceDealer.Properties;

namespace Manager.Main.ApplicationStructureTranslator
{
    public static class TranslatorExtensions
    {

        /// <summary>
        /// Each error value maps to exactly one message. Values without a case get the
        /// unknown-error text, so the result is never the initial empty string.
        /// </summary>
        public static string ToFormatedString(this GeneralDownloadUploadErrors errors)
        {
            string errorMessage = "";
            switch (errors)
            {
                case GeneralDownloadUploadErrors.ErrorNoError:
                    // Even the no-error value returns a message, so success still yields text to
                    // show.
                    errorMessage = Properties.Resources.ErrorNoError;
                    break;
                case GeneralDownloadUploadErrors.ErrorNoAnswer:
                    // A missing answer gets a second line from Messages giving the likely cause,
                    // joined with the platform's newline sequence.
                    errorMessage = Properties.Resources.ErrorInstrumentNoAnswer + Environment.NewLine + Messages.CommunicationErrorReason;
                    break;
                case GeneralDownloadUploadErrors.ErrorInstrumentNotReady:
                    errorMessage = Properties.Resources.ErrorInstrumentNotReady;
                    break;
                case GeneralDownloadUploadErrors.ErrorNoSupported:
                    errorMessage = Properties.Resources.ErrorInstrumentNotSupported;
                    break;
                case GeneralDownloadUploadErrors.ErrorParsingError:
                    errorMessage = Properties.Resources.ErrorParsingError;
                    break;
                case GeneralDownloadUploadErrors.ErrorTranslatingGeneralObject:
                    errorMessage = Properties.Resources.ErrorTranslatingGeneralObject;
                    break;
                case GeneralDownloadUploadErrors.ErrorUpload:
                    errorMessage = Properties.Resources.ErrorUpload;
                    break;
                case GeneralDownloadUploadErrors.ErrorUploadLevelsNotSupported:
                    errorMessage = Properties.Resources.ErrorUploadLevelsNotSupported;
                    break;
                case GeneralDownloadUploadErrors.ErrorUploadStructureNameOverFlov:
                    errorMessage = Properties.Resources.ErrorUploadStructureNameOverFlov;
                    break;
                case GeneralDownloadUploadErrors.ErrorUploadStructureNotSuppored:
                    errorMessage = Properties.Resources.ErrorUploadStructureNotSuppored;
                    break;

                // From here on the texts come from Messages instead of Properties.Resources, for
                // the upload, file and parsing failures.
                case GeneralDownloadUploadErrors.UploadingOperationNotAllowed:
                    errorMessage = Messages.NotAllowedOperationForInstrument;
                    break;
                case GeneralDownloadUploadErrors.NoXmlFoundInFile:
                    errorMessage = Messages.InstrumentDataNotFoundInFile;
                    break;
                case GeneralDownloadUploadErrors.DownloadingCrcError:
                    errorMessage = Messages.DownloadingCrcError;
                    break;
                case GeneralDownloadUploadErrors.FileNotReadableOrMissing:
                    errorMessage = Messages.FileNotReadableOrMissing;
                    break;
                case GeneralDownloadUploadErrors.ErrorOnParsing:
                    errorMessage = Messages.ParsingFileError;
                    break;
                default:
                    errorMessage = Properties.Resources.ErrorUnknown;
                    break;
            }
            return errorMessage;
        }

        public static string ToFormatedString(this CallBackDownloadEvents events)
        {
            // Assigning the shared Culture affects this lookup and every later lookup through
            // Properties.Resources, not just this call. From then on they use the calling thread's
            // current culture rather than whatever culture was set before.
            Properties.Resources.Culture = CultureInfo.CurrentCulture;
            string eventMessage = "";
            // Every case assigns eventMessage and breaks, so the single return below carries
            // whichever text the switch chose.
            switch (events)
            {
                case CallBackDownloadEvents.ClearingMemory:
                    eventMessage = Properties.Resources.CleraingMemory;
                    break;
                case CallBackDownloadEvents.Converting:
                    eventMessage = Properties.Resources.Converting;
                    break;
                case CallBackDownloadEvents.DownloadingMeasuerment:
                    eventMessage = Properties.Resources.DownloadingMeasurements;
                    break;
                case CallBackDownloadEvents.DownloadingName:
                    eventMessage = Properties.Resources.DownloadingNames;
                    break;
                // Unlike Translate in StructureTranslatorHelper, XML item downloads get their own
                // text here rather than the measurement text. Uploads of XML items are covered as
                // well.
                case CallBackDownloadEvents.DownloadXmlItems:
                    eventMessage = Properties.Resources.DownloadingXml;
                    break;
                case CallBackDownloadEvents.FinishingOperation:
                    eventMessage = Properties.Resources.FinishingOperation;
                    break;
                case CallBackDownloadEvents.General:
                    eventMessage = Properties.Resources.GeneralDownloading;
                    break;
                case CallBackDownloadEvents.UploadingSchema:
                    eventMessage = Properties.Resources.UploadingSchema;
                    break;
                case CallBackDownloadEvents.UploadXmlItems:
                    eventMessage = Properties.Resources.UploadingXml;
                    break;
                default:
                    // Events without a case produce an empty string here, where Translate would
                    // return the generic progress text.
                    eventMessage = string.Empty;
                    break;
            }
            return eventMessage;
        }
    }
}
