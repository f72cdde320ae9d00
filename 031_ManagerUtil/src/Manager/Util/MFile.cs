using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Manager.Util
{
    public static class MFile
    {
        public static string NameWithouExtension(FileInfo fileInfo)
        {
            return Path.GetFileNameWithoutExtension(fileInfo.Name);
        }

        /// <summary>
        /// True when another program holds the file open; a missing file is not in use.
        /// </summary>
        public static bool IsFileinUse(FileInfo fileInfo)
        {
            if (fileInfo == null || !File.Exists(fileInfo.FullName))
            {
                return false;
            }

            try
            {
                using (fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
            }
            catch (IOException)
            {
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The path itself when no file has it, else the first free "name (n).ext", e.g.
        /// "Report.pdf" gives "Report (1).pdf".
        /// </summary>
        public static string GetNewFileName(string fullName)
        {
            if (!File.Exists(fullName))
            {
                return fullName;
            }

            string directory = Path.GetDirectoryName(fullName) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(fullName);
            string extension = Path.GetExtension(fullName);

            int i = 1;
            string newName;
            do
            {
                newName = Path.Combine(directory, string.Format("{0} ({1}){2}", name, i, extension));
                i++;
            }
            while (File.Exists(newName));

            return newName;
        }

        public static string CreateNewFileName(string fullName)
        {
            return GetNewFileName(fullName);
        }

        public static void CreateDirectoryFromFilePath(string filePath)
        {
            string directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Creates the folder and lets every user change it. Where the file system has no access
        /// lists, the folder is only created.
        /// </summary>
        public static void CreateDirectoryWithFullAccess(string path)
        {
            DirectoryInfo directory = Directory.CreateDirectory(path);
            try
            {
                DirectorySecurity security = directory.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None, AccessControlType.Allow));
                directory.SetAccessControl(security);
            }
            catch (Exception ex) when (ex is PlatformNotSupportedException || ex is NotSupportedException || ex is UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Opens the file's folder in the file manager with the file selected.
        /// </summary>
        public static void OpenFolderAndSelectFile(string fullName)
        {
            Process.Start("explorer.exe", "/select,\"" + fullName + "\"");
        }

        /// <summary>
        /// Opens the file with the program that the desktop gives its type. Mono's shell start on Linux
        /// (6.6 to 6.8) hands no document to the desktop's opener, so there the file goes to xdg-open.
        /// </summary>
        public static void OpenWithItsProgram(string fullName)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + fullName + "\"") { UseShellExecute = false });
            else
                Process.Start(fullName);
        }
    }
}
