using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.Helpers
{
    /// <summary>
    /// Collects the bytes of a file that arrives in chunks.
    /// </summary>
    public class ByteArrayBuilder
    {
        private readonly List<byte> _data = new List<byte>();

        public int Length => _data.Count;

        public void Append(IEnumerable<byte> bytes)
        {
            _data.AddRange(bytes);
        }

        public byte[] ToArray()
        {
            return _data.ToArray();
        }
    }
}
