/*
 * Drives a serial-connected instrument through the shared BaseSerial singleton. It can read stored
 * counts, read measurement and name records with CRC checking and retries, clear the instrument's
 * memory, upload raw data and send custom commands. Each public method first requires
 * BaseSerial.Instance.SerialPortReady and, where it takes settings, non-null
 * InstrumentDependedSerialSettings. It then sends one command and waits for a reply whose end is
 * found by end-line strings or a completion callback. Replies ending in "SER\r" either have those
 * four characters stripped before use or are treated as the success marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.SerialInterface;
using IxvoTro.GeneralInterfaces.CallBackDelegates;
using Ion.Tools.Common.Checksum;

namespace Ion.Translator.SoldeRex
{
    /// <summary>
    /// Elsalix MI 3102 Serial communication class
    /// </summary>
    public class EurotestXeSerialRepository : IInstrumentSerial
    {
        /// <summary>
        /// Gets the number of the measurements stored. Command "MNU\r"
        /// </summary>
        /// <param name="instrumentSett">The instrument sett.</param>
        /// <param name="timeOutMiliSec">The time out in mili sec, By default set to -1.</param>
        /// <returns></returns>
        public int GetNumberOfMeasurementsStored(InstrumentDependedSerialSettings instrumentSett, int timeOutMiliSec = -1)
        {
            // A port that is not ready and missing settings both return -1. That is the same value
            // as a missing or unparsable reply, so callers cannot tell these failures apart.
            if (!BaseSerial.Instance.SerialPortReady || instrumentSett == null)
            {
                return -1;
            }

            // A positive caller timeout overrides the instrument's configured one. The default -1,
            // or 0, keeps the configured value.
            int serialTimeOut = instrumentSett.InstrumentSerialPortTimeOutMiliSeconds;
            if (timeOutMiliSec > 0)
            {
                serialTimeOut = timeOutMiliSec;
            }


            string serResponse = BaseSerial.Instance.ReadSerialData(instrumentSett.NumberOfStoredMeasurementsCommand, AllInstrumentsSettings.Instance.SerSettings.EndLineCommands, Encoding.Default, serialTimeOut);
            if (serResponse == null)
            {
                return -1;
            }

            // Strips the trailing terminator so only the count is left. For example, "12\rSER\r"
            // becomes "12\r", which TryParse still accepts because its default style allows
            // trailing white space, carriage return included; the result is 12.
            if (serResponse.EndsWith("SER\r"))
            {
                serResponse = serResponse.Substring(0, serResponse.Length - 4);
            }

            int noOfMeasurements;
            if (Int32.TryParse(serResponse, out noOfMeasurements))
            {
                return noOfMeasurements;
            }

            // Any reply that is not a plain integer after stripping ends here as -1.
            return -1;
        }

        /// <summary>
        /// Gets the number of the measurement names stored. Command "MNN\r"
        /// </summary>
        /// <param name="instrumentSett">The instrument sett.</param>
        /// <param name="timeOutMiliSec">The time out in mili sec, By default set to -1.</param>
        /// <returns></returns>
        public int GetNumberOfMeasurementNames(InstrumentDependedSerialSettings instrumentSett, int timeOutMiliSec = -1)
        {
            if (!BaseSerial.Instance.SerialPortReady || instrumentSett == null)
            {
                return -1;
            }

            // -2 marks settings without a names-count command. This keeps it apart from the -1
            // used for port, settings or reply failures.
            if (string.IsNullOrEmpty(instrumentSett.NumberOfStoredMeasurementNamesCommand))
            {
                return -2;
            }

            int serialTimeOut = instrumentSett.InstrumentSerialPortTimeOutMiliSeconds;
            if (timeOutMiliSec > 0)
            {
                serialTimeOut = timeOutMiliSec;
            }


            string serResponse = BaseSerial.Instance.ReadSerialData(instrumentSett.NumberOfStoredMeasurementNamesCommand, AllInstrumentsSettings.Instance.SerSettings.EndLineCommands, Encoding.Default, serialTimeOut);
            if (serResponse == null)
            {
                return -1;
            }

            if (serResponse.EndsWith("SER\r"))
            {
                serResponse = serResponse.Substring(0, serResponse.Length - 4);
            }

            int noOfMeasurements;
            if (Int32.TryParse(serResponse, out noOfMeasurements))
            {
                return noOfMeasurements;
            }

            return -1;
        }

        /// <summary>
        /// Defines custom command.
        /// </summary>
        /// <param name="command">The custom command.</param>
        /// <param name="endLines">The end lines. Later required as final info that instrument answer is completly sent over serial port.</param>
        /// <param name="encoding">The encoding to use.</param>
        /// <param name="timeOutMiliSec">Serial port time out in miliseconds.</param>
        /// <returns>Instruments answer.</returns>
        public string CustomCommand(string command, List<string> endLines, Encoding encoding, int timeOutMiliSec = -1)
        {
            if (!BaseSerial.Instance.SerialPortReady)
            {
                return null;
            }

            // A newline pair is appended unless the command already ends with "\r\n" or "\n\r". A
            // command ending only in "\r", such as "MNU\r", therefore becomes "MNU\r\r\n".
            if (!(command.EndsWith("\r\n") ||  command.EndsWith("\n\r")) )
            {
                   command += "\r\n";
            }

            int serialTimeOut = AllInstrumentsSettings.Instance.SerSettings.DefaultSerialPortTimeOutMiliSeconds;
            // Unlike the count methods, a caller timeout of 0 is used here. Only negative values
            // fall back to the default from the shared serial settings.
            if (timeOutMiliSec > -1)
            {
                serialTimeOut = timeOutMiliSec;
            }


            string serResponse = BaseSerial.Instance.ReadSerialData(command, endLines, encoding, serialTimeOut);
            if (serResponse == null)
            {
                return null;
            }

            // Only the terminator is removed and the rest is returned raw. Null means the port was
            // not ready or no reply came.
            if (serResponse.EndsWith("SER\r"))
            {
                serResponse = serResponse.Substring(0, serResponse.Length - 4);
            }

            return serResponse;
        }

        /// <summary>
        /// Reads the measurement serial data. Command "MR1;#num\r" Where #num is (FFInstrumentMeasurements)measurementId
        /// </summary>
        /// <param name="instrumentSett">The instrument sett.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="measurementId">The RCDELInstrumentMeasurements id.</param>
        /// <param name="outString">The out string containing the answer.</param>
        /// <param name="checkCrc">if set to <c>true</c> [check CRC].</param>
        /// <returns>
        /// GeneralDownloadUploadErrors 0 = Ok, 9 = CRC not OK, 3 = Upload error, 2 = Serial port error
        /// </returns>
        public GeneralDownloadUploadErrors ReadMeasurementString(InstrumentDependedSerialSettings instrumentSett,
            Encoding encoding, int measurementId, out string outString, bool checkCrc = true)
        {

            // Clears outString first, so every failure path leaves it null except the non-retrying
            // CRC failure below.
            outString = null;
            if (!BaseSerial.Instance.SerialPortReady || instrumentSett == null)
            {
                return GeneralDownloadUploadErrors.ErrorSerialPort;
            }

            // The completion callback decides when a measurement reply is whole, since such
            // replies span several carriage-return lines.
            var commFinished = new BaseSerial.IsCommandFinished(IsReadMeasurementCommandFinished);
            int crcFailedCounter = 0;


            // Each attempt resends the command. A null reply counts as neither success nor CRC
            // failure, so if every attempt gets null the result is ErrorUpload. If
            // CommunicationRetrys is zero or negative, no attempt is made and ErrorUpload is
            // returned.
            for (int i = 0; i < AllInstrumentsSettings.Instance.SerSettings.CommunicationRetrys; i++)
            {
                // The "#num" placeholder is replaced with the id; for example, "MR1;#num\r" with
                // id 7 becomes "MR1;7\r".
                string cmd = instrumentSett.ReadMeasurementCommand.Replace("#num", measurementId.ToString());
                
                // The reply is decoded with the caller's encoding, which is the same encoding
                // later given to the CRC check.
                string serUploadResult = BaseSerial.Instance.ReadSerialData(cmd, instrumentSett.InstrumentEndLineCommand, encoding, instrumentSett.InstrumentSerialPortTimeOutMiliSeconds, true, true, false, 5, commFinished);
                
                if (serUploadResult != null)
                {
                    if (serUploadResult.EndsWith("SER\r"))
                    {
                        serUploadResult = serUploadResult.Substring(0, serUploadResult.Length - 4);
                    }

                    // The CRC is checked whatever checkCrc says. The flag only chooses between
                    // retrying and giving up with the bad data.
                    if (isCrcOK(serUploadResult, encoding))
                    {
                        outString = serUploadResult;
                        return GeneralDownloadUploadErrors.Ok;
                    }
                    crcFailedCounter++;
                    // With checkCrc false, the first reply that fails its CRC is handed back at
                    // once as CrcNotOk instead of retrying.
                    if (!checkCrc)
                    {
                        outString = serUploadResult;
                        return GeneralDownloadUploadErrors.CrcNotOk;
                    }
                }

                
            }
            // After the retries, a CRC failure outranks null replies: CrcNotOk is reported even if
            // later attempts got no reply at all.
            if (crcFailedCounter > 0)
            {
                return GeneralDownloadUploadErrors.CrcNotOk;
            }

            return GeneralDownloadUploadErrors.ErrorUpload;
        }

        /// <summary>
        /// Checks every carriage-return-separated line that holds a ";!" marker. The text before
        /// the marker goes through the CRC-16 routine and is formatted as four upper-case hex
        /// digits, which must match the text after the marker exactly. Lines without a marker are
        /// skipped, so a reply with no markers passes. For example, if the CRC of "D;L1=30" were
        /// 0x1A2B, the line would have to read "D;L1=30;!1A2B", while "1a2b" would fail.
        /// </summary>
        private bool isCrcOK(String dataIn, Encoding encoding)
        {
            foreach (String s in Regex.Split(dataIn, "\r"))
            {

                if (s.Contains(";!"))
                {
                    string[] sectionToCRC = Regex.Split(s, ";!");
                    int crc = ElsalixCrc16.CalculateCrc(sectionToCRC[0], encoding);
                    String crcString = crc.ToString("X4");

                    if (String.CompareOrdinal(sectionToCRC[1], crcString) != 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true only once the buffer is at least three bytes long and ends with byte 13
        /// (carriage return). It must also start with "P;" or "P2;" and contain both a "D;" and an
        /// "F;" line after a carriage return. The buffer is decoded with Encoding.Default, whatever
        /// encoding the caller passed to ReadMeasurementString.
        /// </summary>
        private bool IsReadMeasurementCommandFinished(List<byte> dataList, IEnumerable<string> endingStringList, StepExecutedDownloadFromInstrument stepExecutedDownload = null)
        {
            
            // Read Measurement Command will end as:
            // ====================================
            //P;DAT=040315;TIM=161456;H=CLAMP;T=RN;
            //D;L1=30.007;R1=0.98;E1=1.0    ;E2=0.0    ;E3=0.0    ;I1=26.155;C1=
            //F;L1=30.007;R1=0.98;U1=0.000;K1=0    ;I1=-26.91;TRIP= 5;SN1.OL1U=0;F1=  0.;V1=  0.;
            // ====================================

            if ( dataList.Count < 3 || dataList[dataList.Count - 1] != 13)
            {
                return false;
            }
            
            string measurementValues = System.Text.Encoding.Default.GetString(dataList.ToArray());
            if (!measurementValues.StartsWith("P;") && !measurementValues.StartsWith("P2;"))
            {
                return false;
            }

            if (!measurementValues.Contains("\rD;"))
            {
                return false;
            }
            
            if (!measurementValues.Contains("\rF;"))
            {
                return false;
            }

            // check if all number of F is correct if A; is presente
            if (measurementValues.Contains("\rA;"))
            {
                // When an "A;" line is present, its second field gives the expected number of "F;"
                // lines. For example, "A;3;" keeps the read open until three lines starting with
                // "F;" have arrived.
                int FCounter = 0;
                int numberOfF = 0;
                foreach (var s in measurementValues.Split('\r'))
                {
                   if ( s.StartsWith("F;"))
                   {
                       FCounter++;
                   }
                   if (s.StartsWith("A;"))
                   {
                       // If several "A;" lines appear, the last one sets the expected count.
                       numberOfF = Convert.ToInt32((s.Split(';')[1]));
                   }
                }

                if (FCounter != numberOfF)
                { return false; }
            }
            
            return true;
        }
   
        /// <summary>
        /// Reads the measurement name string. Command "MN1;#num\r" Where #num is (FFInstrumentMeasurements)measurementId
        /// </summary>
        /// <param name="instrumentSett">The instrument sett.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="measurementId">The RCDELInstrumentMeasurements id.</param>
        /// <param name="outString">The out string containing the answer.</param>
        /// <param name="checkCrc">if set to <c>true</c> [check CRC].</param>
        /// <returns>
        /// GeneralDownloadUploadErrors 0 = Ok, 9 = CRC not OK, 3 = Upload error, 2 = Serial port error
        /// </returns>
        public GeneralDownloadUploadErrors ReadMeasurementNameString(InstrumentDependedSerialSettings instrumentSett,
            Encoding encoding, int measurementId, out string outString, bool checkCrc = true)
        {

            // Follows the same retry, CRC and return rules as ReadMeasurementString, with the
            // name-read command used instead.
            outString = null;
            if (!BaseSerial.Instance.SerialPortReady || instrumentSett == null)
            {
                return GeneralDownloadUploadErrors.ErrorSerialPort;
            }

            int crcFailedCounter = 0;


            for (int i = 0; i < AllInstrumentsSettings.Instance.SerSettings.CommunicationRetrys; i++)
            {
                string cmd = instrumentSett.ReadMeasurementNameCommand.Replace("#num", measurementId.ToString());
                
                // Unlike measurement reads, this uses no completion callback. The data is
                // decoded with the caller's encoding, the same one used for the CRC.
                string serUploadResult = BaseSerial.Instance.ReadSerialData(cmd, instrumentSett.InstrumentEndLineCommand, encoding, instrumentSett.InstrumentSerialPortTimeOutMiliSeconds, false);
                
                if (serUploadResult != null)
                {
                    if (serUploadResult.EndsWith("SER\r"))
                    {
                        serUploadResult = serUploadResult.Substring(0, serUploadResult.Length - 4);
                    }

                    if (isCrcOK(serUploadResult, encoding))
                    {
                        outString = serUploadResult;
                        return GeneralDownloadUploadErrors.Ok;
                    }
                    crcFailedCounter++;
                    if (!checkCrc)
                    {
                        outString = serUploadResult;
                        return GeneralDownloadUploadErrors.CrcNotOk;
                    }
                }

                
            }
            if (crcFailedCounter > 0)
            {
                return GeneralDownloadUploadErrors.CrcNotOk;
            }

            return GeneralDownloadUploadErrors.ErrorUpload;



        }

        /// <summary>
        /// Clears the instrument internal memory. Command "MCM\r"
        /// </summary>
        /// <param name="instrumentSett">The instrument sett.</param>
        /// <param name="startDownloadDelegate">The start download delegate.</param>
        /// <param name="executedDownloadStepDelegate">The executed download step delegate.</param>
        /// <returns></returns>
        public GeneralDownloadUploadErrors ClearInstrumentInternalMemory(
            InstrumentDependedSerialSettings instrumentSett, StartDownloadFromInstrument startDownloadDelegate, 
            StepExecutedDownloadFromInstrument executedDownloadStepDelegate)
        {
            if (!BaseSerial.Instance.SerialPortReady || instrumentSett == null)
            {
                return GeneralDownloadUploadErrors.ErrorSerialPort;
            }

            // The start callback is optional and receives the fixed value 10.
            if (startDownloadDelegate != null)
            {
                startDownloadDelegate.Invoke(10);
            }

            BaseSerial.IsCommandFinished isCommandFinished = IsClearInstrumentInternalMemoryCommandFinished;
            
            // Clearing uses a fixed 10000 ms timeout instead of the instrument's configured one.
            // It passes the step delegate on so the completion callback can report progress.
            string serResponse = BaseSerial.Instance.ReadSerialData(instrumentSett.ClearInternalMemoryCommand,
                AllInstrumentsSettings.Instance.SerSettings.EndLineCommands, Encoding.Default, 10000, true, true, false,
                4, isCommandFinished, executedDownloadStepDelegate);
            if (serResponse != null)
            {
                
                // Success requires the reply to end with the terminator; any other reply, or none,
                // gives ErrorUpload.
                if (serResponse.EndsWith("SER\r"))
                {
                    return GeneralDownloadUploadErrors.Ok;
                }
            }

            return GeneralDownloadUploadErrors.ErrorUpload;
        }

        /// <summary>
        /// Invokes the step delegate on each check where the buffer ends with "0\r", and reports
        /// completion only once the buffer ends with "SER\r". Buffers shorter than three bytes, or
        /// not ending in a carriage return, are rejected before decoding.
        /// </summary>
        private static bool IsClearInstrumentInternalMemoryCommandFinished(List<byte> dataList, IEnumerable<string> endingStringList, StepExecutedDownloadFromInstrument executedDownloadStepDelegate)
        {
            //\r0\r
            //SER\r    



            if (dataList.Count < 3 || dataList[dataList.Count - 1] != 13)
            {
                return false;
            }

            string s = Encoding.Default.GetString(dataList.ToArray());
            if (s.EndsWith("0\r"))
            {
                if (executedDownloadStepDelegate != null)
                {
                    executedDownloadStepDelegate.Invoke();
                }
            }

            if (s.EndsWith("SER\r"))
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Uploads the structure object.
        /// </summary>
        /// <param name="instrumentSett">The instrument sett.</param>
        /// <param name="dataToUpload">The data to upload.</param>
        /// <returns></returns>
        public GeneralDownloadUploadErrors UploadStructureObject(InstrumentDependedSerialSettings instrumentSett, string dataToUpload)
        {
            if (!BaseSerial.Instance.SerialPortReady || instrumentSett == null)
            {
                return GeneralDownloadUploadErrors.ErrorSerialPort;
            }

            // The data is sent exactly as given, with no newline appended. The call waits up to
            // the instrument's upload timeout for one of the shared end lines.
            string serResponse = BaseSerial.Instance.ReadSerialData(dataToUpload,
                AllInstrumentsSettings.Instance.SerSettings.EndLineCommands, Encoding.Default,
                instrumentSett.InstrumentUploadSerialPortTimeOutMiliSeconds);
            if (serResponse != null)
            {
                
                if (serResponse.EndsWith("SER\r"))
                {
                    return GeneralDownloadUploadErrors.Ok;
                }
            }

            return GeneralDownloadUploadErrors.ErrorUpload;



        }
    }
}
