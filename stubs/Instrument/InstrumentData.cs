// Stand-in for a measuring instrument (no hardware here): the data it holds, loaded from a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace InstrumentStandIn
{
    /// <summary>
    /// The data folder holds: MWH.txt (the info lines "NN:value"), MR1.txt (measurement records,
    /// one line per record line, records separated by an empty line), MN1.txt (one name record a
    /// line), FILES_DIR.txt (the IPP storage rows "PROJECT=..." etc.) and a folder Files/ whose
    /// tree the IPP commands DIR and FILE_READ serve and FILE_WRITE writes into (a project written
    /// there is added to FILES_DIR.txt). Every missing file means "none".
    /// </summary>
    public class InstrumentData
    {
        public List<string> InfoLines { get; } = new List<string>();
        public List<string> Measurements { get; } = new List<string>();
        public List<string> Names { get; } = new List<string>();
        public List<string> StorageRows { get; } = new List<string>();
        public List<string> UploadedObjects { get; } = new List<string>();
        /// <summary>
        /// The files the PC wrote in this run, by the instrument's path (kept in the folder as well).
        /// </summary>
        public Dictionary<string, byte[]> WrittenFiles { get; } = new Dictionary<string, byte[]>();
        public string FilesRoot { get; private set; }
        public string Folder { get; private set; }
        public Encoding Encoding { get; set; } = Encoding.GetEncoding(1250);

        public static InstrumentData Load(string folder)
        {
            var data = new InstrumentData();
            data.InfoLines.AddRange(ReadLines(folder, "MWH.txt"));
            data.Names.AddRange(ReadLines(folder, "MN1.txt"));
            data.StorageRows.AddRange(ReadLines(folder, "FILES_DIR.txt"));
            var record = new List<string>();
            foreach (var line in ReadLines(folder, "MR1.txt").Concat(new[] { "" }))
            {
                if (line.Length == 0)
                {
                    if (record.Count > 0) data.Measurements.Add(string.Join("\r", record.Select(WithCrc)) + "\r");
                    record.Clear();
                }
                else record.Add(line);
            }
            data.Folder = folder;
            data.FilesRoot = Path.Combine(folder, "Files");
            return data;
        }

        private static IEnumerable<string> ReadLines(string folder, string name)
        {
            var path = Path.Combine(folder, name);
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.TrimEnd('\r')).ToList() : new List<string>();
        }

        /// <summary>
        /// The instrument closes each record line with ";!" and the CRC of the text before it,
        /// unless the data already carries one.
        /// </summary>
        public static string WithCrc(string line)
        {
            if (line.Contains(";!")) return line;
            return line + ";!" + Crc16(Encoding.GetEncoding(1250).GetBytes(line)).ToString("X4");
        }

        /// <summary>
        /// CRC-16/X-25: polynomial 0x1021 reflected, start 0xFFFF, result inverted.
        /// </summary>
        public static int Crc16(IEnumerable<byte> bytes)
        {
            int crc = 0xFFFF;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
            }
            return ~crc & 0xFFFF;
        }

        public string MapFile(string instrumentPath)
        {
            var relative = instrumentPath.Replace('\\', '/').TrimStart('.', '/');
            return Path.Combine(FilesRoot, relative);
        }

        /// <summary>
        /// Keeps a file the PC sent as the instrument does: in its storage, where a restart finds it.
        /// </summary>
        public void WriteFile(string instrumentPath, byte[] bytes)
        {
            WrittenFiles[instrumentPath] = bytes;
            var path = MapFile(instrumentPath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
            if (!instrumentPath.EndsWith(".solrerel") || StorageRows.Contains("PROJECT=" + instrumentPath)) return;
            StorageRows.Add("PROJECT=" + instrumentPath);
            File.AppendAllLines(Path.Combine(Folder, "FILES_DIR.txt"), new[] { "PROJECT=" + instrumentPath });
        }
    }
}
