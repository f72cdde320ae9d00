/*
 * Drives a single shared serial port for command/response exchanges with an instrument.
 * CreateAndOpenSerial builds the port once and retries opening it. Sm_SendSerialData only writes,
 * while ReadSerialData writes a command and then has ReadSerialPort poll incoming bytes until a
 * completion check accepts them or the timeout passes. The default check, isDownloadFinishedLocal,
 * matches the end of the received bytes against ending strings in which "##ddd" stands for one
 * byte. EncodeStringData turns the bytes into text and can write control bytes in that same
 * "##0dd" form. The port and the Bluetooth delay are instance state shared by all these calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using IxvoTro.GeneralInterfaces.CallBackDelegates;
using IxvoTro.TraceAndConsoleHelper;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace IxvoTro.SerialInterface
{
    public class BaseSerial
    {

        /// <summary>
        /// Polling interval, in milliseconds, between checks of the receive buffer.
        /// </summary>
        private const int THREAD_SLEEP_MS = 10;
        /// <summary>
        /// 131072 bytes (128 KiB) is used for both the read and the write buffer.
        /// </summary>
        private const int SERIAL_PORT_BUFFER = 131072;

        /// <summary>
        /// Kept so that SerialPortReady can reopen the port with the same settle delay and
        /// CloseSerial can wait the same time after closing.
        /// </summary>
        private int? _bluetoothConnectTimeOut = null;

        /// <summary>
        /// Completion test run on the bytes received so far; returning true ends the read and
        /// returns those bytes.
        /// </summary>
        public delegate bool IsCommandFinished(List<byte> dataList, IEnumerable<string> endingStringList, StepExecutedDownloadFromInstrument executedDownloadStepDelegate = null);

        System.IO.Ports.SerialPort _serialPort;

        /// <summary>
        /// Reading this property can reopen a closed port, and that call throws if all five open
        /// attempts fail.
        /// </summary>
        public bool SerialPortReady
        {
            get
            {
                if (_serialPort == null)
                {
                    return false;
                }
                else
                {
                    if (!_serialPort.IsOpen)
                    {
                        CreateAndOpenSerial(_serialPort.PortName, _serialPort.BaudRate, _bluetoothConnectTimeOut);
                        if (!_serialPort.IsOpen)
                        {
                            return false;
                        }
                    }
                    return true;
                }

            }
        }

        /// <summary>
        /// Stopwatch carrying an integer Id; ReadSerialData creates it with Id 0.
        /// </summary>
        public class OwnStopWatch : Stopwatch
        {
            public int Id { get; private set; }

            #region constructor
            public OwnStopWatch(int id)
                : base()
            {
                this.Id = id;
            }
            #endregion
        }


        #region singleton implementation




        static BaseSerial _instance;

        /// <summary>
        /// Created lazily without locking; every caller shares one port.
        /// </summary>
        public static BaseSerial Instance { get { return _instance ?? (_instance = new BaseSerial()); } }

        #endregion

        #region CreateAndOpenSerial
        public void CreateAndOpenSerial(string comPort, int bdRate, int? bluetoothConnectTimeOut)
        {

            _bluetoothConnectTimeOut = bluetoothConnectTimeOut;

            // Port name and baud rate apply only when the port is first created; later calls with
            // other values reuse the existing port.
            if (_serialPort == null)
            {
                TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine("Creating Com Port");
                TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine(string.Format("Port:{0}\r\nBaudRate:{1}\r\nBuffer:{2}", comPort, bdRate, SERIAL_PORT_BUFFER));
                _serialPort = new System.IO.Ports.SerialPort(comPort, bdRate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One)
                {
                    WriteBufferSize = SERIAL_PORT_BUFFER,
                    ReadBufferSize = SERIAL_PORT_BUFFER,
                    Encoding = Encoding.UTF8,
                    RtsEnable = false,
                    DtrEnable = false,
                };
            }

            if (_serialPort.IsOpen)
            {
                return;
            }


            for (int i = 0; i < 5; i++)
            {
                try
                {

                    // Both buffers are emptied right after opening, so no stale bytes reach the
                    // first read.
                    _serialPort.Open();
                    _serialPort.DiscardInBuffer();
                    _serialPort.DiscardOutBuffer();

                    // With a Bluetooth timeout, each successful open waits that long before the
                    // port is used.
                    if (_bluetoothConnectTimeOut.HasValue)
                    {
                        Thread.Sleep(_bluetoothConnectTimeOut.Value);
                    }
                    TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine("Comm port connected!\r\n");

                }
                catch (Exception ex)
                {
                    TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine("Exception:{0}!\r\n", ex.ToString());

                }
                // The 250 ms pause follows every attempt, including failed ones, so five failed
                // attempts take at least 1.25 s before the exception.
                Thread.Sleep(250);
                if (_serialPort.IsOpen)
                {
                    return;
                }
            }
            throw new Exception("Could not open SerialPort - 5 time retry...");
        }
        #endregion
        #region CloseSerial
        /// <summary>
        /// Closes the port and drops the reference, so the next CreateAndOpenSerial builds a fresh
        /// port.
        /// </summary>
        public void CloseSerial()
        {
            if (_serialPort == null)
            {
                return;
            }


            if (_serialPort.IsOpen)
            {
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
                _serialPort.Close();
                if (_bluetoothConnectTimeOut.HasValue)
                {
                    Thread.Sleep(_bluetoothConnectTimeOut.Value);
                }
            }

            _serialPort = null;

        }
        #endregion

        #region Sm_SendSerialData

        /// <summary>
        /// Sends a command without reading a reply. It returns silently if no port exists or the
        /// port cannot be reopened. Pending input is discarded first, so the reply to an earlier
        /// command is lost.
        /// </summary>
        public void Sm_SendSerialData(string dataToSend, Encoding instrumentEncoding, int timeOut = 250)
        {

            if (_serialPort == null)
            {
                return;
            }

            if (!SerialPortReady)
            {
                return;
            }

            _serialPort.ReadTimeout = timeOut;
            _serialPort.WriteTimeout = timeOut;



            var dataInBytes = instrumentEncoding.GetBytes(dataToSend);
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            _serialPort.Write(dataInBytes, 0, dataInBytes.Length);

        }

        #endregion

        #region ReadSerialData
        /// <summary>
        /// Sends dataToSend and, when avaitResponse is true, collects the reply as text. It returns
        /// null when there is no port, when no reply is awaited, or when no accepted reply arrives
        /// within timeOut milliseconds.
        /// </summary>
        public string ReadSerialData(string dataToSend, List<string> endingCharachter,
                                     Encoding instrumentEncoding, int timeOut, bool breakOnendingCharAvoidingTimeOut = true,
                                     bool avaitResponse = true, bool binaryExtendedEncoding = false, int sleepWaitCycles = 4,
                                    IsCommandFinished isFinishedCallBack = null, StepExecutedDownloadFromInstrument executedDownloadStepDelegate = null)
        {

            // Without a caller-supplied check, completion means the data ends with one of
            // endingCharachter.
            IsCommandFinished callBackIsCommandFinished = isDownloadFinishedLocal;
            if (_serialPort == null)
            {
                return null;
            }

            if (!SerialPortReady)
            {
                return null;
            }


            if (isFinishedCallBack != null)
            {
                callBackIsCommandFinished = isFinishedCallBack.Invoke;
            }






            _serialPort.ReadTimeout = timeOut;
            _serialPort.WriteTimeout = timeOut;



            var dataInBytes = instrumentEncoding.GetBytes(dataToSend);
            // The input buffer is cleared before writing, so only bytes arriving after this
            // command are read as its reply.
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            _serialPort.Write(dataInBytes, 0, dataInBytes.Length);

            if (avaitResponse == false)
            {
                return null;
            }





            // Started after the write, so timeOut counts the reply wait only; ReadSerialPort stops
            // it on an early exit.
            OwnStopWatch sw = new OwnStopWatch(0);
            sw.Start();


            List<byte> tmpData = ReadSerialPort(sw, endingCharachter, timeOut, breakOnendingCharAvoidingTimeOut, sleepWaitCycles, callBackIsCommandFinished, executedDownloadStepDelegate);

            sw.Stop();

            if (tmpData == null)
            {
                return null;
            }

            return EncodeStringData(tmpData, instrumentEncoding, binaryExtendedEncoding);

        }
        #endregion



        #region ReadSerialPort
        /// <summary>
        /// Polls the port every 10 ms and appends whatever is available. It returns the data as
        /// soon as the completion check passes, or null once stopWatch exceeds timeOut.
        /// </summary>
        private List<byte> ReadSerialPort(OwnStopWatch stopWatch, List<string> endingCharachters,
                                          int timeOut, bool breakOnendingCharAvoidingTimeOut, int sleepWaitCycles,
                                            IsCommandFinished isFinishedCallBack, StepExecutedDownloadFromInstrument isSignalingStepCallBack)
        {

            List<byte> tmpData = new List<byte>();

            try
            {

                Int32 bytes = 0;
                int cyclesWithNoData = 0;

                do
                {
                    Thread.Sleep(THREAD_SLEEP_MS);


                    int currentBytesInBuffer = _serialPort.BytesToRead;



                    // Reads exactly the bytes reported as available, so Read is not expected to
                    // block; readCount still trims the array if fewer bytes arrive.
                    if (currentBytesInBuffer > 0)
                    {
                        cyclesWithNoData = 0;



                        byte[] rcDataStream = new byte[currentBytesInBuffer];
                        int readCount = _serialPort.Read(rcDataStream, 0, currentBytesInBuffer);
                        bytes += readCount;


                        tmpData.AddRange(rcDataStream.Take(readCount));





                        // In break mode the check runs after every chunk, so a reply is returned
                        // as soon as its ending arrives.
                        if (breakOnendingCharAvoidingTimeOut && isFinishedCallBack.Invoke(tmpData, endingCharachters, isSignalingStepCallBack))
                        {
                            stopWatch.Stop();
                            return tmpData;
                        }
                    }
                    else
                    {
                        cyclesWithNoData++;
                    }




                    // Quiet-line fallback: after some data, more than sleepWaitCycles empty polls
                    // in a row (with the default of 4, about 50 ms of silence) trigger a check
                    // even when break mode is off.
                    if (bytes > 0 && cyclesWithNoData > sleepWaitCycles)
                    {
                        if (isFinishedCallBack.Invoke(tmpData, endingCharachters, isSignalingStepCallBack))
                        {
                            return tmpData;
                        }
                    }



                }
                while (stopWatch.ElapsedMilliseconds <= timeOut);


                // Leaving the loop is treated like a read timeout so both paths share the handling
                // below.
                stopWatch.Stop();
                throw new TimeoutException();

            }
            catch (TimeoutException)
            {
                stopWatch.Stop();
                // Outside break mode, data already collected gets a last completion check;
                // anything else ends as null.
                if (tmpData.Count > 0 && !breakOnendingCharAvoidingTimeOut && isFinishedCallBack.Invoke(tmpData, endingCharachters, isSignalingStepCallBack))
                {
                    return tmpData;
                }
                tmpData = null;

            }


            return tmpData;

        }
        #endregion

        #region isDownloadFinishedLocal
        /// <summary>
        /// Converts each ending string to bytes and reports true if the received data ends with
        /// them. "##" followed by three decimal digits stands for one byte: "OK##013" becomes 'O',
        /// 'K', 13 and matches data ending in "OK\r".
        /// </summary>
        private bool isDownloadFinishedLocal(List<byte> dataList, IEnumerable<string> endingStringList, StepExecutedDownloadFromInstrument stepExecutedDownload)
        {


            foreach (var endingString in endingStringList)
            {
                List<byte> endingDataByteList = new List<byte>();
                char[] characters = endingString.ToCharArray();

                for (int i = 0; i < characters.Length; i++)
                {
                    if (characters[i] == '#')
                    {
                        // A '#' that is not followed by '#' and three more characters adds nothing
                        // to the ending bytes.
                        if (characters.Length > i + 4 && characters[i + 1] == '#')
                        {

                            int morseCharachter = (characters[i + 2] - '0') * 100
                                                + (characters[i + 3] - '0') * 10
                                                + (characters[i + 4] - '0');

                            endingDataByteList.Add((byte)morseCharachter);
                            i += 4;
                        }
                    }
                    else
                    {
                        endingDataByteList.Add((byte)characters[i]);
                    }

                }




                // Endings longer than the received data are skipped instead of indexed out of
                // range.
                if (endingDataByteList.Count() <= dataList.Count)
                {
                    bool lastDataIsAsExpected = true;
                    for (int i = 0; i < endingDataByteList.Count(); i++)
                    {
                        byte checkCharater = endingDataByteList[i];
                        // Lines ending byte i up with the matching position counted back from the
                        // end of the data.
                        byte inputData = dataList[dataList.Count - (endingDataByteList.Count() - i)];

                        if (checkCharater != inputData)
                        {
                            lastDataIsAsExpected = false;
                        }
                    }
                    if (lastDataIsAsExpected)
                    {
                        return true;
                    }
                }

            }


            return false;

        }
        #endregion


        #region EncodeStringData
        /// <summary>
        /// Decodes the received bytes with the instrument's encoding. With binaryExtendedEncoding,
        /// each byte below 0x20 becomes five ASCII characters, "##0" plus two decimal digits, the
        /// same form the ending-string check accepts.
        /// </summary>
        private string EncodeStringData(List<byte> dataIn, Encoding encoding, bool binaryExtendedEncoding)
        {


            var dataInByteArray = dataIn.ToArray();


            List<byte> encodedData = new List<byte>();

            foreach (var byteData in dataInByteArray)
            {

                if (binaryExtendedEncoding)
                {
                    if (byteData < (' '))
                    {
                        encodedData.Add(((byte)'#'));
                        encodedData.Add(((byte)'#'));
                        encodedData.Add(((byte)'0'));

                        // Example: byte 13 gives '1' and '3', so the output is "##013"; byte 5
                        // gives "##005".
                        encodedData.Add(((byte)(byteData / 10 + '0')));
                        encodedData.Add(((byte)(byteData % 10 + '0')));
                    }
                    else
                    {
                        encodedData.Add(byteData);
                    }
                }
                else
                {
                    encodedData.Add(byteData);
                }



            }



            return encoding.GetString(encodedData.ToArray());
        }
        #endregion





    }
}
