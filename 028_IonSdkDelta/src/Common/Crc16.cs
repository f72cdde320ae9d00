using System.Text;

namespace Ion.Sdk.Delta.Common
{
    /// <summary>
    /// CRC-16/X-25 (polynomial 0x1021 reflected, start 0xFFFF, result inverted), the checksum the
    /// instruments put on their text records; here it guards the autotest JSON files.
    /// </summary>
    internal static class Crc16
    {
        internal static ushort Calculate(string text)
        {
            ushort crc = 0xFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(text))
            {
                crc ^= b;
                for (var i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0x8408) : (ushort)(crc >> 1);
            }

            return (ushort)~crc;
        }
    }
}
