/*
 * Holds one read buffer plus the bytes of a pipe message gathered across several reads.
 */
using System;

namespace Ion.Tools.Common
{
    internal class NamedPipeReadState
    {
        public int BufferSize { get; }
        public byte[] Buffer;

        private byte[] messageData;

        public NamedPipeReadState(int bufferSize)
        {
            this.BufferSize = bufferSize;
            this.Buffer = new byte[this.BufferSize];
        }

        public byte[] Flush(int bytesCount)
        {
            // Copies the first bytesCount bytes of Buffer onto the end of the gathered data, then
            // swaps in a new empty buffer. It returns everything gathered so far, or null if
            // nothing has arrived yet. With a 4-byte buffer, flushing 4 and then 2 bytes gives
            // arrays of length 4 and then 6.
            if (bytesCount > 0)
            {
                var buffer = Buffer;
                var offset = 0;

                if (messageData != null)
                {
                    offset = messageData.Length;
                    Array.Resize(ref messageData, offset + bytesCount);
                }
                else
                {
                    messageData = new byte[bytesCount];
                }

                Array.Copy(buffer, 0, messageData, offset, bytesCount);
            }

            Buffer = new byte[BufferSize];

            return messageData;
        }
    }
}
