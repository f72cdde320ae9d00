/*
 * Wraps HTTP calls that carry a bearer token: GET, chunked byte download, empty POST, multipart
 * upload, DELETE with a JSON body, and a status-only GET. Each request method creates its own
 * HttpClient with the token in the Authorization header, sends one request, and disposes the
 * response and the client before returning. Except RawGet, a success status yields IonStatus(0)
 * with the body as ResponseValue. A failure status yields IonStatus(-1) with an IonError holding
 * the status name and body text. The byte methods report progress through
 * UpdateTheProgressDelegate.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Ion.Cloud.WebApi.Models;
using System.IO;
using HeyRed.Mime;
using Newtonsoft.Json;
using IonError = Ion.Cloud.Service.Models.WebApi.IonError;

namespace Ion.Cloud.WebApi
{
    public class WebApiCommon
    {
        /// <summary>
        /// The total size comes first and the bytes moved so far second; GetBytes passes the
        /// running count as the total when the response has no Content-Length.
        /// </summary>
        public delegate void UpdateTheProgressDelegate(Int64 totalFileSize, Int64 totalBytesDownloaded);

        internal static async Task<WebApiCommonEntity<String>> Get(String httpAddress, String token)
        {
            var retData = new WebApiCommonEntity<String>();
            var handler = new HttpClient
            {
                DefaultRequestHeaders =
                {
                    Authorization = new AuthenticationHeaderValue("Bearer", token)
                }
            };
            // Result blocks until the response arrives; only the body read below is awaited.
            var response = handler.GetAsync(httpAddress).Result;
            
            if (response.IsSuccessStatusCode)
            {
                retData.Status = new IonStatus(0);
                retData.ResponseValue = await response.Content.ReadAsStringAsync();
            }
            else
            {
                // ErrorCode is the enum name of the status, e.g. NotFound for 404, and Text is
                // whatever body the server sent with the error.
                retData.Status = new IonStatus(-1)
                {
                    Error = new IonError
                    {
                        ErrorCode = response.StatusCode.ToString(),
                        Text = await response.Content.ReadAsStringAsync(),
                    }
                };
                retData.ResponseValue = default;
            }

            response.Dispose();
            handler.Dispose();
            return retData;
        }

        internal static async Task<WebApiCommonEntity<Byte[]>> GetBytes(String httpAddress, 
            UpdateTheProgressDelegate updateDel, String token)
        {
            var retData = new WebApiCommonEntity<Byte[]>();
            var handler = new HttpClient
            {
                DefaultRequestHeaders =
                {
                    ExpectContinue = false,
                    Authorization = new AuthenticationHeaderValue("Bearer", token)
                }
            };

            // ResponseHeadersRead completes once the headers arrive, so the body is pulled from
            // the stream in the loop below and progress can be reported as data comes in.
            var response = await handler.GetAsync(httpAddress, HttpCompletionOption.ResponseHeadersRead);
            
            if (response.IsSuccessStatusCode)
            {
                // This is null when the server sends no Content-Length header.
                var totalBytes = response.Content.Headers.ContentLength;
                var contentStream = await response.Content.ReadAsStreamAsync();
                var memStream = new MemoryStream();
                var isMoreToRead = true;
                var totalBytesDownloaded = 0L;
                // Each ReadAsync returns at most 32768 bytes, so a 100000-byte body takes at least
                // four reads (3 × 32768 + 1696).
                var buffer = new Byte[WebSettings.UploadDownloadChunkSize];
                var readCount = 0L;

                do
                {
                    var bytes = await contentStream.ReadAsync(buffer, 0, buffer.Length);
                    // A zero-byte read marks the end of the stream; continue jumps to the while
                    // test, which then exits the loop.
                    if (bytes == 0)
                    {
                        isMoreToRead = false;
                        continue;
                    }

                    memStream.Write(buffer, 0, bytes);
                    totalBytesDownloaded += bytes;
                    readCount += 1;
                    
                    // Without Content-Length, the total equals the count downloaded so far, so
                    // after two full chunks the callback sees (65536, 65536).
                    updateDel?.Invoke(totalBytes ?? totalBytesDownloaded, totalBytesDownloaded);
                } while (isMoreToRead);
                
                retData.Status = new IonStatus(0);
                // ToArray copies the written bytes into a new array of exactly that length.
                retData.ResponseValue = memStream.ToArray();
            }
            else
            {
                retData.Status = new IonStatus(-1)
                {
                    Error = new IonError
                    {
                        ErrorCode = response.StatusCode.ToString(),
                        Text = await response.Content.ReadAsStringAsync(),
                    }
                };
                retData.ResponseValue = default;
            }

            response.Dispose();
            handler.Dispose();
            return retData;
        }

        internal static async Task<WebApiCommonEntity<String>> Post(String httpAddress, String token)
        {
            var retData = new WebApiCommonEntity<String>();
            var handler = new HttpClient
            {
                DefaultRequestHeaders =
                {
                    Authorization = new AuthenticationHeaderValue("Bearer", token)
                }
            };
            // Null content sends a POST with no body.
            var response = handler.PostAsync(httpAddress, null).Result;


            if (response.IsSuccessStatusCode)
            {
                retData.Status = new IonStatus(0);
                retData.ResponseValue = await response.Content.ReadAsStringAsync();
            }
            else
            {
                retData.Status = new IonStatus(-1)
                {
                    Error = new IonError
                    {
                        ErrorCode = response.StatusCode.ToString(),
                        Text = await response.Content.ReadAsStringAsync(),
                    }
                };
                retData.ResponseValue = default;
            }

            response.Dispose();
            handler.Dispose();
            return retData;
        }

        internal static async Task<WebApiCommonEntity<String>> PostBytes(String httpAddress, Byte[] dataIn, 
            String fileName, UpdateTheProgressDelegate updateDel, String token)
        {
            var retData = new WebApiCommonEntity<String>();
            var handler = new HttpClient();
            handler.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var mpFormData = new MultipartFormDataContent();
            
            // The whole upload is held in memory, and dataIn becomes the stream that the multipart
            // part reads from.
            var streamContent = new StreamContent(new MemoryStream(dataIn));
            // MimeTypesMap picks the MIME type from the file name's extension.
            var contentType = MimeTypesMap.GetMimeType(fileName);
            streamContent.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
            
            // The part is named "Upload File", and the file name is wrapped in quotes for the
            // Content-Disposition header.
            mpFormData.Add(streamContent, "Upload File", "\"" + fileName + "\"");
            
            // StreamContentWithProgress wraps the multipart body; its callback gives uploaded then
            // size, which is swapped here into the delegate's (total, transferred) order.
            var response  = await handler.PostAsync(httpAddress, new StreamContentWithProgress(mpFormData, 
                (uploaded, size) =>
                {
                    updateDel?.Invoke(size, uploaded);
                }));

            if (response.IsSuccessStatusCode)
            {
                retData.Status = new IonStatus(0);
                retData.ResponseValue = await response.Content.ReadAsStringAsync();
            }
            else
            {
                retData.Status = new IonStatus(-1)
                {
                    Error = new IonError
                    {
                        ErrorCode = response.StatusCode.ToString(),
                        Text = await response.Content.ReadAsStringAsync(),
                    }
                };
                retData.ResponseValue = default;
            }

            response.Dispose();
            handler.Dispose();
            return retData;
        }

        internal static async Task<WebApiCommonEntity<String>> Delete(String httpAddress, String jsonPaths, 
            String token)
        {
            var retData = new WebApiCommonEntity<String>();
            var client = new HttpClient();
            // The JSON list of paths travels as the DELETE body, so the request is built as an
            // HttpRequestMessage, since HttpClient's DeleteAsync takes no content.
            var requestMessage = new HttpRequestMessage
            {
                Content = new StringContent(jsonPaths, System.Text.Encoding.UTF8, "application/json"),
                Method = HttpMethod.Delete,
                RequestUri = new Uri(httpAddress)
            };
            
           
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var response = client.SendAsync(requestMessage).Result;
          

            if (response.IsSuccessStatusCode)
            {
                retData.Status = new IonStatus(0);
                retData.ResponseValue = await response.Content.ReadAsStringAsync();
            }
            else
            {
                // ResponseValue is not assigned on this path, so it keeps the default null of a
                // new entity.
                retData.Status = new IonStatus(-1)
                {
                    Error = new IonError
                    {
                        ErrorCode = response.StatusCode.ToString(),
                        Text = await response.Content.ReadAsStringAsync(),
                    }
                };
            }

            response.Dispose();
            client.Dispose();
            return retData;
        }

        internal static async Task<WebApiCommonEntity<Int32>> RawGet(String httpAddress, String token)
        {
            var retData = new WebApiCommonEntity<Int32>();
            var handler = new HttpClient
            {
                DefaultRequestHeaders =
                {
                    Authorization = new AuthenticationHeaderValue("Bearer", token)
                }
            };
            var response = handler.GetAsync(httpAddress).Result;
            
            // Only the numeric status is kept, e.g. 200 or 401; Status stays unset and the body is
            // not read.
            retData.ResponseValue = (Int32)response.StatusCode;
            response.Dispose();
            handler.Dispose();
            return retData;
        }
        
        /// <summary>
        /// Builds a form-data part with the name and file name quoted, and uses the given content
        /// type as is instead of looking it up.
        /// </summary>
        static StreamContent CreateFileContent(Stream stream, string name, string fileName, string contentType)
        {
            var fileContent = new StreamContent(stream)
            {
                Headers =
                {
                    ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "\"" + name + "\"",
                        FileName = "\"" + fileName + "\""
                    },
                    ContentType = new MediaTypeHeaderValue(contentType)
                }
            };

            return fileContent;
        }
    }
    
    /// <summary>
    /// Holds the result of one request: Status carries success (0) or failure (-1 with an
    /// IonError), and ResponseValue holds the body or its default.
    /// </summary>
    internal class WebApiCommonEntity<T>
    {
        public IonStatus Status { get; set; }
        public T ResponseValue { get; set; }
    }
}
