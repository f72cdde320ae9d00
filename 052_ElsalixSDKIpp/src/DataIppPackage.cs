/*
 * Supplies the additional data for data packages: an encoding character, then the content wrapped
 * in '{' and '}' after encoding it with escaped UTF-8, hexadecimal or Base64. The AdditionalData
 * getter builds that zone each time BaseIppPackage.Serialize asks for it. The parsing constructor
 * lets the base constructor check framing and CRC first; then, unless the CRC was Invalid, it
 * reads the encoding character at index 7, collects the bytes after '{' up to the first '}' and
 * decodes them with the matching encoder. Each encoder emits no '{' or '}' bytes, which keeps that
 * scan unambiguous.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Elsalix.SDK.Ipp
{
    public abstract class DataIppPackage : BaseIppPackage
    {
        #region Serialized package

        #region Full package fields

        /* packageStart (1B) | command (1B) | from device (1B) | to device (1B) |
         * src port (1B) | dst port (1B) | packet type id (1B) | encoding (1B) |
         * dataStart (1B) | data (NB) | dataEnd (1B) |
         * crc separator (1B) | crc (4B) | packageEnd (1B) */

        private IList<byte> content;
        /// <summary>
        /// This is the nested Encoding enum declared below, which hides System.Text.Encoding inside
        /// the class; that is why the nested encoders write System.Text.Encoding in full.
        /// </summary>
        private Encoding encoding;

        #endregion

        #region Helpers

        /// <summary>
        /// Wire character written at index 7; a value outside the enum throws ArgumentException, so
        /// Serialize fails before any encoder runs.
        /// </summary>
        private char fromEncoding(Encoding value)
        {
            switch (value)
            {
                case Encoding.Utf8:
                    return 'A';
                case Encoding.Hex:
                    return 'H';
                case Encoding.Base64:
                    return '6';
                default:
                    throw new ArgumentException("Unknown encoding!");
            }
        }

        /// <summary>
        /// Inverse of fromEncoding for byte 7 of a received frame; an unknown character throws
        /// ArgumentException out of the parsing constructor.
        /// </summary>
        private Encoding toEnconding(char value)
        {
            switch (value)
            {
                case 'A':
                    return Encoding.Utf8;
                case 'H':
                    return Encoding.Hex;
                case '6':
                    return Encoding.Base64;
                default:
                    throw new ArgumentException("Unknown encoding!");
            }
        }

        #endregion

        #region Helper constants

        private const char DATA_START_VALUE = '{';
        private const char DATA_END_VALUE = '}';
        private const char HEX_INDICATOR_VALUE = '#';

        #endregion

        #region Helper methods

        /// <summary>
        /// Unlike the character mappings, an unknown value falls back to the UTF-8 encoder instead
        /// of throwing.
        /// </summary>
        private IEncoder getEncoder(Encoding encoding)
        {
            switch (encoding)
            {
                case Encoding.Utf8:
                    return new Utf8Encoder();
                case Encoding.Hex:
                    return new HexEncoder();
                case Encoding.Base64:
                    return new Base64Encoder();
                default:
                    return new Utf8Encoder();
            }
        }

        #endregion

        #endregion

        #region Abstract fields

        /// <summary>
        /// With Hex encoding and content {0x0A, 0xFF} the zone is 'H', '{', "0AFF", '}'. Null
        /// content still produces the encoding byte and an empty "{}" pair.
        /// </summary>
        protected override byte[] AdditionalData
        {
            get 
            {
                List<byte> additionalData = new List<byte>();

                additionalData.Add((byte)fromEncoding(encoding));
                additionalData.Add((byte)DATA_START_VALUE);

                IEncoder encoder = getEncoder(encoding);
                if (content != null)
                {
                    additionalData.AddRange(encoder.Encode(content));
                }

                additionalData.Add((byte)DATA_END_VALUE);

                return additionalData.ToArray();
            }
        }

        #endregion

        #region Helper properties

        /// <summary>
        /// Adds the encoding byte and both brace bytes to the base minimum of 8, so the parsing
        /// constructor requires more than 11 bytes.
        /// </summary>
        protected override int MinPackageSize
        {
            get
            {
                return base.MinPackageSize + 3;
            }
        }

        /// <summary>
        /// Every packet type except NoAck, None included, asks for acknowledgement.
        /// </summary>
        public override bool DemandAcknowledge
        {
            get { return PacketId != PacketTypeId.NoAck; }
        }

        #endregion

        #region Constructor
     
        /// <summary>
        /// The encoding is stored unchecked; an undefined value only fails later, when Serialize
        /// calls fromEncoding. The packet type starts as Zero from the base constructor.
        /// </summary>
        public DataIppPackage(char fromDevice, char toDevice, char srcPort, char dstPort, IList<byte> content, Encoding encoding)
            : base(fromDevice, toDevice, srcPort, dstPort)
        {
            this.content = content;
            this.encoding = encoding;
        }

        public DataIppPackage(byte[] serializedPackage)
            : base(serializedPackage)
        {
            // The base constructor checked only its own 8-byte minimum; this repeats the check
            // with the larger subclass minimum.
            if (serializedPackage.Length <= MinPackageSize)
            {
                throw new BaseIppPackage.ParseException(serializedPackage);
            }

            // Valid and Missing CRC statuses both lead to decoding; only an Invalid CRC discards
            // the payload.
            if (CrcStatus != BaseIppPackage.CrcStatusType.Invalid)
            {
                encoding = toEnconding((char)serializedPackage[7]);

                List<byte> content = new List<byte>(serializedPackage.Length);
                bool dataZoneFound = false;

                // Bytes before the first '{' are skipped, a repeated '{' only sets the flag again
                // and is not copied, and the first '}' ends the scan, so the CRC tail and end byte
                // are never collected.
                for (int i = 0; i < serializedPackage.Length; ++i)
                {
                    if (serializedPackage[i] == DATA_START_VALUE)
                    {
                        dataZoneFound = true;
                    }
                    else
                    {
                        if (serializedPackage[i] == DATA_END_VALUE)
                        {
                            break;
                        }
                        else
                        {
                            if (dataZoneFound == true)
                            {
                                content.Add(serializedPackage[i]);
                            }
                        }
                    }
                }

                // An empty zone gives null content rather than an empty list, so a package built
                // with an empty list parses back as null.
                if (content.Count > 0)
                {
                    this.content = getEncoder(encoding).Decode(content);
                }
                else
                {
                    this.content = null;
                }
            }
            else
            {
                // Byte 7 is not read on this path, so the encoding is set to Utf8.
                this.content = null;
                this.encoding = Encoding.Utf8;
            }
        }

        #endregion

        public override IList<byte> GetContent()
        {
            return content;
        }

        #region Helper types

        public enum Encoding
        {
            Utf8,
            Hex,
            Base64
        }

        /// <summary>
        /// Decode must reverse Encode for the encoding named at index 7.
        /// </summary>
        public interface IEncoder
        {
            IList<byte> Encode(IList<byte> value);
            IList<byte> Decode(IList<byte> value);
        }

        public class Utf8Encoder : IEncoder
        {
            /// <summary>
            /// Bytes that could be mistaken for framing or escapes are sent as '#' plus two hex
            /// digits. For example '~' (0x7E) becomes "#7E". '{' and '}' are escaped too, so
            /// content holding them does not end the data zone.
            /// </summary>
            private readonly byte[] specialValues = new byte[] { (byte)BaseIppPackage.PACKAGE_START_VALUE, (byte)BaseIppPackage.PACKAGE_END_VALUE, 0x0D, (byte)HEX_INDICATOR_VALUE, 255, 254, 253, (byte)DATA_START_VALUE, (byte)DATA_END_VALUE };

            /// <summary>
            /// The result is at least as long as the input, because each escaped byte grows from
            /// one byte to three.
            /// </summary>
            public IList<byte> Encode(IList<byte> values)
            {
                List<byte> encodedValues = new List<byte>(values.Count);

                for (int i = 0; i < values.Count; ++i)
                {
                    byte value = values[i];
                    if (specialValues.Contains(value))
                    {
                        encodedValues.Add((byte)HEX_INDICATOR_VALUE);
                        encodedValues.AddRange(System.Text.Encoding.UTF8.GetBytes(values[i].ToString("X2")));
                    }
                    else
                    {
                        encodedValues.Add(value);
                    }
                }

                return encodedValues;
            }

            /// <summary>
            /// For example "A#7DB" decodes to 'A', 0x7D, 'B'; the two pre-increments consume the
            /// hex digits, so the loop resumes after them.
            /// </summary>
            public IList<byte> Decode(IList<byte> values)
            {
                List<byte> decodedValues = new List<byte>(values.Count);

                for (int i = 0; i < values.Count; ++i)
                {
                    if (values[i] == HEX_INDICATOR_VALUE)
                    {
                        StringBuilder hex = new StringBuilder();
                        hex.Append((char)values[++i]);
                        hex.Append((char)values[++i]);
                        int value = Convert.ToInt32(hex.ToString(), 16);
                        decodedValues.Add(Convert.ToByte(value));
                    }
                    else
                    {
                        decodedValues.Add(values[i]);
                    }
                }

                return decodedValues;
            }
        }

        public class HexEncoder : IEncoder
        {
            /// <summary>
            /// Each byte becomes two uppercase hex digits, so 0x0A becomes "0A" and the output is
            /// twice as long as the input.
            /// </summary>
            public IList<byte> Encode(IList<byte> values)
            {
                List<byte> encodedValues = new List<byte>(values.Count);

                for (int i = 0; i < values.Count; ++i)
                {
                    encodedValues.AddRange(System.Text.Encoding.UTF8.GetBytes(values[i].ToString("X2")));
                }

                return encodedValues;
            }

            /// <summary>
            /// Reads the input in pairs of characters and converts each pair from base 16 back to
            /// one byte.
            /// </summary>
            public IList<byte> Decode(IList<byte> values)
            {
                List<byte> decodedValues = new List<byte>(values.Count);

                for (int i = 0; i < values.Count; i += 2)
                {
                    char[] chars = new char[] { (char)values[i], (char)values[i + 1] };
                    int value = Convert.ToInt32(new string(chars), 16);
                    decodedValues.Add(Convert.ToByte(value));
                }

                return decodedValues;
            }
        }

        public class Base64Encoder : IEncoder
        {
            public IList<byte> Encode(IList<byte> values)
            {
                //3 bytes need 4 chars, rounded up to a multiple of 4
                long encodedLengthDivideBy4 = (long)(4.0 / 3.0 * values.Count);
                // For 5 bytes, 4.0 / 3.0 * 5 truncates to 6 and 6 % 4 is 2, so 2 is added for a
                // buffer of 8 characters, exactly the Base64 length with one '=' of padding. Zero
                // bytes give an empty buffer.
                if (encodedLengthDivideBy4 % 4 != 0)
                    encodedLengthDivideBy4 += 4 - (encodedLengthDivideBy4 % 4);
                char[] encodedValuesBuffer = new char[encodedLengthDivideBy4];

                Convert.ToBase64CharArray(values.ToArray(), 0, values.Count, encodedValuesBuffer, 0);

                return System.Text.Encoding.UTF8.GetBytes(encodedValuesBuffer);
            }

            /// <summary>
            /// Base64 text is ASCII, so the character count equals values.Count, which is passed as
            /// the length.
            /// </summary>
            public IList<byte> Decode(IList<byte> values)
            {
                return Convert.FromBase64CharArray(System.Text.Encoding.UTF8.GetChars(values.ToArray()), 0, values.Count);
            }
        }

        #endregion
    }
}
