using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Elsalix.SDK.Ipp
{

    /// <summary>
    /// Implements the serial IPP link.
    /// </summary>
    public class SerialIppLink : IIppLink
    {

        #region CONSTANT FIELDS
        /// <summary>
        /// Both the SerialPort read and write buffers are set to this size; the recommended size
        /// returned to callers is smaller (102400 bytes), leaving 28672 bytes of headroom.
        /// </summary>
        private const int BUFFER_SIZE = 131072;
        private const int RECOMMENDED_BUFFER_SIZE = 102400;
        #endregion

        #region INSTANCE FIELDS
        /// <summary>
        /// Indicates if this instance has been disposed.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Serial port instance used in this implementation.
        /// </summary>
        private SerialPort serialPort;

        /// <summary>
        /// Indicates if bluetooth has been used.
        /// </summary>
        private bool usingBluetooth;

        /// <summary>
        /// Defines the lag between bluetooth operations.
        /// </summary>
        private int bluetoothLag;
        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Triggered when the serial port received any data.
        /// Redirects the event to 'OnDataReceived'.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnSerialPortDataReceived (object sender, SerialDataReceivedEventArgs e) => this.OnDataReceived (EventArgs.Empty);
        #endregion

        #region METHODS

        /// <summary>
        /// Disposes the serial port and link.
        /// </summary>
        /// <param name="disposing">Should we dispose of this object?</param>
        protected virtual void Dispose (bool disposing)
        {

            // Dispose only if need

            if (!this.disposed)
            {
                // The serial port is only closed and released on the explicit Dispose path; a
                // false argument only marks the instance as disposed.
                if (disposing)
                {
                    this.serialPort.Close ();
                    this.serialPort.Dispose ();
                }

                // Set even when disposing is false, so a later Dispose(true) does nothing and the
                // port stays unreleased.
                this.disposed = true;
            }
        }

        /// <summary>
        /// Handles the event when data was received from the serial link.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnDataReceived (EventArgs e)
        {
            // Raised from the SerialPort event thread, so handlers run off the thread that opened
            // the link.
            if (this.DataReceived != null)
                this.DataReceived (this, e);
        }
        #endregion

        #region IIppLink IMPLEMENTATION

        /// <summary>
        /// Triggered when there is any data received through the serial link.
        /// </summary>
        public event EventHandler DataReceived;

        /// <summary>
        /// Returns the number of bytes that are yet to be read from input buffer.
        /// </summary>
        public int BytesToRead => this.serialPort.BytesToRead;

        /// <summary>
        /// Returns the recommended size for read buffers.
        /// </summary>
        public int RecommendedReadBufferSize => SerialIppLink.RECOMMENDED_BUFFER_SIZE;

        /// <summary>
        /// Returns the recommended size for write buffers.
        /// </summary>
        public int RecommendedWriteBufferSize => SerialIppLink.RECOMMENDED_BUFFER_SIZE;

        /// <summary>
        /// Disposes the serial port and link.
        /// </summary>
        public void Dispose ()
        {
            DebugWriter.TraceWorkflow ("Disposing of serial link.", DebugWriter.DebugLevelOption.Normal);
            this.Dispose (true);
            GC.SuppressFinalize (this);
            DebugWriter.TraceWorkflow ("Serial link disposed.", DebugWriter.DebugLevelOption.Normal);
        }

        /// <summary>
        /// Opens the serial port.
        /// </summary>
        public void Open ()
        {

            DebugWriter.TraceWorkflow ("Opening serial link.", DebugWriter.DebugLevelOption.Normal);
            // Opening twice is tolerated and only traced as a warning, so Open can be called
            // repeatedly without SerialPort throwing.
            bool alreadyOpened = this.serialPort.IsOpen;
            if (alreadyOpened)
            {
                DebugWriter.TraceWorkflow ("Serial link already opened.", DebugWriter.DebugLevelOption.Warning);
                return;
            }

            if (this.usingBluetooth)
            {
                DebugWriter.TraceWorkflow ("Delaying because of bluetooth. (" + this.bluetoothLag + " ms)", DebugWriter.DebugLevelOption.Normal);
                // The bluetooth lag is applied both before and after opening, so a bluetooth Open
                // takes at least twice bluetoothLag milliseconds; for example a lag of 500 gives
                // at least 1000 ms.
                Thread.Sleep (this.bluetoothLag);
            }

            DebugWriter.TraceWorkflow ("Opening serial port.", DebugWriter.DebugLevelOption.Normal);
            this.serialPort.Open ();
            // Both buffers are emptied right after opening so bytes left over from earlier traffic
            // are not read as part of the next packet.
            this.serialPort.DiscardInBuffer ();
            this.serialPort.DiscardOutBuffer ();
            DebugWriter.TraceWorkflow ("Serial port opened.", DebugWriter.DebugLevelOption.Normal);

            if (this.usingBluetooth)
            {
                DebugWriter.TraceWorkflow ("Delaying because of bluetooth. (" + this.bluetoothLag + " ms)", DebugWriter.DebugLevelOption.Normal);
                Thread.Sleep (this.bluetoothLag);
            }
            DebugWriter.TraceWorkflow ("Serial link opened.", DebugWriter.DebugLevelOption.Normal);
        }

        /// <summary>
        /// Close the serial port.
        /// </summary>
        public void Close ()
        {

            DebugWriter.TraceWorkflow ("Closing serial link.", DebugWriter.DebugLevelOption.Normal);
            // Closing an already closed port is tolerated and only traced as a warning; the port
            // object is kept so Open can be called again.
            var alreadyClosed = !this.serialPort.IsOpen;
            if (!alreadyClosed)
            {
                this.serialPort.Close ();
                DebugWriter.TraceWorkflow ("Serial link closed.", DebugWriter.DebugLevelOption.Normal);
                return;
            }

            DebugWriter.TraceWorkflow ("Serial link is already closed.", DebugWriter.DebugLevelOption.Warning);
        }

        /// <summary>
        /// Writes bytes to the serial port.
        /// </summary>
        /// <param name="buffer">Buffer that contains the bytes to write.</param>
        /// <param name="offset">Offset of the first byte to write in the buffer.</param>
        /// <param name="count">How many bytes to write.</param>
        public void Write (byte[] buffer, int offset, int count) => this.serialPort.Write (buffer, offset, count);

        /// <summary>
        /// Reads bytes from the serial port.
        /// </summary>
        /// <param name="buffer">Buffer that will receives the bytes.</param>
        /// <param name="offset">Offset of the first byte to read in the buffer.</param>
        /// <param name="count">How many bytes to read.</param>
        /// <returns>Number of read bytes.</returns>
        public int Read (byte[] buffer, int offset, int count) => this.serialPort.Read (buffer, offset, count);

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Creates a new Ipp Link object using a serial port.
        /// </summary>
        /// <param name="portName">Port name (e.g. 'COM1' or 'COM2').</param>
        /// <param name="baudrate">Baud rate (e.g. 9600, 112500).</param>
        /// <param name="usingBluetooth">Indicates that we are using bluetooth.</param>
        /// <param name="bluetoothLag">The lag between bluetooth operations.</param>
        public SerialIppLink (string portName, int baudrate, bool usingBluetooth, int bluetoothLag)
        {

            DebugWriter.TraceWorkflow ($"Creating a new serial link: {portName}, {baudrate}, Bluetooth: {usingBluetooth}, Bluetooth lag: {bluetoothLag}", DebugWriter.DebugLevelOption.Normal);
            // Fixed framing of 8 data bits, no parity and one stop bit; only the port name and
            // baud rate vary. Both buffers are enlarged to BUFFER_SIZE before the port is opened.
            this.serialPort = new SerialPort (portName, baudrate, Parity.None, 8, StopBits.One) { WriteBufferSize = SerialIppLink.BUFFER_SIZE, ReadBufferSize = SerialIppLink.BUFFER_SIZE, Encoding = Encoding.UTF8 };
            // Subscribed once here, so DataReceived keeps firing across Close and Open cycles on
            // the same instance.
            this.serialPort.DataReceived += this.OnSerialPortDataReceived;
            this.usingBluetooth = usingBluetooth;
            this.bluetoothLag = bluetoothLag;
            DebugWriter.TraceWorkflow ("Serial link created.", DebugWriter.DebugLevelOption.Normal);
        }

        #endregion

    }

}
