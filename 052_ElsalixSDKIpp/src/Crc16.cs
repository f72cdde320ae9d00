using System.Collections.Generic;

namespace Elsalix.SDK.Ipp
{
    /// <summary>
    /// CRC-16 of a packet's bytes: polynomial 0x1021 taken bit-reversed (0x8408), start value 0xFFFF,
    /// the result inverted (the CRC the instruments put on their text records, too).
    /// </summary>
    public class Crc16
    {
        private const uint POLYNOMIAL = 0x8408;

        public uint CalculateCrc16(IList<byte> data)
        {
            uint crc = 0xFFFF;
            foreach (byte value in data)
            {
                crc ^= value;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ POLYNOMIAL : crc >> 1;
            }
            return ~crc & 0xFFFF;
        }
    }
}
