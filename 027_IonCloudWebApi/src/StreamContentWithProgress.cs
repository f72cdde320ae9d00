/*
 * Wraps an existing HttpContent so its bytes can be streamed with progress reporting. Headers are
 * copied in the constructor, and serialization copies the inner content in 32 KB chunks, reporting
 * the running byte count and the total after each read, before that chunk is written.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Ion.Cloud.WebApi
{
    // StreamContentWithProgress wraps another HttpContent + passes the progress to the stream
    internal class StreamContentWithProgress : HttpContent
    {
        private readonly HttpContent content;
        private readonly Action<long, long> progress;

        public StreamContentWithProgress(HttpContent content, Action<long, long> progress)
        {
            // The inner content is required, while the progress callback may be null and is then
            // skipped.
            if (content == null)
                throw new ArgumentNullException("content");

            this.content = content;
            this.progress = progress;

            // copy all the header values from the original HttpContent
            foreach (var header in content.Headers)
                this.Headers.Add(header.Key, header.Value);
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context) => Task.Run(async () =>
        {
            var buffer = new byte[32 * 1024];
            // The total comes from the inner Content-Length and is 0 when that header is missing.
            TryComputeLength(out long totalLength);
            int bytesRead = 0;

            using (var inputStream = content.ReadAsStreamAsync())
            {
                int read;
                while ((read = inputStream.Result.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // With full reads, a 100000-byte body reports 32768, 65536, 98304 and then
                    // 100000.
                    bytesRead += read;
                    progress?.Invoke(bytesRead, totalLength);
                    stream.Write(buffer, 0, read);
                    stream.Flush();
                }
            }
            stream.Flush();
        });

        protected override bool TryComputeLength(out long length)
        {
            length = content.Headers.ContentLength ?? 0L;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The wrapper owns the inner content and disposes of it together with itself.
            if (disposing)
                content.Dispose();

            base.Dispose(disposing);
        }
    }
}
