/*
 * Builds and parses framed IPP packages: a start byte, a one-byte command, four addressing bytes
 * and a packet type byte, then subclass-supplied additional data, an optional CRC section and an
 * end byte. Serialize assembles the frame from the fields plus the abstract Command and
 * AdditionalData members, appending a '!' separator and a CRC-16 as ASCII hex unless the packet
 * type is NoAck. The byte-array constructor does the reverse: it checks length and framing, reads
 * header bytes by fixed position, and records the CRC as valid, invalid or missing instead of
 * throwing. Subclasses read CrcStatus after that constructor to decide whether to trust their
 * payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Elsalix.SDK.Ipp
{
    public abstract class BaseIppPackage : IIppPackage
    {
        /// <summary>
        /// Thrown by the parsing constructors when a frame is too short or lacks the start and end
        /// bytes; the offending bytes are kept in the exception.
        /// </summary>
        public class ParseException : Exception
        {
            private byte[] serializedPackage;

            public ParseException(byte[] serializedPackage)
                : base("Error parsing ipp package!")
            {
                this.serializedPackage = serializedPackage;
            }
        }

        public class CrcException : Exception
        {
            private byte[] serializedPackage;

            public CrcException(byte[] serializedPackage)
                : base("Error calculating crc!")
            {
                this.serializedPackage = serializedPackage;
            }
        }

        /// <summary>
        /// Valid for locally built packages and matching CRCs, Invalid when the received digits
        /// differ, Missing for NoAck frames or when no separator sits in the expected place.
        /// </summary>
        public enum CrcStatusType
        {
            Valid,
            Invalid,
            Missing
        }

        /// <summary>
        /// Carried as the character '0', '1' or 'N' in byte 6; None has no character form, so
        /// serializing or parsing it throws ArgumentException.
        /// </summary>
        public enum PacketTypeId
        {
            None,
            Zero,
            One,
            NoAck
        }

        #region Serialized package

        /// <summary>
        /// The parsing constructor requires more than this many bytes, so the shortest accepted
        /// frame is 9 bytes.
        /// </summary>
        private const int MIN_PACKAGE_SIZE = 8;

        #region Full package fields

        /* packageStart (1B) | command (1B) | from device (1B) | to device (1B) |
         * src port (1B) | dst port (1B) | packet type id (1B) | |
         * additional data (ex. data field) | crc separator (1B) | crc (4B) | packageEnd (1B) */

        private char fromDevice;
        private char toDevice;
        private char srcPort;
        private char dstPort;
        /// <summary>
        /// The only header field with a public setter; it starts as Zero for locally built
        /// packages.
        /// </summary>
        private PacketTypeId packetId;
        private CrcStatusType crcStatus;

        #endregion

        #region Abstract fields

        /// <summary>
        /// Written as one byte at index 1; the parsing constructor does not read that byte back.
        /// </summary>
        protected abstract char Command { get; }

        /// <summary>
        /// Bytes placed between the packet type byte and the CRC section; null adds nothing.
        /// </summary>
        protected abstract byte[] AdditionalData { get; }

        #endregion

        #region Helper properties

        /// <summary>
        /// Maps the stored packet type to its wire character: One to '1', Zero to '0', NoAck to
        /// 'N'; None throws ArgumentException.
        /// </summary>
        private char fromPacketId(PacketTypeId value)
        {
            if (packetId == PacketTypeId.One)
                return '1';
            else if (packetId == PacketTypeId.Zero)
                return '0';
            else if (packetId == PacketTypeId.NoAck)
                return 'N';
            else
                throw new ArgumentException("Unknown packet id!");
        }

        /// <summary>
        /// Inverse mapping for byte 6 of a received frame; any other character throws
        /// ArgumentException, which propagates out of the parsing constructor.
        /// </summary>
        private PacketTypeId toPacketId(char value)
        {
            if (value == '1')
                return PacketTypeId.One;
            else if (value == '0')
                return PacketTypeId.Zero;
            else if (value == 'N')
                return PacketTypeId.NoAck;
            else
                throw new ArgumentException("Unknown packet id!");
        }

        #endregion

        #region Helper constants

        private const char CRC_SEPARATOR_VALUE = '!';
        public const char PACKAGE_START_VALUE = '~';
        public const char PACKAGE_END_VALUE = '^';

        #endregion

        #region Helper methods

        /// <summary>
        /// Subclasses enlarge this for their own length check; the base parsing constructor
        /// compares against MIN_PACKAGE_SIZE directly.
        /// </summary>
        protected virtual int MinPackageSize
        {
            get
            {
                return MIN_PACKAGE_SIZE;
            }
        }

        /// <summary>
        /// Returns the CRC as uppercase hexadecimal text in UTF-8 bytes, padded to at least four
        /// digits, so a CRC of 0x1A2B yields the four bytes "1A2B". Serialize and the parsing
        /// constructor both use it, so they agree on the format.
        /// </summary>
        protected byte[] GetCrc16(IList<byte> data)
        {
            Crc16 crc16 = new Crc16();
            uint crc = crc16.CalculateCrc16(data);
            return Encoding.UTF8.GetBytes(crc.ToString("X4"));
        }

        #endregion

        #endregion

        #region Deserialized package

        #region Full package props

        public char FromDevice
        {
            get { return fromDevice; }
        }

        public char ToDevice
        {
            get { return toDevice; }
        }

        public char SrcPort
        {
            get { return srcPort; }
        }

        public char DstPort
        {
            get { return dstPort; }
        }

        public PacketTypeId PacketId
        {
            get { return packetId; }
            set { packetId = value; }
        }

        public CrcStatusType CrcStatus
        {
            get { return crcStatus; }
        }

        #endregion

        public abstract IList<byte> GetContent();

        public abstract bool DemandAcknowledge { get; }

        #endregion

        /// <summary>
        /// The CRC covers everything added before it, from the start byte through the additional
        /// data, and is computed before the separator is appended; the parsing constructor rebuilds
        /// the same span to verify it. AdditionalData is read twice, so a computing getter runs
        /// twice.
        /// </summary>
        public byte[] Serialize()
        {
            List<byte> serializedPackage = new List<byte>();

            serializedPackage.Add((byte)PACKAGE_START_VALUE);
            serializedPackage.Add((byte)Command);
            serializedPackage.Add((byte)fromDevice);
            serializedPackage.Add((byte)toDevice);
            serializedPackage.Add((byte)srcPort);
            serializedPackage.Add((byte)dstPort);
            serializedPackage.Add((byte)fromPacketId(packetId));

            if (AdditionalData != null)
            {
                serializedPackage.AddRange(AdditionalData);
            }

            // NoAck frames carry no separator or CRC and end straight after the additional data.
            if (packetId != PacketTypeId.NoAck)
            {
                byte[] crc = GetCrc16(serializedPackage);
                serializedPackage.Add((byte)CRC_SEPARATOR_VALUE);
                serializedPackage.AddRange(crc);
            }

            serializedPackage.Add((byte)PACKAGE_END_VALUE);

            return serializedPackage.ToArray();
        }

        #region Constructor

        /// <summary>
        /// Locally built packages start as packet type Zero with a Valid CRC status.
        /// </summary>
        public BaseIppPackage(char fromDevice, char toDevice, char srcPort, char dstPort)
        {
            this.fromDevice = fromDevice;
            this.toDevice = toDevice;
            this.srcPort = srcPort;
            this.dstPort = dstPort;
            this.packetId = PacketTypeId.Zero;

            this.crcStatus = CrcStatusType.Valid;
        }

        /// <summary>
        /// A failed length or framing check throws ParseException, while a bad or absent CRC only
        /// sets CrcStatus. Byte 1, the command, is not read.
        /// </summary>
        public BaseIppPackage(byte[] serializedPackage)
        {
            // Guarantees that the fixed header indices 0 to 6 exist before they are read.
            if (serializedPackage.Length <= MIN_PACKAGE_SIZE)
            {
                throw new BaseIppPackage.ParseException(serializedPackage);
            }

            if (serializedPackage[0] != PACKAGE_START_VALUE || serializedPackage[serializedPackage.Length - 1] != PACKAGE_END_VALUE)
            {
                throw new BaseIppPackage.ParseException(serializedPackage);
            }

            fromDevice = (char)serializedPackage[2];
            toDevice = (char)serializedPackage[3];
            srcPort = (char)serializedPackage[4];
            dstPort = (char)serializedPackage[5];
            packetId = toPacketId((char)serializedPackage[6]);

            // The separator is expected six bytes from the end: '!', four CRC digits, then '^'.
            // Any other byte there, or any NoAck frame, counts as a missing CRC.
            if (packetId != PacketTypeId.NoAck && serializedPackage[serializedPackage.Length - 1 - 5] == CRC_SEPARATOR_VALUE)
            {
                // For a 15-byte frame the end byte is at 14, the separator at 9, the received CRC
                // digits at 10 to 13, and the CRC is recalculated over bytes 0 to 8, the same span
                // Serialize hashed.
                List<byte> serializedPackageList = serializedPackage.ToList();

                List<byte> crcReceived = serializedPackageList.GetRange(serializedPackage.Length - 1 - 4, 4);
                List<byte> serializedPackageForCrc = serializedPackageList.GetRange(0, serializedPackageList.Count - 1 - 5);
                List<byte> crcCalculated = GetCrc16(serializedPackageForCrc).ToList();

                // Compares the received ASCII digits byte by byte with the recalculated ones, so
                // case matters: lowercase digits count as Invalid.
                if (crcReceived.SequenceEqual(crcCalculated))
                {
                    crcStatus = CrcStatusType.Valid;
                }
                else
                {
                    crcStatus = CrcStatusType.Invalid;
                    DebugWriter.TraceCommunication("Invalid CRC!", DebugWriter.CommunicationOption.IncomingPackets, DebugWriter.DebugLevelOption.Warning);
                }
            }
            else
            {
                crcStatus = CrcStatusType.Missing;
                DebugWriter.TraceCommunication("Missing CRC!", DebugWriter.CommunicationOption.IncomingPackets, DebugWriter.DebugLevelOption.Warning);
            }
        }

        #endregion
    }
}
