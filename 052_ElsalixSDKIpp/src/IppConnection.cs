/*
 * Carries framed packages and text lines between this side and remote devices over an IIppLink,
 * with per-device handshakes, acknowledgements and retries. Open attaches DataReceiveHandler to
 * the link; each data event drains the link into PackageParser, whose packages are answered,
 * checked for duplicates and queued for ReceivePackage and the NewIppPackage event. SendPackage
 * first runs a SYN / SYN-ACK / ACK handshake when the target device is not marked connected, then
 * send writes and waits for an acknowledge or text answer, retrying. Packet ids, the connection
 * table and the latest acknowledge are shared under locker. Open must run before sending or
 * receiving.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.SDK.Ipp
{
    /// <summary>
    /// Owns four AutoResetEvents that Dispose releases after Close; until Open succeeds,
    /// SendPackage and ReceivePackage return Connection_Closed.
    /// </summary>
    public class IppConnection : IDisposable
    {
        /// <summary>
        /// Parser for incomming packets.
        /// </summary>
        private class PackageParser
        {
            /// <summary>
            /// TESTSTATE
            /// </summary>
            private enum TestState
            {
                /// <summary>
                /// Idle scans for the '~' start byte, StartFound waits for the '^' end byte, and
                /// DetectedIpp and DetectedTxt end the scan with a verdict.
                /// </summary>
                Idle,
                StartFound,
                DetectedIpp,
                DetectedTxt
            }
            /// <summary>
            /// TESTOUTPUT
            /// </summary>
            private enum TestOuput
            { Ipp, Txt, Nothing }
            /// <summary>
            /// LIST
            /// </summary>
            private System.Collections.Generic.List<byte> dataList;

            /// <summary>
            /// CREATE IPP PACKAGE
            /// </summary>
            /// <param name="serializedPackage">The serialized package.</param>
            private IIppPackage CreateIppPackage(byte[] serializedPackage)
            {
                // Chooses the package class from the command byte at index 1, right after '~'. A
                // constructor that throws, or an unknown command byte, gives null; ParsePackage
                // passes that on and Parse then stops its pass.
                IIppPackage package;
                // Index 1 always exists because ParsePackage passes at least the '~' and the '^',
                // so the array holds two or more bytes.
                char commmand = (char)serializedPackage[1];
                switch (commmand)
                {
                    case ControlIppPackage.COMMAND:
                        {
                            try
                            { package = new ControlIppPackage(serializedPackage); }
                            catch { package = null; }
                            break;
                        }
                    case AcknowledgeIppPackage.COMMAND:
                        {
                            try
                            { package = new AcknowledgeIppPackage(serializedPackage); }
                            catch { package = null; }
                            break;
                        }
                    case 'S':
                        {
                            try
                            { package = new StandardIppPackage(serializedPackage); }
                            catch { package = null; }
                            break;
                        }
                    default:
                        package = null;
                        break;
                }
                return package;
            }
            /// <summary>
            /// TEST AND CORRECT INPUT DATA
            /// </summary>
            private TestOuput TestAndCorrectInputData()
            {
                // Scans the buffer from the front to decide whether it holds a complete framed
                // package or a text line. A line terminator met before any '~', or after a '~' but
                // before its '^', marks the data as text. A '^' after a '~' marks a complete
                // frame. If neither is found, Nothing is returned and the bytes stay for a later
                // call.
                TestState state = TestState.Idle;
                int start = 0;
                byte startByte = (byte)'~';
                byte endByte = (byte)'^';
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (state == TestState.Idle)
                    {
                        // While idle, bytes other than '~' and line terminators are skipped, a
                        // stray '^' included. The trim below drops them if a frame follows.
                        if (dataList[i] == startByte)
                        {
                            start = i;
                            state = TestState.StartFound;
                        }
                        else if (TextualIppPackage.PossibleLineTerminators.Any(t => (byte)t == dataList[i]))
                        {
                            state = TestState.DetectedTxt;
                            break;
                        }
                    }
                    else if (state == TestState.StartFound)
                    {
                        // A repeated '~' moves the start forward. For '~~ab^' the frame is taken
                        // as '~ab^', and the trim below drops the extra '~'.
                        if (dataList[i] == startByte)
                        {
                            start = i;
                            continue;
                        }
                        else if (TextualIppPackage.PossibleLineTerminators.Any(t => (byte)t == dataList[i]))
                        {
                            state = TestState.DetectedTxt;
                            break;
                        }
                        else if (dataList[i] == endByte)
                        {
                            state = TestState.DetectedIpp;
                            break;
                        }
                    }
                }
                if (state == TestState.DetectedIpp)
                {
                    // Drops every byte before the chosen '~' so the frame starts at index 0 when
                    // ParsePackage looks it up. Example: 'xy~~ab^' has start 3 and becomes '~ab^'.
                    dataList.RemoveRange(0, start);
                    return TestOuput.Ipp;
                }
                else if (state == TestState.DetectedTxt)
                { return TestOuput.Txt; }
                else
                { return TestOuput.Nothing; }
            }
            /// <summary>
            /// PARSE PACKAGE
            /// </summary>
            private IIppPackage ParsePackage()
            {
                // Removes one package's bytes from the front of the buffer and returns the
                // package. When nothing complete is present it returns null and leaves the buffer
                // untouched. A frame that fails to build also returns null, but its bytes are
                // already removed.
                var testOutput = TestAndCorrectInputData();
                if (testOutput == TestOuput.Txt)
                {
                    // The text package runs from index 0 to the first line terminator. In text
                    // mode, any bytes before that terminator become part of the line, a '~'
                    // included.
                    int packageEnd = dataList.FindIndex(
                        delegate (byte b)
                        {
                            return TextualIppPackage.PossibleLineTerminators.Any(t => (byte)t == b);
                        });
                    // Extends the end past the whole run of consecutive terminators. Example:
                    // terminators at 2 and 3 and another byte at 4: FindIndex gives 2, the loop
                    // stops at 4, and bytes 0 to 3 form the package. The do form always steps past
                    // the first terminator, and the bound check stops at the buffer end.
                    do
                    { packageEnd++; } while ((packageEnd < dataList.Count()) && (TextualIppPackage.PossibleLineTerminators.Any(t => (byte)t == dataList[packageEnd])));
                    List<byte> packetList = dataList.GetRange(0, packageEnd);
                    DebugWriter.TraceCommunication("Received: " + new string(System.Text.Encoding.UTF8.GetChars(packetList.ToArray())), DebugWriter.CommunicationOption.IncomingPackets, DebugWriter.DebugLevelOption.Normal);
                    dataList.RemoveRange(0, packageEnd);
                    return new TextualIppPackage(packetList);
                }
                else if (testOutput == TestOuput.Ipp)
                {
                    // After the trim in TestAndCorrectInputData the '~' is at index 0, and the
                    // first '^' is the one the scan found, since no '^' can sit between them.
                    // Example: '~ab^' gives start 0, end 3, size 4.
                    int packageStart = dataList.IndexOf((byte)'~');
                    int packageEnd = dataList.IndexOf((byte)'^');
                    int packageSize = packageEnd - packageStart + 1;
                    var package = dataList.GetRange(packageStart, packageSize).ToArray();
                    DebugWriter.TraceCommunication("Received: " + new string(System.Text.Encoding.UTF8.GetChars(package)), DebugWriter.CommunicationOption.IncomingPackets, DebugWriter.DebugLevelOption.Normal);
                    var returnPackage = CreateIppPackage(package);
                    // A single '\r' right after the '^' is removed together with the frame rather
                    // than left at the front of the buffer for the next pass.
                    if (dataList.Count > packageEnd + 1)
                    {
                        if (dataList[packageEnd + 1] == '\r')
                        { packageSize++; }
                    }
                    // The bytes are removed even when CreateIppPackage returned null, so a frame
                    // that cannot be built is discarded.
                    dataList.RemoveRange(0, packageSize);
                    return returnPackage;
                }
                else
                { return null; }
            }
            /// <summary>
            /// RESET
            /// </summary>
            public void Reset()
            {
                // Called from Open so bytes left from an earlier session are not parsed as new
                // data.
                dataList.Clear();
            }
            /// <summary>
            /// ADD
            /// </summary>
            /// <param name="data">The data.</param>
            /// <param name="count">The count.</param>
            public void Add(byte[] data, int count)
            {
                // Null data or a non-positive count adds nothing. A count above the array length
                // is clamped to it, and only the first count bytes are appended. Example: a
                // 10-byte array with count 4 appends bytes 0 to 3.
                if ((data != null) && (count > 0))
                {
                    if (count > data.Length)
                    { count = data.Length; }
                    byte[] array;
                    if (count == data.Length)
                    { array = data; }
                    else
                    {
                        array = new byte[count];
                        Array.Copy(data, 0, array, 0, count);
                    }
                    dataList.AddRange(array);
                }
            }
            /// <summary>
            /// PARSE
            /// </summary>
            public List<IIppPackage> Parse()
            {
                // Takes packages from the front until the buffer is empty or ParsePackage returns
                // null. An incomplete frame at the tail therefore stays buffered for the next data
                // event, and packages come out in arrival order.
                var packages = new List<IIppPackage>();
                while (dataList.Count > 0)
                {
                    var package = ParsePackage();
                    if (package == null)
                    { break; }
                    packages.Add(package);
                }
                return packages;
            }
            /// <summary>
            /// INITIALIZES A NEW INSTANCE OF THE PACKAGE PARSER CLASS
            /// </summary>
            /// <param name="capacity">The capacity.</param>
            public PackageParser(int capacity)
            {
                // The capacity only sets the initial size; the list grows as bytes arrive.
                dataList = new List<byte>(capacity);
            }
        }
        /// <summary>
        /// Acknowledge package.
        /// </summary>
        private class AcknowledgeIppPackage : BaseIppPackage
        {
            ///<summary>Type of the acknowledge package.</summary>
            public enum AckStatus
            {
                ///<summary>Everything is ok, including the CRC check.</summary>
                Ok,
                ///<summary>Everything is ok, exception the CRC check was not done by one of the devices.</summary>
                Ok_NoCrc,
                ///<summary>Something is not right.</summary>
                Not_Ok
            }
            ///<summary>Character representing the package type (acknowledge package).</summary>
            public const char COMMAND = 'A';

            #region Private

            /// <summary>
            /// FROM ACK STATUS
            /// </summary>
            /// <param name="value">The value.</param>
            /// <exception cref="System.ArgumentException">Unknown ack status value!</exception>
            private char fromAckStatus(AckStatus value)
            {
                // Maps each status to the single byte sent as the acknowledge's additional data:
                // Ok gives 'O', Ok_NoCrc gives 'o' and Not_Ok gives 'N'.
                switch (value)
                {
                    case AckStatus.Ok: return 'O';
                    case AckStatus.Ok_NoCrc: return 'o';
                    case AckStatus.Not_Ok: return 'N';
                    default: throw new ArgumentException("Unknown ack status value!");
                }
            }
            /// <summary>
            /// TO ACK STATUS
            /// </summary>
            /// <param name="value">The value.</param>
            /// <exception cref="System.ArgumentException">Unknown ack status value!</exception>
            private AckStatus toAckStatus(char value)
            {
                // Reverse of fromAckStatus. An unknown byte throws, which makes the byte[]
                // constructor throw and CreateIppPackage return null.
                switch (value)
                {
                    case 'O': return AckStatus.Ok;
                    case 'o': return AckStatus.Ok_NoCrc;
                    case 'N': return AckStatus.Not_Ok;
                    default: throw new ArgumentException("Unknown ack status value!");
                }
            }
            #endregion //Private

            /// <summary>
            /// COMMAND
            /// </summary>
            protected override char Command
            {
                get
                {
                    return COMMAND;
                }
            }
            /// <summary>
            /// ADDITIONAL DATA
            /// </summary>
            protected override byte[] AdditionalData
            {
                get
                {
                    // A new one-byte array is built from the current Status on every read.
                    return new byte[] { (byte)(fromAckStatus(Status)) };
                }
            }
            /// <summary>
            /// MIN PACKAGE SIZE
            /// </summary>
            protected override int MinPackageSize
            {
                get
                {
                    // One byte more than the base minimum, for the status byte.
                    return base.MinPackageSize + 1;
                }
            }

            ///<summary>Acknowledge packages do not demand an acknowladge.</summary>
            public override bool DemandAcknowledge
            {
                // Because this is false, send writes an acknowledge without waiting for an answer,
                // and DataReceiveHandler routes incoming acknowledges to
                // ProcessReceivedAcknowlePackage, which sends nothing back.
                get { return false; }
            }
            private AckStatus status;
            ///<summary>Acknowledge packages status (Ok, Ok_NoCrc, Not_Ok).</summary>
            public AckStatus Status
            {
                get { return status; }
            }

            ///<summary>Acknowledge packages do not contain any content.</summary>
            public override IList<byte> GetContent()
            {
                return null;
            }


            /// <summary>
            /// INITIALIZES A NEW INSTANCE OF THE ACK IPP PACKAGE CLASS
            /// </summary>
            /// <param name="fromDevice">From device.</param>
            /// <param name="toDevice">To device.</param>
            /// <param name="srcPort">The source port.</param>
            /// <param name="dstPort">The destination port.</param>
            /// <param name="status">The status.</param>
            public AcknowledgeIppPackage(
                char fromDevice,
                char toDevice,
                char srcPort,
                char dstPort,
                AckStatus status)
                : base(fromDevice, toDevice, srcPort, dstPort)
            {
                this.status = status;
            }
            /// <summary>
            /// INITIALIZES A NEW INSTANCE OF THE ACK IPP PACKAGE CLASS
            /// </summary>
            /// <param name="serializedPackage">A serialized input package.</param>
            /// <exception cref="Exception"> If there is a problem durring construction.</exception>
            public AcknowledgeIppPackage(byte[] serializedPackage)
                : base(serializedPackage)
            {
                // Rejects input shorter than MinPackageSize before the status byte at index 7 is
                // read.
                if (serializedPackage.Length < MinPackageSize)
                    throw new BaseIppPackage.ParseException(serializedPackage);
                // When the CRC check failed the status byte is not used and Not_Ok is stored
                // instead, which makes a waiting send spend a try and resend.
                if (CrcStatus != CrcStatusType.Invalid)
                    status = toAckStatus((char)serializedPackage[7]);
                else
                    status = AckStatus.Not_Ok;
            }
        }
        /// <summary>
        /// CONTROL IPP PACKAGE
        /// </summary>
        private class ControlIppPackage : DataIppPackage
        {
            /// <summary>
            /// COMMAND
            /// </summary>
            public const char COMMAND = 'C';
            /// <summary>
            /// COMMAND
            /// </summary>
            protected override char Command
            {
                get
                {
                    return COMMAND;
                }
            }

            /// <summary>
            /// INITIALIZES A NEW INSTANCE OF THE CONTROL IPP PACKAGE CLASS
            /// </summary>
            /// <param name="serializedPackage">The serialized package.</param>
            public ControlIppPackage(byte[] serializedPackage) : base(serializedPackage) { }

            /// <summary>
            /// INITIALIZES A NEW INSTANCE OF THE CONTROL IPP PACKAGE CLASS
            /// </summary>
            /// <param name="fromDevice">From device.</param>
            /// <param name="toDevice">To device.</param>
            /// <param name="srcPort">The source port.</param>
            /// <param name="dstPort">The destination port.</param>
            /// <param name="content">The content.</param>
            /// <param name="encoding">The encoding.</param>
            public ControlIppPackage(char fromDevice, char toDevice, char srcPort, char dstPort, IList<byte> content, Encoding encoding)
                : base(fromDevice, toDevice, srcPort, dstPort, content, encoding) { }
        }

        /// <summary>
        /// NEW IPP PACKAGE EVENT HANDLER
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public delegate void NewIppPackageEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Called when a new IppPacket arrives.
        /// </summary>
        public event NewIppPackageEventHandler NewIppPackage;

        ///<summary>Result of trying to receive a package.</summary>
        public enum ReceiveResult
        {
            ///<summary>Ok.</summary>
            Ok,
            ///<summary>Timeout.</summary>
            Timeout,
            ///<summary>Closed connection.</summary>
            Connection_Closed
        }
        /// <summary>
        /// Set by Dispose(bool) on its first call so repeated Dispose calls do nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// DISPOSE
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Only an explicit Dispose closes the link and releases the events. Close runs
                // first so DataReceiveHandler, which sets these events, is detached before they
                // are disposed.
                if (disposing)
                {
                    Close();
                    receivedPackageEvent.Dispose();
                    receivedAcknowledgePackageEvent.Dispose();
                    receivedTextualPackageAnswerEvent.Dispose();
                    connectionEstablishedEvent.Dispose();
                }
                disposed = true;
            }
        }
        /// <summary>
        /// DISPOSE
        /// </summary>
        public void Dispose()
        {
            DebugWriter.TraceWorkflow("Disposing of the ipp connection.", DebugWriter.DebugLevelOption.Normal);
            Dispose(true);
            GC.SuppressFinalize(this);
            DebugWriter.TraceWorkflow("Ipp connection disposed.", DebugWriter.DebugLevelOption.Normal);
        }

        ///<summary>Result of send.</summary>
        public enum SendResult
        {
            ///<summary>Ok.</summary>
            Ok,
            ///<summary>Acknowledge was expected!</summary>
            Not_Ack,
            ///<summary>Timeout.</summary>
            Timeout,
            ///<summary>Closed connection.</summary>
            Connection_Closed
        }
        /// <summary>
        /// Guards reads of isOpen, both packet ids, the connection table and the latest
        /// acknowledge, which the receive thread and sending threads share.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Initial capacity of the parser buffer, 131072 bytes.
        /// </summary>
        private const int BUFFER_SIZE = 128 * 1024;
        private IIppLink ippLink;
		/// <summary>
		/// Milliseconds that send waits on each try for an acknowledge or text answer, and that
		/// SendHandShake waits for the SYN-ACK.
		/// </summary>
		private int sendTimeout;
		/// <summary>
		/// Milliseconds that ReceivePackage waits when the queue is empty.
		/// </summary>
		private int receiveTimeout;
		/// <summary>
		/// Number of tries send makes before returning Timeout and marking the device not
		/// connected.
		/// </summary>
		private int retryCount;
        private PackageParser packageParser;
        /// <summary>
        /// Filled by the receive thread and drained by ReceivePackage; a ConcurrentQueue lets both
        /// run at once.
        /// </summary>
        private ConcurrentQueue<IIppPackage> receivedPackages;
		/// <summary>
		/// Signalled for each queued package to wake a waiting ReceivePackage.
		/// </summary>
		private System.Threading.AutoResetEvent receivedPackageEvent;

        AcknowledgeIppPackage receivedAcknowledgePackage;
        /// <summary>
        /// The getter returns a new package rebuilt from the stored one's serialized bytes, so the
        /// caller holds its own instance while the receive thread may store a newer one. send reads
        /// it only after receivedAcknowledgePackageEvent fired, when a value has been stored.
        /// </summary>
        private AcknowledgeIppPackage ReceivedAcknowledgePackage
        {
            get
            {
                AcknowledgeIppPackage aip;
                lock (locker)
                {
                    aip = new AcknowledgeIppPackage(receivedAcknowledgePackage.Serialize());
                }
                return aip;
            }
            set
            {
                lock (locker) { receivedAcknowledgePackage = value; }
            }
        }
        /// <summary>
        /// Set when an acknowledge arrives; send resets it before each write and then waits on it.
        /// </summary>
        private System.Threading.AutoResetEvent receivedAcknowledgePackageEvent;
        /// <summary>
        /// Set when any text package arrives; send waits on it for text packages whose
        /// WaitForAnswer is true.
        /// </summary>
        private System.Threading.AutoResetEvent receivedTextualPackageAnswerEvent;
        /// <summary>
        /// Serializes writes to the link so bytes from different threads do not interleave. Those
        /// threads are callers, handshake tasks and the receive thread sending acknowledges.
        /// </summary>
        private object txLocker = new object();

		private bool isOpen;

        /// <summary>
        /// Lets one handshake run at a time; a second SendHandShake blocks until the first returns.
        /// </summary>
        private object handshakeLock = new object();
        private BaseIppPackage.PacketTypeId lastSentPacketId;

        private object doingHandshakeLock = new object();
        private bool doingHandshake;
        /// <summary>
        /// Read by the receive thread so it does not start another handshake task while one is
        /// running. It has its own lock, separate from locker.
        /// </summary>
        private bool DoingHandshake
        {
            get
            {
                bool retVal;
                lock (doingHandshakeLock)
                {
                    retVal = doingHandshake;
                }
                return retVal;
            }
            set
            {
                lock (doingHandshakeLock)
                {
                    doingHandshake = value;
                }
            }
        }
        BaseIppPackage.PacketTypeId lastReceivedPacketId;
        /// <summary>
        /// Id of the last accepted standard package, used to drop a resent copy that carries the
        /// same id.
        /// </summary>
        private BaseIppPackage.PacketTypeId LastReceivedPacketId
        {
            get
            {
                BaseIppPackage.PacketTypeId retVal;
                lock (locker)
                {
                    retVal = lastReceivedPacketId;
                }
                return retVal;
            }
            set
            {
                lock (locker) { lastReceivedPacketId = value; }
            }
        }
        /// <summary>
        /// Id of the last package whose send completed; SetCorrectPacketId derives the next id from
        /// it.
        /// </summary>
        private BaseIppPackage.PacketTypeId LastSentPacketId
        {
            get
            {
                BaseIppPackage.PacketTypeId retVal;
                lock (locker)
                {
                    retVal = lastSentPacketId;
                }
                return retVal;
            }
            set
            {
                lock (locker) { lastSentPacketId = value; }
            }
        }

		/// <summary>
		/// Maps a device character to whether a handshake with it completed; a missing key counts
		/// as not connected.
		/// </summary>
		private System.Collections.Generic.Dictionary<char, bool> connectionStatusTable;
        /// <summary>
        /// Set when a SYN-ACK answer arrives, ending the wait in SendHandShake.
        /// </summary>
        System.Threading.AutoResetEvent connectionEstablishedEvent;

		private void SetIsConnected(char toDevice, bool value)
		{
            DebugWriter.TraceWorkflow(string.Format("Setting connection to device: {0}, ({1})", toDevice, value), DebugWriter.DebugLevelOption.Normal);
			lock(locker)
			{
				// Both ids go back to None on every change. After a handshake the next sent
				// package therefore gets Zero, and the first received one cannot match the stored
				// id.
				lastSentPacketId = BaseIppPackage.PacketTypeId.None;
				lastReceivedPacketId = BaseIppPackage.PacketTypeId.None;
				connectionStatusTable[toDevice] = value;
			}
            DebugWriter.TraceWorkflow("Connection set.", DebugWriter.DebugLevelOption.Normal);
		}

		/// <summary>
		/// Queues the package before raising NewIppPackage, so a handler can already fetch it with
		/// ReceivePackage. The handler runs on the receive thread.
		/// </summary>
		private void AddNewPackage(IIppPackage package)
		{
			receivedPackages.Enqueue(package);
			receivedPackageEvent.Set();
			OnNewIppPackage(EventArgs.Empty);
		}

        private void ProcessReceivedAcknowlePackage(AcknowledgeIppPackage package)
        {
            if (package != null)
            {
                // The setter stores it under locker before the event wakes send, so the getter
                // sees this package.
                ReceivedAcknowledgePackage = package;
                receivedAcknowledgePackageEvent.Set();
            }
        }
        private void ProcessReceivedControlPackage(ControlIppPackage package)
        {
            if (package == null)
            { return; }
            // A SYN from the peer is answered with SYN-ACK, devices and ports swapped. The peer
            // stays marked not connected until its ACK arrives.
            if (IppPackageHelper.ConvertByteListToText(package.GetContent()) == "SYN")
            { 
                var response = new ControlIppPackage(package.ToDevice, package.FromDevice, package.DstPort, package.SrcPort, IppPackageHelper.ConvertTextToByteList("SYN-ACK"), DataIppPackage.Encoding.Utf8);
                // With NoAck, SetCorrectPacketId leaves the id alone, so handshake packages do not
                // advance the alternating id.
                response.PacketId = BaseIppPackage.PacketTypeId.NoAck;
                send(response);
                SetIsConnected(package.FromDevice, false);
            }
            else if (IppPackageHelper.ConvertByteListToText(package.GetContent()) == "SYN-ACK")
            {
                // A SYN-ACK answers a SYN this side sent. This side replies ACK, marks the peer
                // connected and releases the wait in SendHandShake.
                var response = new ControlIppPackage(package.ToDevice, package.FromDevice, package.DstPort, package.SrcPort, IppPackageHelper.ConvertTextToByteList("ACK"), DataIppPackage.Encoding.Utf8);
                response.PacketId = BaseIppPackage.PacketTypeId.NoAck;
                send(response);
                SetIsConnected(package.FromDevice, true);
                connectionEstablishedEvent.Set();
            }
            else if (IppPackageHelper.ConvertByteListToText(package.GetContent()) == "ACK")
            {
                // An ACK completes a handshake that the peer answered; content other than the
                // three handshake words is ignored.
                SetIsConnected(package.FromDevice, true);
            }
        }

        private void ProcessReceivedStandardPackage(StandardIppPackage package)
        {
            if (package == null)
            { return; }
            if (package.DemandAcknowledge)
            {
                AcknowledgeIppPackage.AckStatus acknowledgeStatus;
                // An acknowledge is sent even for a package with a bad CRC, carrying Not_Ok so the
                // sender retries. Valid gives Ok, and any other CRC status gives Ok_NoCrc. The
                // package's id is echoed back.
                if (package.CrcStatus == BaseIppPackage.CrcStatusType.Invalid)
                    acknowledgeStatus = AcknowledgeIppPackage.AckStatus.Not_Ok;
                else if (package.CrcStatus == BaseIppPackage.CrcStatusType.Valid)
                    acknowledgeStatus = AcknowledgeIppPackage.AckStatus.Ok;
                else
                    acknowledgeStatus = AcknowledgeIppPackage.AckStatus.Ok_NoCrc;

                var acknowledgePackage = new AcknowledgeIppPackage(package.ToDevice, package.FromDevice, package.DstPort, package.SrcPort, acknowledgeStatus);
                acknowledgePackage.PacketId = package.PacketId;
                send(acknowledgePackage);
            }
            // Packages with a bad CRC are not queued; the sender's retry brings a new copy.
            if (package.CrcStatus == BaseIppPackage.CrcStatusType.Invalid)
            { return; }
            // A resent copy carries the same id as the last accepted package, because the sender
            // keeps the id until a good acknowledge arrives. The copy is acknowledged again but
            // not queued twice. NoAck packages do not update the stored id.
            if (package.PacketId != LastReceivedPacketId)
            {
                if (package.PacketId != BaseIppPackage.PacketTypeId.NoAck)
                {
                    LastReceivedPacketId = package.PacketId;
                }
                AddNewPackage(package);
            }
            else
            { DebugWriter.TraceCommunication("ACK was resent!", DebugWriter.CommunicationOption.IncomingPackets, DebugWriter.DebugLevelOption.Warning); }
        }
        private void ProcessReceivedTextualPackage(TextualIppPackage package)
        {
            if (package == null)
            { return; }
            // Any text package signals the answer event, whether or not a send is waiting, and is
            // then queued.
            receivedTextualPackageAnswerEvent.Set();
            AddNewPackage(package);
        }


        /// <summary>
        /// True while DataReceiveHandler runs; Close polls it so the link is not detached in the
        /// middle of a batch.
        /// </summary>
        bool inReceiving;
        private void DataReceiveHandler(object sender, EventArgs e)
        {
            inReceiving = true;
            DebugWriter.TraceWorkflow("Receiving data.", DebugWriter.DebugLevelOption.Normal);
            try
            {
                // Drains everything the link reports, buffering chunk by chunk, and then parses
                // once.
                while (ippLink.BytesToRead > 0)
                {
                    DebugWriter.TraceWorkflow(string.Format("Available {0} bytes of data.", ippLink.BytesToRead), DebugWriter.DebugLevelOption.Normal);
                    byte[] data = new byte[ippLink.BytesToRead];
                    // Only readCount bytes go to the parser, since Read may return fewer than
                    // requested.
                    var readCount = ippLink.Read(data, 0, data.Length);
                    DebugWriter.TraceWorkflow(string.Format("Received {0} bytes of data.", readCount), DebugWriter.DebugLevelOption.Normal);
                    DebugWriter.TraceCommunication("Raw data received: " + new string(System.Text.Encoding.UTF8.GetChars(data)) + System.Environment.NewLine, DebugWriter.CommunicationOption.IncomingRawData, DebugWriter.DebugLevelOption.Normal);
                    packageParser.Add(data, readCount);
                }
                DebugWriter.TraceWorkflow("Parsing packages.", DebugWriter.DebugLevelOption.Normal);
                var packages = packageParser.Parse();
                if (packages.Count > 0)
                {
                    DebugWriter.TraceWorkflow(string.Format("Found {0} packages.", packages.Count), DebugWriter.DebugLevelOption.Normal);
                    foreach (var item in packages)
                    {
                        // Control packages are handled whatever the connection state, since they
                        // carry the handshake. Any other framed package from a device not marked
                        // connected is dropped, and a handshake with the roles swapped starts on a
                        // background task unless one is running. It must not run here, because its
                        // SYN-ACK can only be processed once this handler returns.
                        if (item is BaseIppPackage)
                        {
                            var package = item as BaseIppPackage;
                            if (package != null)
                            {
                                if (package is ControlIppPackage)
                                { ProcessReceivedControlPackage(package as ControlIppPackage); }
                                else if (!IsConnected(package.FromDevice))
                                {
                                    if (!DoingHandshake)
                                    {
                                        System.Threading.Tasks.Task.Factory.StartNew(
                                            () => SendHandShake(package.ToDevice, package.FromDevice, package.DstPort, package.SrcPort));
                                    }
                                }
                                else if (package is AcknowledgeIppPackage)
                                { ProcessReceivedAcknowlePackage(item as AcknowledgeIppPackage); }
                                else if (package is StandardIppPackage)
                                { ProcessReceivedStandardPackage(item as StandardIppPackage); }
                            }
                        }
                        else if (item is TextualIppPackage)
                        { ProcessReceivedTextualPackage(item as TextualIppPackage); }
                    }
                }
                else
                { DebugWriter.TraceWorkflow("No package found.", DebugWriter.DebugLevelOption.Normal); }
            }
            catch (Exception ex)
            {
                // Exceptions from reading, parsing or handlers are logged and not rethrown;
                // packages after the failing one in this batch are not processed.
                DebugWriter.TraceWorkflow("Exception in datareceivehandler: " + ex.Message, DebugWriter.DebugLevelOption.Error);
            }
            finally
            {
                // Cleared in finally so Close never waits forever after an exception.
                inReceiving = false;
                DebugWriter.TraceWorkflow("Done receiving.", DebugWriter.DebugLevelOption.Normal);
            }
        }

        /// <summary>
        /// Raises the new ipp package event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected virtual void OnNewIppPackage(EventArgs e)
        {
            // Runs on the thread that called DataReceiveHandler.
            if (NewIppPackage != null)
            { NewIppPackage(this, e); }
        }

        ///<summary>Called by the user to set up the connection.</summary>
		public IppConnection(IIppLink ippLink, int sendTimeoutInMiliseconds, int receiveTimeoutInMiliseconds, int retryCount)
		{
			DebugWriter.TraceWorkflow("Creating a new ipp connection.", DebugWriter.DebugLevelOption.Normal);
			// No I/O happens here; Open attaches the handler and opens the link.
			this.ippLink = ippLink;
			sendTimeout = sendTimeoutInMiliseconds;
			receiveTimeout = receiveTimeoutInMiliseconds;
			this.retryCount = retryCount;
			connectionStatusTable = new System.Collections.Generic.Dictionary<char, bool>();
            receivedPackages = new ConcurrentQueue<IIppPackage>();
			receivedPackageEvent = new System.Threading.AutoResetEvent(false);
            receivedAcknowledgePackageEvent = new System.Threading.AutoResetEvent(false);
            receivedTextualPackageAnswerEvent = new System.Threading.AutoResetEvent(false);
            connectionEstablishedEvent = new System.Threading.AutoResetEvent(false);
            packageParser = new PackageParser(BUFFER_SIZE);
            DebugWriter.TraceWorkflow("Ipp connection created.", DebugWriter.DebugLevelOption.Normal);
		}

        ///<summary>Value indicating whether the connection is opened.</summary>
		public bool IsOpen
		{
			get
			{
                DebugWriter.TraceWorkflow("Checking if ipp connection is open.", DebugWriter.DebugLevelOption.Normal);
				bool tempResult;
				lock(locker)
				{ tempResult = isOpen; }
                DebugWriter.TraceWorkflow(string.Format("Result of checking for open ipp connection: {0}", tempResult), DebugWriter.DebugLevelOption.Normal);
                return tempResult;
			}
		}
        ///<summary>Returns the number of available packages.</summary>
		public int AvailablePackagesCount
		{
			get
			{
                DebugWriter.TraceWorkflow(string.Format("Client checking for avaliable packages {0}", receivedPackages.Count), DebugWriter.DebugLevelOption.Normal);
				return this.receivedPackages.Count;
			}
		}
        ///<summary>Returns true if there are any packages available.</summary>
		public bool ArePackagesAvailable
		{
			get
			{
                DebugWriter.TraceWorkflow(string.Format("Client checking if packages are available ({0}).", receivedPackages.Count > 0), DebugWriter.DebugLevelOption.Normal);
                return receivedPackages.Count > 0;
			}
		}
        ///<summary>Returns true if connected to the specified device.</summary>
		public bool IsConnected(char toDevice)
		{
			DebugWriter.TraceWorkflow(string.Format("Checking if connected to device. (Name = {0})", toDevice), DebugWriter.DebugLevelOption.Normal);
            bool retValue;
            lock (locker)
			{
				// Devices never handshaken with count as not connected.
				if (!connectionStatusTable.ContainsKey(toDevice))
				{
                    retValue = false;
				}
				else
				{
				    retValue = connectionStatusTable[toDevice];
				}
			}
            DebugWriter.TraceWorkflow(string.Format("Result of check: {0}", retValue), DebugWriter.DebugLevelOption.Normal);
            return retValue;
		}
		
        ///<summary>Returns the recommended maximum size of a readable package.</summary>
		public int RecommendedMaxReadPacketSizeInBytes
		{
			get { return ippLink.RecommendedReadBufferSize; }
		}
		///<summary>Returns the recommended maximum size of a writtable package.</summary>
		public int RecommendedMaxWritePacketSizeInBytes
		{
			get { return ippLink.RecommendedWriteBufferSize; }
		}

        ///<summary>Sends a package using the opened connection.</summary>
		public SendResult SendPackage(IIppPackage package)
		{
			DebugWriter.TraceWorkflow("Client wants to send package.", DebugWriter.DebugLevelOption.Normal);
            // Text packages skip the handshake. A framed package triggers one only when its target
            // is not connected, with the package's own sender device and ports used for the SYN.
            if (!IsOpen)
            {
                DebugWriter.TraceWorkflow("Returning because of closed connection.", DebugWriter.DebugLevelOption.Normal);
                return SendResult.Connection_Closed;
            }
			var processed = package as BaseIppPackage;
			if (processed != null)
			{
				DebugWriter.TraceWorkflow("It's an ipp package", DebugWriter.DebugLevelOption.Normal);
				if (!IsConnected(processed.ToDevice))
				{
                    DebugWriter.TraceWorkflow(string.Format("Not connected to the remote device (Name = {0}).", processed.ToDevice), DebugWriter.DebugLevelOption.Warning);
					var handshakeResult = SendHandShake(processed.FromDevice, processed.ToDevice, processed.SrcPort, processed.DstPort);
					if (handshakeResult != SendResult.Ok)
					{
                        DebugWriter.TraceWorkflow("Result of sending package: " + Enum.GetName(typeof(SendResult), handshakeResult), DebugWriter.DebugLevelOption.Normal);
						return handshakeResult;
					}
				}
			}
            else
            { DebugWriter.TraceWorkflow("It's a textual package.", DebugWriter.DebugLevelOption.Normal); }
            // A failed handshake returns its result before this point, so the package is sent only
            // to a connected device or as text.
            var sendResult = send(package);
            DebugWriter.TraceWorkflow("Result of sending package: " + Enum.GetName(typeof(SendResult), sendResult), DebugWriter.DebugLevelOption.Normal);
            return sendResult;
		}

		///<summary>Sends a handshake to the specified device.</summary>
        public SendResult SendHandShake(char fromDevice, char toDevice, char srcPort, char dstPort)
        {
            DebugWriter.TraceWorkflow(string.Format("Sending handshake to device. (Name = {0})", toDevice), DebugWriter.DebugLevelOption.Normal);
            // handshakeLock is held through the whole wait, so concurrent handshakes run one after
            // another.
            lock (handshakeLock)
            {
                DebugWriter.TraceWorkflow("Creating SYN package.", DebugWriter.DebugLevelOption.Normal);
                DoingHandshake = true;
                var package = new ControlIppPackage(fromDevice, toDevice, srcPort, dstPort, IppPackageHelper.ConvertTextToByteList("SYN"), DataIppPackage.Encoding.Utf8);
                package.PacketId = BaseIppPackage.PacketTypeId.NoAck;
                // Reset before sending so a SYN-ACK signal left from an earlier handshake does not
                // end this one's wait.
                connectionEstablishedEvent.Reset();
                var sendResult = send(package);
                if (sendResult != SendResult.Ok)
                {
                    DoingHandshake = false;
                    DebugWriter.TraceWorkflow("Handshake failed.", DebugWriter.DebugLevelOption.Normal);
                    return sendResult;
                }
                // Waits up to sendTimeout ms for ProcessReceivedControlPackage to see the peer's
                // SYN-ACK. DoingHandshake is cleared on every exit path.
                if (!connectionEstablishedEvent.WaitOne(sendTimeout))
                {
                    DoingHandshake = false;
                    DebugWriter.TraceWorkflow("Handshake timeout.", DebugWriter.DebugLevelOption.Normal);
                    return SendResult.Timeout;
                }
                DoingHandshake = false;
                DebugWriter.TraceWorkflow("Handshake succedded.", DebugWriter.DebugLevelOption.Normal);
                return SendResult.Ok;
            }
        }
        /// <summary>
        /// Alternates the id between Zero and One based on the last completed send; any other last
        /// id, such as None after a handshake, starts at Zero. Example: last sent One gives Zero,
        /// and then Zero gives One. LastSentPacketId changes only on success, so each retry of one
        /// package gets the same id, which lets the receiver spot duplicates.
        /// </summary>
        private void SetCorrectPacketId(DataIppPackage package)
        {
            DebugWriter.TraceWorkflow("Setting correct packet id.", DebugWriter.DebugLevelOption.Normal);
            if (package.PacketId == BaseIppPackage.PacketTypeId.NoAck)
            { DebugWriter.TraceWorkflow("Package is of no ack type, that means there is nothing to set.", DebugWriter.DebugLevelOption.Normal); }
            else if (LastSentPacketId == BaseIppPackage.PacketTypeId.Zero)
            {
                DebugWriter.TraceWorkflow("Previous id was 0, setting to 1.", DebugWriter.DebugLevelOption.Normal);
                package.PacketId = BaseIppPackage.PacketTypeId.One;
            }
            else if (LastSentPacketId == BaseIppPackage.PacketTypeId.One)
            {
                DebugWriter.TraceWorkflow("Previous id was 1, setting 0.", DebugWriter.DebugLevelOption.Normal);
                package.PacketId = BaseIppPackage.PacketTypeId.Zero;
            }
            else
            {
                DebugWriter.TraceWorkflow("Setting to 0.", DebugWriter.DebugLevelOption.Normal);
                package.PacketId = BaseIppPackage.PacketTypeId.Zero;
            }
            DebugWriter.TraceWorkflow("Correct packet id set.", DebugWriter.DebugLevelOption.Normal);
        }
        /// <summary>
        /// Only packages that are DataIppPackage update LastSentPacketId; any other package, an
        /// acknowledge for example, leaves it as it is.
        /// </summary>
        private void SetLastSentPackageId(IIppPackage package)
        {
            DebugWriter.TraceWorkflow("Setting last sent package id.", DebugWriter.DebugLevelOption.Normal);
            var dataPackage = package as DataIppPackage;
            if (dataPackage != null)
            {
                LastSentPacketId = dataPackage.PacketId;
                DebugWriter.TraceWorkflow("Last sent package id set.", DebugWriter.DebugLevelOption.Normal);
            }
            else
            { DebugWriter.TraceWorkflow("Last sent package id not set because the package is null.", DebugWriter.DebugLevelOption.Warning); }
        }
        /// <summary>
        /// Writes the package and waits, as its type needs, for an acknowledge or a text answer. A
        /// timeout or a Not_Ok acknowledge costs one try and repeats the write. Ok is returned on
        /// the first try that completes, and Timeout once the tries run out.
        /// </summary>
        private SendResult send(IIppPackage package)
		{
            DebugWriter.TraceWorkflow("Internal send package method called from thread: " + System.Threading.Thread.CurrentThread.Name, DebugWriter.DebugLevelOption.Normal);
			if (!IsOpen)
			{
                DebugWriter.TraceWorkflow("Returning because of closed connection.", DebugWriter.DebugLevelOption.Warning);
                return SendResult.Connection_Closed;
			}

			// With retryCount 0 the loop never runs and Timeout is returned.
			int tries = retryCount;
            var tPackage = package as TextualIppPackage;
            Func<bool> needsTxtResponse = () => tPackage != null ? tPackage.WaitForAnswer : false; 
			while (tries > 0)
			{
                //Set correct packet id.
                var dataIppPackage = package as DataIppPackage;
                // The id is set inside the loop, but because a failed try leaves LastSentPacketId
                // unchanged, a retry reuses the same id.
                if (dataIppPackage != null)
                {
                    SetCorrectPacketId(dataIppPackage);
                }
                // The events are reset below before the write, so a signal left from an earlier
                // package cannot end this try's wait.
                var serializedPackage = package.Serialize();
                //Reset the acknowledgement event.
                if (package.DemandAcknowledge)
                    receivedAcknowledgePackageEvent.Reset();
                else if(needsTxtResponse())
                    receivedTextualPackageAnswerEvent.Reset();
                //Output data
                DebugWriter.TraceCommunication("Sent: " + System.Text.Encoding.UTF8.GetString(serializedPackage), DebugWriter.CommunicationOption.OutgoingPackets, DebugWriter.DebugLevelOption.Normal);
                //Write the data.
                lock (txLocker)
                { ippLink.Write(serializedPackage, 0, serializedPackage.Length); }
                //Wait for either acknowledgement or textual response.
                if (package.DemandAcknowledge)
                {
                    DebugWriter.TraceWorkflow("Package demanding an acknowledge.", DebugWriter.DebugLevelOption.Normal);
                    //Wait for acknowlede.
                    var receiveResult = receivedAcknowledgePackageEvent.WaitOne(sendTimeout);
                    //Check if the acknowledgement event was set or we timeouted.
                    if (!receiveResult)
                    {
                        // A missing acknowledge costs one try and resends the package.
                        DebugWriter.TraceWorkflow("Acknowledge timeout.", DebugWriter.DebugLevelOption.Normal);
                        tries--;
                        continue;
                    }
                    // Read through the property to get a copy taken under locker. A Not_Ok status
                    // costs one try and resends the same package with the same id.
                    var ack = ReceivedAcknowledgePackage;
                    //Check the state of the acknowledge.
                    if (ack.Status == AcknowledgeIppPackage.AckStatus.Not_Ok)
                    {
                        DebugWriter.TraceWorkflow("Acknowledge not ok.", DebugWriter.DebugLevelOption.Normal);
                        tries--;
                        continue;
                    }
                    //Keep the id of the last package sent.
                    SetLastSentPackageId(package);
                    // Ok and Ok_NoCrc both count as delivered, and the id is recorded.
                    break;
                }
                else if (needsTxtResponse())
                {
                    // Any incoming text package counts as the answer. This branch does not update
                    // LastSentPacketId.
                    DebugWriter.TraceWorkflow("Waiting for a reply from a textual package.", DebugWriter.DebugLevelOption.Normal);
                    if (!receivedTextualPackageAnswerEvent.WaitOne(sendTimeout))
                    {
                        DebugWriter.TraceWorkflow("Reply timeout.", DebugWriter.DebugLevelOption.Normal);
                        tries--;
                        continue;
                    }
                    break;
                }
                else
                {
                    // Packages that expect nothing back are written once and count as delivered.
                    SetLastSentPackageId(package);
                    break;
                }
			}
            //Check why the while loop ended.
			if (tries == 0)
			{
                //Handle device as not connected.
                var fp = package as BaseIppPackage;
                // Running out of tries marks the target device not connected, so the next
                // SendPackage to it starts with a handshake.
                if (fp != null)
                    SetIsConnected(fp.ToDevice, false);
                DebugWriter.TraceWorkflow("Result of internal sending package: " + Enum.GetName(typeof(SendResult), SendResult.Timeout), DebugWriter.DebugLevelOption.Warning);
                return SendResult.Timeout;
			}
            DebugWriter.TraceWorkflow("Result of internal sending package: " + Enum.GetName(typeof(SendResult), SendResult.Ok), DebugWriter.DebugLevelOption.Normal);
			return SendResult.Ok;
		}

        ///<summary>Receives a package using the opened connection.</summary>
        public ReceiveResult ReceivePackage(out IIppPackage package)
        {
            // Checks the queue first and returns at once; only an empty queue waits, for up to
            // receiveTimeout ms.
            DebugWriter.TraceWorkflow("Client called ReceivePackage.", DebugWriter.DebugLevelOption.Normal);
            package = null;
            if (!IsOpen)
            {
                DebugWriter.TraceWorkflow("No package for client, connection closed.", DebugWriter.DebugLevelOption.Warning);
                return ReceiveResult.Connection_Closed;
            }
            if (receivedPackages.TryDequeue(out package))
            {
                DebugWriter.TraceWorkflow("Got package for client.", DebugWriter.DebugLevelOption.Normal);
                // Clears a pending signal. Another queued package is still found by the queue
                // check on the next call.
                receivedPackageEvent.Reset();
                return ReceiveResult.Ok;
            }

            if (!receivedPackageEvent.WaitOne(receiveTimeout))
            {
                DebugWriter.TraceWorkflow("No package, timeout.", DebugWriter.DebugLevelOption.Warning);
                return ReceiveResult.Timeout;
            }

            // If another caller took the package between the signal and this dequeue, the call
            // reports Timeout.
            if (!receivedPackages.TryDequeue(out package))
            {
                DebugWriter.TraceWorkflow("Got package for client.", DebugWriter.DebugLevelOption.Normal);
                return ReceiveResult.Timeout;
            }

            DebugWriter.TraceWorkflow("Got package for client.", DebugWriter.DebugLevelOption.Normal);
            return ReceiveResult.Ok;
        }

        ///<summary>Opens the connection to be able to send or receive packages.</summary>
        public void Open()
        {
            DebugWriter.TraceWorkflow("Opening ipp connection.", DebugWriter.DebugLevelOption.Normal);
			if (this.IsOpen)
			{
                DebugWriter.TraceWorkflow("Ipp connection already opened.", DebugWriter.DebugLevelOption.Warning);
				return;
			}
			// Clears ids, connection table, events and parser buffer so nothing from before a
			// Close is seen in the new session.
			lastSentPacketId = BaseIppPackage.PacketTypeId.None;
			lastReceivedPacketId = BaseIppPackage.PacketTypeId.None;
			connectionStatusTable.Clear();
			receivedPackageEvent.Reset();
            receivedAcknowledgePackageEvent.Reset();
            receivedTextualPackageAnswerEvent.Reset();
            connectionEstablishedEvent.Reset();
            packageParser.Reset();
            // The handler is attached before the link opens, so it is in place when the link
            // starts delivering data.
            ippLink.DataReceived += new EventHandler(DataReceiveHandler);
            inReceiving = false;
            IIppPackage package = null;
            DebugWriter.TraceWorkflow(string.Format("Cleaning stale packages. (Count = {0})", receivedPackages.Count), DebugWriter.DebugLevelOption.Normal);
            // Empties the queue so packages left from a previous session are not handed to
            // ReceivePackage.
            while(receivedPackages.Count > 0)
            { 
                receivedPackages.TryDequeue(out package); 
            }
            DebugWriter.TraceWorkflow("Stale packages cleaned.", DebugWriter.DebugLevelOption.Normal);
			// If the link fails to open, the exception is swallowed and IsOpen stays false;
			// callers find out through IsOpen.
			try
			{ ippLink.Open(); }
			catch
			{
            	isOpen = false;
				return;
			}
			
			isOpen = true;
            DebugWriter.TraceWorkflow("Ipp connection opened.", DebugWriter.DebugLevelOption.Normal);
        }
        ///<summary>Closes the connection.</summary>
        public void Close()
        {
            DebugWriter.TraceWorkflow("Closing ipp connection.", DebugWriter.DebugLevelOption.Normal);
            // Calling Close on a closed connection only logs and returns, which Dispose relies on.
            if (!isOpen)
            {
                DebugWriter.TraceWorkflow("Ipp connection already closed.", DebugWriter.DebugLevelOption.Warning);
                return;
            }
            DebugWriter.TraceWorkflow("Waiting while in receiving. (" + inReceiving + ")", DebugWriter.DebugLevelOption.Normal);
            // Waits for a running DataReceiveHandler to finish, polling every 10 ms, before
            // detaching.
            while (inReceiving)
            { System.Threading.Thread.Sleep(10); }
            DebugWriter.TraceWorkflow("No receiving from now on.", DebugWriter.DebugLevelOption.Normal);
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in Open.
			ippLink.DataReceived -= new EventHandler(DataReceiveHandler);
			ippLink.Close();
			// Every device must handshake again after the next Open.
			connectionStatusTable.Clear();
            isOpen = false;
            DebugWriter.TraceWorkflow("Ipp connection is closed.", DebugWriter.DebugLevelOption.Normal);
        }
    }
}
