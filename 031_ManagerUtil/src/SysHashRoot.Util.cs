using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Application = System.Windows.Forms.Application;

namespace Manager.Util
{
    public class SysHashRoot : IDisposable
    {
        private bool disposed;

        #region Constants

        /// <summary>
        /// The expected hashes are lowercase hex and the comparison ignores case, so the uppercased
        /// computed values still match.
        /// </summary>
        private const string Md5String86 = "da1b31d187d1280c1567f008299291a7";
        private const string Sha1String86 = "1c6a6fe0d374b6848547a3ad8457f53eda184cb0";

        private const string Md5String64 = "d0467012ec34b54d9fac1978a5928a75";
        private const string Sha1String64 = "bccaefbd004e15ca9ff28238d8346ab73f947db4";

        #endregion

        [DllImport("kernel32.dll", EntryPoint = "SetDllDirectory", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetDllDirectory(string path);

        /// <summary>
        /// Entries in SysComRoot.dll are resolved on their first call, so AddInterfaceDllPath must
        /// run before then or the loader may not find the X64 or X86 copy that matches this
        /// process.
        /// </summary>
        [DllImport("SysComRoot.dll", EntryPoint = "WinApiGetCompiledInfo", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern void GetCompiledInfo(StringBuilder info);

        [DllImport("SysComRoot.dll", EntryPoint = "WinApiIsUnlockingKeyValid", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int
            IsUnlockingKeyValid([MarshalAs(UnmanagedType.LPStr)] string dataIn);

        [DllImport("SysComRoot.dll", EntryPoint = "WinApiIsUnlockingSwKeyCorrect", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int
            IsUnlockingSwKeyCorrect(UInt64 serial, [MarshalAs(UnmanagedType.LPStr)] string dataIn);

        /// <summary>
        /// Sets the X64 or X86 subdirectory of the entry assembly's directory as the search path for Win32 DLLs.
        /// </summary>
        public static void AddInterfaceDllPath()
        {
            string startupDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // If no directory can be taken from the path, null goes to SetDllDirectory, which
            // restores the default DLL search order.
            if (startupDir != null)
                startupDir = Path.Combine(startupDir, System.IntPtr.Size == 8 ? ".\\X64" : ".\\X86");
            // SetLastError on the import lets Win32Exception pick up the error code from this
            // failed call.
            if (!SetDllDirectory(startupDir))
                throw new Win32Exception();
        }

        /// <summary>
        /// Returns the full path to SysComRoot.dll
        /// </summary>
        /// <returns>The full path</returns>
        public static string GetInterfacePath()
        {
            return System.IntPtr.Size == 8 
                ? Application.StartupPath + "\\X64\\SysComRoot.dll" 
                : Application.StartupPath + "\\X86\\SysComRoot.dll";
        }

        /// <summary>
        /// Tests if the environment is 32b or 64b
        /// </summary>
        /// <returns>True if the environment is 64b and False otherwise</returns>
        public static bool IsX64()
        {
            return System.IntPtr.Size == 8;
        }

        private string Md5HashCalculator(FileInfo fileInfo, bool toUpper = true)
        {
            string result;
            using (MD5 md5 = MD5.Create())
            {
                using (Stream stream = new FileStream(fileInfo.FullName,
                        FileMode.Open, FileAccess.Read))
                {
                    if (toUpper)
                        result = ByteArrayToString(md5.ComputeHash(stream)).ToUpper();
                    else
                        result = ByteArrayToString(md5.ComputeHash(stream));
                }
            }

            return result;
        }

        private string Sha1HashCalculator(FileInfo fileInfo, bool toUpper = true)
        {
            string result;
            using (SHA1Managed sha1 = new SHA1Managed())
            {
                using (Stream stream = new FileStream(fileInfo.FullName,
                        FileMode.Open, FileAccess.Read))
                {
                    if (toUpper)
                        result = ByteArrayToString(sha1.ComputeHash(stream)).ToUpper();
                    else
                        result = ByteArrayToString(sha1.ComputeHash(stream));
                }
            }

            return result;
        }

        private string ByteArrayToString(byte[] ba)
        {
            // Two hex characters per byte: 16 MD5 bytes give 32 characters, 20 SHA-1 bytes give
            // 40.
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);

            return hex.ToString();
        }

        // function to check the key validity 
        public int IsValidKey(string serial, string key)
        {
            try
            {
                //We are supposing that this file is in the X64/X86 subdirectory of the main
                //executable's directory, so our job is to find it and check if it's correct
                FileInfo interfaceFilePath = new FileInfo(GetInterfacePath());
                if (!interfaceFilePath.Exists)
                {
                    interfaceFilePath = new FileInfo(GetInterfacePath());
                }
                if (!interfaceFilePath.Exists)
                    throw new FileNotFoundException();

                //Set the directory with the correct X64/X86 dll to the system path
                AddInterfaceDllPath();

                //Just some magic strings that come with this implementation
                string md5Value = Md5String86;
                string sha1Value = Sha1String86;

                //We work with the last configuration '64b' or '86b'
                if (IsX64())
                {
                    md5Value = Md5String64;
                    sha1Value = Sha1String64;
                }

                //Retrieve the real hash for the library
                string newMd5Value = Md5HashCalculator(interfaceFilePath);
                string newSha1Value = Sha1HashCalculator(interfaceFilePath);

                //Compare the truth against the stored one
                if (string.Compare(md5Value, newMd5Value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    MLogger.WriteError("error 505555", true);
                    throw new IOException();
                }
                if (string.Compare(sha1Value, newSha1Value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    MLogger.WriteError("error 505556", true);
                    throw new IOException();
                }
            }
            catch (Exception)
            {
                // Every failure above, including a missing file or a hash mismatch, reaches the
                // caller as a plain IOException, and the original exception is dropped.
                MLogger.WriteError("Can not store license", true);

                throw new IOException();
            }

            //variable used to retrieve the information compiled into the dll
            StringBuilder info = new StringBuilder(128);

            //variable used to store the key
            string unlockingKey;

            // A failure reading the compiled-in info does not stop validation.
            try
            {
                // this function gets information embedded in the dll at compile time
                GetCompiledInfo(info);
            }
            catch (Exception)
            {
            }


            //Check that the cypher key has the correct structure
            unlockingKey = Regex.Replace(key, "-", "");
            // Dashes are removed before the structure check, so dashed and undashed forms of a key
            // are treated the same.
            if (IsUnlockingKeyValid(unlockingKey.Trim()) == 1)
            {
                // Convert.ToUInt64 throws on a non-numeric, negative or too-large serial, and the
                // exception is not caught here; a null serial becomes 0.
                return IsUnlockingSwKeyCorrect(Convert.ToUInt64(serial), unlockingKey);
            }

            // 0 means the key failed the structure check; any other result comes from the library.
            return 0;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // This class holds no unmanaged handles, so disposing only sets the flag.
            disposed = true;
        }
    }
}
