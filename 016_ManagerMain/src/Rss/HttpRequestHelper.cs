/*
 * Downloads a URL with a fixed user agent and parses the response body as an XML document. Every
 * failure returns null instead of throwing.
 */
using System;
using System.Net;
using System.Xml.Linq;

namespace Manager.Main.Rss
{
    public class HttpRequestHelper
    {
        private const string USER_AGENT = "Updater - Elsalix d.d.";

        public static XDocument GetXDocument(string url)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.UserAgent = USER_AGENT;

                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                {
                    // GetResponse already throws WebException for error statuses; this check also
                    // rejects other non-200 success codes such as 204.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception("Server respoding with an error code! -->" + response.StatusCode.ToString());
                    }

                    using (var stream = response.GetResponseStream())
                    {
                        return XDocument.Load(stream);
                    }
                }
            }
            catch
            {
                // A bad URL, a network error, a non-OK status and unparsable XML all end here, so
                // callers must check for null.
                return null;
            }
        }
    }
}
