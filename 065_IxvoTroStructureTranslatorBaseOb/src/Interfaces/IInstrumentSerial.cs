/*
 * Declares the serial operations a legacy instrument family's driver provides, each driven by the
 * commands, reply endings and timeouts in the InstrumentDependedSerialSettings passed to it. The
 * counts come back as plain ints, while reads, clearing and uploads return a
 * GeneralDownloadUploadErrors value, and the two reads hand back their text through an out
 * parameter.
 */
using System.Text;
using IxvoTro.GeneralInterfaces.CallBackDelegates;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{
    /// <summary>
    /// The legacy text commands of one instrument family over the serial port: counts, records
    /// (1-based), clearing the memory and uploading structure objects.
    /// </summary>
    public interface IInstrumentSerial
    {
        int GetNumberOfMeasurementsStored(InstrumentDependedSerialSettings instrumentSett, int timeOutMiliSec = -1);
        int GetNumberOfMeasurementNames(InstrumentDependedSerialSettings instrumentSett, int timeOutMiliSec = -1);
        /// <summary>
        /// Reads one record line as text in the given encoding; the CRC check runs unless checkCrc
        /// is set to false.
        /// </summary>
        GeneralDownloadUploadErrors ReadMeasurementString(InstrumentDependedSerialSettings instrumentSett,
            Encoding encoding, int measurementId, out string outString, bool checkCrc = true);
        GeneralDownloadUploadErrors ReadMeasurementNameString(InstrumentDependedSerialSettings instrumentSett,
            Encoding encoding, int measurementId, out string outString, bool checkCrc = true);
        /// <summary>
        /// The start and step delegates let the caller follow the clearing as download progress.
        /// </summary>
        GeneralDownloadUploadErrors ClearInstrumentInternalMemory(InstrumentDependedSerialSettings instrumentSett,
            StartDownloadFromInstrument startDownloadDelegate, StepExecutedDownloadFromInstrument executedDownloadStepDelegate);
        GeneralDownloadUploadErrors UploadStructureObject(InstrumentDependedSerialSettings instrumentSett, string dataToUpload);
    }
}
