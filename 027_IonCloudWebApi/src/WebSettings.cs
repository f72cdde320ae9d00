/*
 * Holds the chunk size used for the download read buffer.
 */
using System;

namespace Ion.Cloud.WebApi
{
    internal class WebSettings
    {
        internal const Int32 UploadDownloadChunkSize = 32768;
        public WebSettings()
        {
        }
    }
}
