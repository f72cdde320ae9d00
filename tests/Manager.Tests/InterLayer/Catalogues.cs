using System;
using System.IO;
using Layer = global::InterLayer.InterLayer;

namespace Manager.Tests.InterLayer
{
    /// <summary>
    /// Points the process-wide IntLayer at the catalogues that the build copies beside InterLayer.dll.
    /// </summary>
    internal static class Catalogues
    {
        private static readonly object Locker = new object();
        private static bool _pointed;

        public static string Folder => Path.GetDirectoryName(new Uri(typeof(Layer).Assembly.CodeBase).LocalPath);

        public static Layer IntLayer
        {
            get
            {
                lock (Locker)
                {
                    if (!_pointed)
                    {
                        Layer.IntLayer.SetOverridedPath(Folder, Folder);
                        _pointed = true;
                    }
                }
                return Layer.IntLayer;
            }
        }
    }
}
