/*
 * Declares IPP exchanges over a serial port: sending a command and collecting the aggregated
 * reply, receiving a file into a ByteArrayBuilder, and sending a file with a chosen transfer
 * encoding. Each transfer returns an IppPackageComposerStatus and takes a timeout that defaults to
 * AggregatorIppCommandDefaultTimeOut. Three events let listeners follow counts, steps and
 * progress.
 */
using System.Collections.Generic;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.SerialPortData;
using IxvoTro.StructureTranslator.Helpers;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces
{
    public interface IIppPacketCmps
    {
        event GeneralCallBackObjects.CountReset DownloadCountReset;
        event GeneralCallBackObjects.DownloadStep DownloadStepExecuted;
        event GeneralCallBackObjects.ProgressStep ProgressStepExecuted;        
        IppPackageComposerStatus SendReciveStandardPackage(SerialPortProperties serialPort, IppCommand commandIn,
            out IIppAggregatedPck outPackage, int globalTimeOut = AggregatorLevelTimeOutSettings.AggregatorIppCommandDefaultTimeOut);

        /// <summary>
        /// File contents and error codes come back through out parameters, so callers should check
        /// the returned status before using them.
        /// </summary>
        IppPackageComposerStatus ReceiveFile(SerialPortProperties serialPort, string fileName,
            out ByteArrayBuilder fileContainer, out List<string> errorCode, int globalTimeOut = AggregatorLevelTimeOutSettings.AggregatorIppCommandDefaultTimeOut);

        IppPackageComposerStatus SendFile(SerialPortProperties serialPort, string fileName, System.IO.FileInfo fileInfo,
            IppTransferEncoding encoding, out List<string> errorCode, int globalTimeOut = AggregatorLevelTimeOutSettings.AggregatorIppCommandDefaultTimeOut);

        IppPackageComposerStatus CloseCommunicationHandle();
    }
}
