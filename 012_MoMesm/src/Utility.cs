/*
 * Exposes HttpUtility URL decoding and encoding as instance methods.
 */
using System.Web;

namespace Mo.Mesm
{
    public class Utility
    {
        public string UrlDecode(string data) => HttpUtility.UrlDecode(data);
        public string UrlEncode(string data) => HttpUtility.UrlEncode(data);
    }
}
