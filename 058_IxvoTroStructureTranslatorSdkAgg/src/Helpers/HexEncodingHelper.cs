/*
 * Parses a string of hexadecimal digit pairs into a byte array, returning true and handing out the
 * bytes only when every pair parsed.
 */
using System.Globalization;

namespace IxvoTro.StructureTranslator.SdkAggregator.Helpers
{
    internal static class HexEncodingHelper
    {
        public static bool TryHexToBytes(string hex, out byte[] bytes)
        {
            // Stays null on each failure path, so callers must check the return value before using
            // bytes.
            bytes = null;
            if (string.IsNullOrEmpty(hex))
            {
                return false;
            }

            // hex must be an even number of hexadecimal characters
            if (hex.Length % 2 != 0)
            {
                return false;
            }

            // Each byte takes two characters, e.g. "0AFF" has length 4 and yields 2 bytes, 0x0A
            // and 0xFF.
            var expectedBytes = hex.Length / 2;
            var parsed = new byte[expectedBytes]; // initialize with default bytes of 0

            for (var i = 0; i < expectedBytes; i++)
            {
                var substring = hex.Substring(i * 2, 2);
                if (!byte.TryParse(substring, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var parsedByte))
                {
                    return false;
                }

                parsed[i] = parsedByte;
            }

            bytes = parsed; // all bytes parsed correctly
            return true;
        }
    }
}
