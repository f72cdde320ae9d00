/*
 * Turns a step's outcome into the message shown to the user, so an outcome needing explanation
 * reads as localized text instead of an enum name.
 */
using ResourceDealer.Properties;

namespace Manager.Main.Communication
{
    /// <summary>
    /// The user text for a step outcome; a state without its own message reads as its name.
    /// </summary>
    public static class StepStateHelper
    {
        public static string Translate(StepState state)
        {
            // Only outcomes that need an explanation are listed; states such as FinishedOK or
            // Cancelled fall through to the default.
            switch (state)
            {
                case StepState.InstrumentNoAnswer:
                    return Messages.ErrorInstrumentNoAnswer;
                case StepState.InstrumentNotSupported:
                    return Messages.NotSupportedInstrument;
                case StepState.DownloadingCrcError:
                    return Messages.DownloadingCrcError;
                case StepState.DownloadError:
                    return Messages.DownloadingError;
                // NoDownloadedData, which DownloadSequence sets when no project was downloaded,
                // uses the no-results text.
                case StepState.NoDownloadedData:
                    return Messages.NoResultsToDownload;
                case StepState.WrongRegion:
                    return Messages.WrongInstrumentRegion;
                case StepState.NoOpenedProject:
                    return Messages.NoOpenedProjects;
                case StepState.FirmwareNotCompatible:
                    return Messages.OldFirmware;
                case StepState.LatestFirmwareAlreadyInstalled:
                    return Messages.LatestFirmwareAlreadyInstalled;
                case StepState.CloseCommunicationFailed:
                    return Messages.CloseCommunicationFailed;
                case StepState.IllegalCharacters:
                    return Messages.IllegalCharactersInFile;
                case StepState.Skipped:
                    return Messages.FileSkipped;
                case StepState.NotEnoughPrivileges:
                    return Messages.NotEnoughPrivileges;
                // An unlisted state, such as InProgress, returns its enum member name, so the text
                // is readable but not translated.
                default:
                    return state.ToString();
            }
        }
    }
}
