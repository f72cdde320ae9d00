/*
 * Declares a disposable byte link that callers open, then write and read by buffer ranges;
 * SerialIppLink implements it over a serial port.
 */
using System;

namespace Elsalix.SDK.Ipp
{
    /// <summary>
    /// Interface for any communication implementation through IPP.
    /// </summary>
    public interface IIppLink : IDisposable
    {
        void Open ();
        void Close ();
        void Write (byte[] buffer, int offset, int count);
        int Read (byte[] buffer, int offset, int count);
        /// <summary>
        /// SerialIppLink raises this with empty arguments, so the byte count has to come from
        /// BytesToRead.
        /// </summary>
        event EventHandler DataReceived;
        int BytesToRead { get; }
        int RecommendedReadBufferSize { get; }
        int RecommendedWriteBufferSize { get; }
    }
}
