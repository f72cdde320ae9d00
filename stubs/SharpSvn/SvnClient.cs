// Stand-in for SharpSvn.SvnClient: there is no Subversion client or server here, so Info always fails
// the way it does on a folder that is no working copy.
using System;
using SharpSvn.Security;

namespace SharpSvn
{
    public class SvnClient : IDisposable
    {
        public SvnAuthentication Authentication { get; } = new SvnAuthentication();

        public bool Info(SvnTarget target, EventHandler<SvnInfoEventArgs> infoHandler)
        {
            // Fails for every target without calling infoHandler, whereas SharpSvn's Info reports
            // each entry through infoHandler and throws only when the call fails.
            throw new SvnException("'" + target + "' is not a working copy: no Subversion client is available here");
        }

        public void Dispose()
        {
        }
    }

    public abstract class SvnTarget
    {
        public static implicit operator SvnTarget(Uri uri)
        {
            return new SvnUriTarget(uri);
        }
    }

    public class SvnPathTarget : SvnTarget
    {
        public SvnPathTarget(string path)
        {
            TargetPath = path;
        }

        public string TargetPath { get; }

        public override string ToString()
        {
            return TargetPath;
        }
    }

    public class SvnUriTarget : SvnTarget
    {
        public SvnUriTarget(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }

        public override string ToString()
        {
            return Uri.ToString();
        }
    }

    public class SvnInfoEventArgs : EventArgs
    {
        public long Revision { get; set; }
        public long LastChangeRevision { get; set; }
        public Uri Uri { get; set; }
    }

    public class SvnException : Exception
    {
        public SvnException(string message) : base(message)
        {
        }
    }
}
