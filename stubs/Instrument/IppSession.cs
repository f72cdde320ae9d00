// Stand-in for a measuring instrument: the instrument's side of an IPP session (frames, handshake,
// acknowledgements, alternating packet ids) and the IPP commands it answers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace InstrumentStandIn
{
    public class IppSession
    {
        public const char Pc = 'p';
        public const char Device = 'G';
        private const int BufferSize = 256;

        private readonly InstrumentData _data;
        private readonly Action<byte[]> _write;
        private readonly AutoResetEvent _ackReceived = new AutoResetEvent(false);
        private readonly object _sendLock = new object();
        private char _lastReceivedId = ' ';
        private char _nextSendId = '0';
        private string _fileBeingWritten;
        private int _fileBytesLeft;
        private List<byte> _fileContent;
        private string _fileEncoding;
        private readonly BlockingCollection<List<byte>> _commands = new BlockingCollection<List<byte>>();

        /// <summary>
        /// Every packet id the PC used in its data packets, in order (for checking the alternation).
        /// </summary>
        public List<char> ReceivedIds { get; } = new List<char>();

        public IppSession(InstrumentData data, Action<byte[]> write)
        {
            _data = data;
            _write = write;
            // The instrument handles one packet after the other, in the order they came.
            new Thread(() =>
            {
                try
                {
                    foreach (var content in _commands.GetConsumingEnumerable())
                        Handle(content);
                }
                catch (Exception)
                {
                    // The connection is gone.
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Ends the session: packets still waiting are dropped.
        /// </summary>
        public void Close()
        {
            _commands.CompleteAdding();
        }

        public void OnFrame(byte[] frame)
        {
            if (frame.Length < 8) return;
            char command = (char)frame[1], id = (char)frame[6];
            bool hasCrc = frame[frame.Length - 6] == '!';
            bool crcOk = !hasCrc || Encoding.ASCII.GetString(frame, frame.Length - 5, 4)
                == InstrumentData.Crc16(frame.Take(frame.Length - 6)).ToString("X4");
            switch (command)
            {
                case 'A':
                    _ackReceived.Set();
                    return;
                case 'C':
                    var control = Encoding.UTF8.GetString(Payload(frame).ToArray());
                    if (control == "SYN")
                    {
                        _nextSendId = '0';
                        _lastReceivedId = ' ';
                        _write(Frame('C', 'N', 'A', Encoding.ASCII.GetBytes("SYN-ACK")));
                    }
                    return;
                case 'S':
                    if (id != 'N')
                        _write(Frame('A', id, null, null, crcOk ? (byte)(hasCrc ? 'O' : 'o') : (byte)'N'));
                    if (!crcOk) return;
                    if (id != 'N')
                    {
                        ReceivedIds.Add(id);
                        if (id == _lastReceivedId) return;
                        _lastReceivedId = id;
                    }
                    var content = Payload(frame);
                    if (!_commands.IsAddingCompleted) _commands.Add(content);
                    return;
            }
        }

        private void Handle(List<byte> content)
        {
            lock (_sendLock)
            {
                if (_fileBeingWritten != null)
                {
                    var chunk = DecodeFileRow(Encoding.UTF8.GetString(content.ToArray()));
                    _fileContent.AddRange(chunk);
                    _fileBytesLeft -= chunk.Length;
                    if (_fileBytesLeft <= 0)
                    {
                        _data.WriteFile(_fileBeingWritten, _fileContent.ToArray());
                        _fileBeingWritten = null;
                        SendRow("DONE");
                    }
                    return;
                }
                var text = Encoding.UTF8.GetString(content.ToArray());
                foreach (var row in Answer(text))
                    SendRow(row);
            }
        }

        private IEnumerable<string> Answer(string text)
        {
            var parts = text.Split(';');
            string Arg(string key) => parts.Skip(1).Where(p => p.StartsWith(key + "=")).Select(p => p.Substring(key.Length + 1)).FirstOrDefault();
            switch (parts[0])
            {
                case "FILES_DIR":
                    foreach (var row in _data.StorageRows.ToList()) yield return row;
                    break;
                case "DIR":
                    var dir = new DirectoryInfo(_data.MapFile(Arg("F") ?? ""));
                    if (!dir.Exists) { yield return "ERROR;E9"; break; }
                    foreach (var f in dir.GetFiles().OrderBy(f => f.Name)) yield return "F=" + f.Name;
                    foreach (var d in dir.GetDirectories().OrderBy(d => d.Name)) yield return "D=" + d.Name;
                    break;
                case "COM_BUF_SIZE":
                    yield return "COM_BUF_SIZE;R=" + BufferSize;
                    yield break;
                case "FILE_READ":
                    var path = _data.MapFile(Arg("F") ?? "");
                    if (!File.Exists(path)) { yield return "ERROR;E9"; break; }
                    var bytes = File.ReadAllBytes(path);
                    for (int i = 0; i < bytes.Length; i += BufferSize)
                        SendRow(string.Concat(bytes.Skip(i).Take(BufferSize).Select(b => b.ToString("X2"))));
                    break;
                case "FILE_WRITE":
                    _fileBeingWritten = Arg("F");
                    _fileBytesLeft = int.Parse(Arg("S") ?? "0");
                    _fileEncoding = Arg("E") ?? "Hex";
                    _fileContent = new List<byte>();
                    if (_fileBytesLeft > 0) yield break;
                    _data.WriteFile(_fileBeingWritten, new byte[0]);
                    _fileBeingWritten = null;
                    break;
                case "INSTRUMENT_INFO":
                    // The info lines "NN:value" as one row of numbered fields.
                    yield return "INSTRUMENT_INFO;" + string.Join(";", _data.InfoLines
                        .Where(l => l.Length > 3 && (l[2] == ':' || l[2] == '.'))
                        .Select(l => l.Substring(0, 2) + "=" + l.Substring(3)));
                    break;
                case "MENU_DOWNLOAD_UPLOAD":
                case "DIR_CREATE":
                case "SET_TIME":
                case "FILE_DELETE":
                case "DIR_DELETE_ALL":
                case "FILE_TO_XML":
                case "FILE_FROM_XML":
                case "AUTOTEST_EXP":
                case "AUTOTEST_IMP":
                    break;
                case "KEYADD":
                case "KEYDELETE":
                    // A stand-in takes no licence key: installing or removing one is refused.
                    yield return "ERROR;E1";
                    break;
                default:
                    yield return "ERROR;E1";
                    break;
            }
            yield return "DONE";
        }

        /// <summary>
        /// A row of an uploaded file, in the encoding FILE_WRITE named: Hex, Base64 or Ascii.
        /// </summary>
        private byte[] DecodeFileRow(string row)
        {
            switch (_fileEncoding)
            {
                case "Hex":
                    return Enumerable.Range(0, row.Length / 2).Select(i => Convert.ToByte(row.Substring(i * 2, 2), 16)).ToArray();
                case "Base64":
                    return Convert.FromBase64String(row);
                default:
                    return Encoding.UTF8.GetBytes(row);
            }
        }

        private void SendRow(string row)
        {
            SendPacket(Encoding.UTF8.GetBytes(row), 'A');
        }

        /// <summary>
        /// Sends one data packet and waits for the PC's acknowledgement, resending up to three times.
        /// </summary>
        private void SendPacket(byte[] content, char encoding)
        {
            var frame = Frame('S', _nextSendId, encoding, content);
            for (int attempt = 0; attempt < 3; attempt++)
            {
                _ackReceived.Reset();
                _write(frame);
                if (_ackReceived.WaitOne(2000)) break;
            }
            _nextSendId = _nextSendId == '0' ? '1' : '0';
        }

        /// <summary>
        /// '~' CMD FROM TO SRC DST ID [ENC '{' data '}'] [status] ['!' CRC] '^'; no CRC for id 'N'.
        /// </summary>
        private static byte[] Frame(char command, char id, char? encoding, byte[] content, byte? status = null)
        {
            var frame = new List<byte> { (byte)'~', (byte)command, (byte)Device, (byte)Pc, (byte)'-', (byte)'-', (byte)id };
            if (encoding.HasValue)
            {
                frame.Add((byte)encoding.Value);
                frame.Add((byte)'{');
                frame.AddRange(Escape(content));
                frame.Add((byte)'}');
            }
            if (status.HasValue) frame.Add(status.Value);
            if (id != 'N')
            {
                var crc = InstrumentData.Crc16(frame).ToString("X4");
                frame.Add((byte)'!');
                frame.AddRange(Encoding.ASCII.GetBytes(crc));
            }
            frame.Add((byte)'^');
            return frame.ToArray();
        }

        private static IEnumerable<byte> Escape(byte[] content)
        {
            foreach (var b in content)
            {
                if (b == '~' || b == '^' || b == '\r' || b == '#' || b >= 253)
                    foreach (var c in Encoding.ASCII.GetBytes("#" + b.ToString("X2"))) yield return c;
                else yield return b;
            }
        }

        private static List<byte> Payload(byte[] frame)
        {
            int start = Array.IndexOf(frame, (byte)'{'), end = Array.IndexOf(frame, (byte)'}');
            var result = new List<byte>();
            if (start < 0 || end < start) return result;
            char encoding = (char)frame[start - 1];
            var raw = frame.Skip(start + 1).Take(end - start - 1).ToArray();
            if (encoding == 'H')
            {
                for (int i = 0; i + 1 < raw.Length; i += 2) result.Add(Convert.ToByte(Encoding.ASCII.GetString(raw, i, 2), 16));
            }
            else if (encoding == '6') result.AddRange(Convert.FromBase64String(Encoding.ASCII.GetString(raw)));
            else
            {
                for (int i = 0; i < raw.Length; i++)
                {
                    if (raw[i] == '#' && i + 2 < raw.Length) { result.Add(Convert.ToByte(Encoding.ASCII.GetString(raw, i + 1, 2), 16)); i += 2; }
                    else result.Add(raw[i]);
                }
            }
            return result;
        }
    }
}
