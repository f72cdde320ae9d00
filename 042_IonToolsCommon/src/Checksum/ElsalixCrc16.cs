using System.Text;

namespace Ion.Tools.Common.Checksum
{
    /// <summary>
    /// CRC-16 of the instruments' text lines (the four hex digits after ";!"): polynomial 0x1021
    /// processed bit-reversed (0x8408), start value 0xFFFF, result inverted (CRC-16/X-25).
    /// </summary>
    public static class ElsalixCrc16
    {
        public static int CalculateCrc(string text, Encoding encoding)
        {
            return CalculateCrc(encoding.GetBytes(text));
        }

        public static int CalculateCrc(byte[] data)
        {
            int crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
                }
            }

            return crc ^ 0xFFFF;
        }
    }
}
