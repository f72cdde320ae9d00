/*
 * Uploads a stream as an HTTP request body and reports byte progress through a delegate. The
 * constructor stores the source stream, buffer size, callback and cancellation token. When
 * HttpClient serializes the content, PrepareContent first rewinds or rejects a stream that was
 * already read. A started task then copies the source in buffer-sized chunks, calling the delegate
 * at the start, about every kilobyte and at end of stream.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;

namespace Ion.Cloud.WebApi
{
    internal class HttpStreamContentWithProgress : HttpContent
    {
        private const int defaultBufferSize = 4096;
        /// <summary>
        /// Progress fires once more than this many bytes have been read since the last report. With
        /// a 512-byte buffer that happens after the third read (1536 &gt; 1024), while full
        /// 4096-byte reads report on every chunk.
        /// </summary>
        private const int invokeProgressInterval = 1024;

        private Stream content;
        private int bufferSize;
        /// <summary>
        /// Set by PrepareContent on each serialization, so a later pass knows the source has
        /// already been read.
        /// </summary>
        private bool contentConsumed;

        private Service.Models.Delegates.StreamProgressDelegate progressDelegate;
        private System.Threading.CancellationToken cancellationToken;

        public HttpStreamContentWithProgress(Stream content, Service.Models.Delegates.StreamProgressDelegate progressDelegate, System.Threading.CancellationToken token) : this(content, defaultBufferSize, progressDelegate, token) { }

        public HttpStreamContentWithProgress(Stream content, int bufferSize, Service.Models.Delegates.StreamProgressDelegate progressDelegate, System.Threading.CancellationToken token)
        {
            if (bufferSize <= 0)
            {
                throw new ArgumentOutOfRangeException("bufferSize");
            }

            this.content = content ?? throw new ArgumentNullException("content");
            this.bufferSize = bufferSize;
            this.progressDelegate = progressDelegate;
            this.cancellationToken = token;
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            PrepareContent();

            // The copy is a cold task started explicitly, so its blocking Read and Write calls run
            // on a pool thread.
            var t = new Task(() =>
            {
                byte[] buffer = new byte[this.bufferSize];
                long sizeByte = content.Length;
                long uploadedByte = 0;
                int readBytes;
                int readSince = 0;

                // Reports zero of the total before the first chunk is read.
                progressDelegate?.Invoke(uploadedByte, sizeByte);

                using (content)
                {

                    do
                    {
                        // Cancellation is checked only after each chunk is written, and leaving
                        // the loop on cancellation sends no final report.
                        readBytes = content.Read(buffer, 0, buffer.Length);

                        // A zero read marks end of stream, and the final report carries the full
                        // count so listeners see completion.
                        if (readBytes <= 0)
                        {
                            progressDelegate?.Invoke(uploadedByte, sizeByte);
                            return;
                        }

                        uploadedByte += readBytes;
                        readSince += readBytes;

                        try
                        {
                            stream.Write(buffer, 0, readBytes);
                        }
                        catch { }

                        if (readSince > invokeProgressInterval)
                        {
                            readSince = 0;

                            progressDelegate?.Invoke(uploadedByte, sizeByte);
                        }



                    } while (!this.cancellationToken.IsCancellationRequested);



                }
            });

            t.Start();

            return t;
        }

        protected override bool TryComputeLength(out long length)
        {
            // Reading Length needs a stream that supports it, usually a seekable one, and the same
            // value goes to the delegate as the total.
            length = content.Length;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                content.Dispose();
            }

            base.Dispose(disposing);
        }
        private void PrepareContent()
        {
            if (contentConsumed)
            {
                // If the content needs to be written to a target stream a 2nd time, then the stream must support
                // seeking (e.g. a FileStream), otherwise the stream can't be copied a second time to a target 
                // stream (e.g. a NetworkStream).
                if (content.CanSeek)
                {
                    // Rewinding lets a repeated send copy the body from its start.
                    content.Position = 0;
                }
                else
                {
                    throw new InvalidOperationException("SR.net_http_content_stream_already_read");
                }
            }

            contentConsumed = true;
        }
    }
}
