/*
 * Reads and writes "Key=Value" lines in the one section named by DefaultSection of a UTF-8 text
 * file, matching section and key names without regard to case. Neither method caches anything:
 * each call reads the whole file again, and Write rewrites the whole file, so changes made to the
 * file between calls are seen. Lines before the first section header belong to no section and are
 * never matched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Manager.AppUtility
{
    /// <summary>
    /// Settings file of the form "[Section]" / "Key=Value" (Program.ini in the application data
    /// folder). The program's keys are in the section named after the program.
    /// </summary>
    public class IniFile
    {
        private const string DefaultSection = "Manager";

        private readonly string path;

        public IniFile(string iniPath)
        {
            // The path is resolved against the working directory once, here, so a later change of
            // the working directory does not move the file.
            path = new FileInfo(iniPath).FullName;
        }

        /// <summary>
        /// The value of the key, or defaultValue when the file or key is missing.
        /// </summary>
        public string Read(string key, string defaultValue = null)
        {
            string section = DefaultSection;
            string currentSection = null;
            if (!File.Exists(path))
                return defaultValue;

            foreach (var rawLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                var line = rawLine.Trim();
                // A line such as "[Manager]" opens a section, and every later line belongs to it
                // until the next header.
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int separator = line.IndexOf('=');
                // The test separator > 0 skips lines with no '=' and lines that start with '=' (an
                // empty key).
                if (separator > 0
                    && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    // Only the first '=' splits the line, so "Key=a=b" gives "a=b", and the first
                    // matching line wins.
                    return line.Substring(separator + 1).Trim();
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Sets the key, adding the section or key when missing; a null value removes the key.
        /// </summary>
        public void Write(string key, string value)
        {
            string section = DefaultSection;
            var lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
            string currentSection = null;
            // This ends as the index just after the last line of the section, blank lines
            // included. If the section appears twice, it is after the later block.
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    if (string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase))
                        sectionEnd = i + 1;
                    continue;
                }
                if (!string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase))
                    continue;

                // Any line inside the section moves the insertion point. For example, with
                // ["[Manager]", "A=1", "[Other]"] it ends at 2, so a new key goes after "A=1".
                sectionEnd = i + 1;
                int separator = line.IndexOf('=');
                if (separator > 0 && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    if (value == null)
                        lines.RemoveAt(i);
                    else
                        lines[i] = key + "=" + value;
                    // Returning at once keeps the RemoveAt above from shifting the loop index.
                    File.WriteAllLines(path, lines, Encoding.UTF8);
                    return;
                }
            }
            // Removing a key that is not there writes nothing, so a missing file is not created.
            if (value == null)
                return;

            if (sectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                // A missing section is appended at the end. With an empty file, writing K=V gives
                // ["[Manager]", "K=V"].
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            // This is needed only when the file did not exist yet, because its folder may also be
            // missing.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines, Encoding.UTF8);
        }
    }
}
