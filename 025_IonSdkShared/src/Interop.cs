/*
 * Prepares native interop once per process. It points the DLL search path at an x64 or x86 folder
 * beside the application base directory, then initializes the native library with a callback that
 * returns random identifiers, and a lock plus a pending flag turn later calls into no-ops.
 */
namespace Ion.Sdk.Shared
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Logging;

    internal static class Interop
    {
        private static readonly object sync = new object();
        private static bool pendingSetup = true;
        private static Logger logger = new Logger();

        [DllImport("cp_win", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CrossPlatform_Init(GenerateUniqueIdCallback generateUniqueId);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool SetDllDirectory(string path);

        public static void Setup()
        {
            lock (sync)
            {
                if (!pendingSetup)
                {
                    return;
                }

                var log = logger.ForContextMember(typeof(Interop), nameof(Setup));

                // BaseDirectory normally ends with a separator, so GetDirectoryName yields the
                // folder itself, e.g. C:\app\ becomes C:\app and path becomes C:\app\x64.
                var basePath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                var bitPath = Environment.Is64BitProcess ? "x64" : "x86";
                var path = Path.Combine(basePath, bitPath);

                log.Debug("SetDllDirectory: {directory}", path);
                SetDllDirectory(path);

                log.Debug("CrossPlatform_Init");
                CrossPlatform_Init(() =>
                {
                    return SdkGuid.Create(38);
                });

                // Cleared only after both calls return, so an exception leaves setup pending for
                // another attempt.
                pendingSetup = false;
            }
        }

        public delegate string GenerateUniqueIdCallback();
    }
}
