// Stand-in for the cloud document store: reads the one file of a multipart/form-data upload.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace CloudServiceStub
{
    internal static class Multipart
    {
        /// <summary>
        /// Gives the file name and bytes of the form field with the given name.
        /// </summary>
        public static Tuple<string, byte[]> ReadFile(HttpListenerRequest request, string fieldName)
        {
            var boundaryParam = (request.ContentType ?? "").Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("boundary="));
            if (boundaryParam == null)
                throw new StoreException(400, "A multipart form is needed.");
            var boundary = Encoding.ASCII.GetBytes("--" + boundaryParam.Substring(9).Trim('"'));

            byte[] body;
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }

            var start = IndexOf(body, boundary, 0);
            while (start >= 0)
            {
                var headerStart = start + boundary.Length + 2;
                var headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), headerStart);
                var next = IndexOf(body, boundary, headerStart);
                if (headerEnd < 0 || next < 0)
                    break;
                var headers = Encoding.UTF8.GetString(body, headerStart, headerEnd - headerStart);
                var disposition = headers.Split(new[] { "\r\n" }, StringSplitOptions.None)
                    .FirstOrDefault(h => h.StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase)) ?? "";
                if (Parameter(disposition, "name") == fieldName)
                {
                    var dataStart = headerEnd + 4;
                    var data = new byte[next - 2 - dataStart];
                    Array.Copy(body, dataStart, data, 0, data.Length);
                    return Tuple.Create(Parameter(disposition, "filename"), data);
                }

                start = next;
            }

            throw new StoreException(400, "The form has no field \"" + fieldName + "\".");
        }

        private static string Parameter(string header, string name)
        {
            var part = header.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith(name + "="));
            return part?.Substring(name.Length + 1).Trim('"');
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (var i = from; i <= data.Length - pattern.Length; i++)
            {
                var j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }

            return -1;
        }
    }
}
