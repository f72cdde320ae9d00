/*
 * Collects a message that arrives from a pipe in chunks. Callers read into Buffer, then Flush
 * appends the bytes that were read to the growing message and puts a fresh buffer in place.
 */
namespace Manager.Controls.Browser.PV
{
    internal class NamedPipeReadState
    {
        private byte[] messageData;

        public byte[] Buffer;

        public int BufferSize { get; }

        public NamedPipeReadState(int bufferSize)
        {
            BufferSize = bufferSize;
            Buffer = new byte[BufferSize];
        }

        /// <summary>
        /// Returns every byte appended so far across calls. For example, with BufferSize 4,
        /// flushing 3 and then 2 bytes gives a 5-byte result. A count of 0 appends nothing and
        /// returns null if nothing was appended before.
        /// </summary>
        public byte[] Flush(int bytesCount)
        {
            if (bytesCount > 0)
            {
                var readBuffer = Buffer;
                var oldLength = 0;

                if (messageData != null)
                {
                    oldLength = messageData.Length;
                    System.Array.Resize(ref messageData, oldLength + bytesCount);
                }
                else
                {
                    messageData = new byte[bytesCount];
                }

                System.Array.Copy(readBuffer, 0, messageData, oldLength, bytesCount);
            }

            // A new zeroed buffer is allocated on every flush, even when no bytes were appended.
            Buffer = new byte[BufferSize];
            return messageData;
        }
    }

}
