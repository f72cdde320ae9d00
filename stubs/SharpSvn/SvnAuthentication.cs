// Stand-in for SharpSvn.Security.SvnAuthentication: keeps the credentials and handlers it is given.
using System;
using System.Net;

namespace SharpSvn.Security
{
    public class SvnAuthentication
    {
        public event EventHandler<SvnSslServerTrustEventArgs> SslServerTrustHandlers;

        public ICredentials DefaultCredentials { get; set; }

        public void Clear()
        {
            SslServerTrustHandlers = null;
            DefaultCredentials = null;
        }

        /// <summary>
        /// Empty here; SharpSvn's handlers defer certificate trust to Subversion or Windows.
        /// </summary>
        public static void SubversionFileSslServerTrustHandler(object sender, SvnSslServerTrustEventArgs e)
        {
        }

        public static void SubversionWindowsSslServerTrustHandler(object sender, SvnSslServerTrustEventArgs e)
        {
        }
    }

    public class SvnSslServerTrustEventArgs : EventArgs
    {
    }
}
