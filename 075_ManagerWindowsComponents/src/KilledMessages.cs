/*
 * Keeps the keys of turned-off messages in a per-process text file: Messages rereads the file on
 * every get, and SaveMessage adds a key unless it is already there and rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// The messages the user turned off with "Do not show again", one key a line in
    /// %APPDATA%\&lt;program&gt;\KilledMessages.txt.
    /// </summary>
    public static class KilledMessages
    {
        private static readonly string FilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            System.Diagnostics.Process.GetCurrentProcess().ProcessName,
            "KilledMessages.txt");

        public static List<string> Messages
        {
            get
            {
                if (!File.Exists(FilePath))
                {
                    return new List<string>();
                }

                // Blank and whitespace-only lines are skipped, and each get returns a fresh list.
                return File.ReadAllLines(FilePath).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            }
        }

        public static void SaveMessage(string property)
        {
            List<string> messages = Messages;
            if (messages.Contains(property))
            {
                return;
            }

            messages.Add(property);
            // WriteAllLines fails when the folder is missing, so the per-process folder is created
            // first.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, messages);
        }
    }
}
