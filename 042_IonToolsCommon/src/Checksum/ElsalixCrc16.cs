using System.Text;

namespace Ion.Tools.Common.Checksum
{
    /// <summary>
    /// The CRC the instruments put after ";!" on their text records: CRC-16 with polynomial 0x1021
    /// taken bit-reversed (0x8408), start value 0xFFFF and the result inverted, over the record's
    /// text in the instrument's encoding.
    /// </summary>
    public static class ElsalixCrc16
    {
        private const int POLYNOMIAL = 0x8408;

        public static int CalculateCrc(string text, Encoding encoding)
        {
            int crc = 0xFFFF;
            foreach (byte value in encoding.GetBytes(text))
            {
                crc ^= value;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ POLYNOMIAL : crc >> 1;
            }
            return ~crc & 0xFFFF;
        }
    }
}
