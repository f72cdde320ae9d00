using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Text;
using Elsalix.SDK.Ipp;
using IxvoTro.IppPacketComposer;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.SerialPortData;
using IxvoTro.StructureTranslator.Helpers;
using Xunit;

namespace Manager.Tests.Instruments
{
    public class IppTests
    {
        /// <summary>
        /// The composer's shared IppCommunicationInterface opens a serial port, which Mono cannot
        /// open on a pseudo-terminal, so the test puts a TCP connection to the stand-in under it.
        /// </summary>
        [Fact]
        public void ComposerListsStorageAndMovesFilesBothWays()
        {
            using (var instrument = StandIn.StartTcp())
            {
                var shared = IppCommunicationInterface.Instance;
                var connection = new IppConnection(new TcpIppLink(instrument.Port), 5000, 5000, 4);
                // The shared instance keeps its connection and link in private fields, so both are
                // replaced by reflection before any composer call reaches them.
                SetField(shared, "_ippConnection", connection);
                SetField(shared, "_link", new SerialIppLink("unused", 115200, false, 0));
                // The composer does not open the connection it finds on the shared instance, so it
                // is opened here first.
                connection.Open();
                var composer = new IppPacketComposer(new IppPacketEncoderDecoder());
                var port = new SerialPortProperties { Name = "unused", Speed = 115200, UploadDownloadBufferSize = 8 };
                try
                {
                    IIppAggregatedPck answer;
                    Assert.Equal(IppPackageComposerStatus.Successful, composer.SendReciveStandardPackage(port,
                        new IppCommand("FILES_DIR", new List<string> { "DONE" }, null, false, true), out answer));
                    Assert.Equal(instrument.Data.StorageRows, answer.GetAllPackagesDatas(Encoding.UTF8));

                    ByteArrayBuilder file;
                    List<string> errors;
                    Assert.Equal(IppPackageComposerStatus.Successful, composer.ReceiveFile(port, @".\__MOS__\EXPORTS\SiteA.xml", out file, out errors));
                    Assert.Equal("<project name=\"Site A\"/>\n", Encoding.UTF8.GetString(file.ToArray()));
                    // A missing file does not throw: the status is OperationNotComplete and the
                    // instrument's error row comes back in errors.
                    Assert.Equal(IppPackageComposerStatus.OperationNotComplete, composer.ReceiveFile(port, "none.xml", out file, out errors));
                    Assert.Equal(new[] { "ERROR;E9" }, errors);

                    var upload = Path.GetTempFileName();
                    // The text contains '~', '^' and '#', the frame's start, end and escape
                    // characters, so the hex upload must carry them through unchanged.
                    File.WriteAllText(upload, "uploaded ~^# content, longer than a chunk");
                    Assert.Equal(IppPackageComposerStatus.Successful, composer.SendFile(port, "up", new FileInfo(upload), IppTransferEncoding.Hex, out errors));
                    Assert.Equal("uploaded ~^# content, longer than a chunk", Encoding.UTF8.GetString(instrument.Data.WrittenFiles["up"]));
                    File.Delete(upload);
                }
                finally
                {
                    composer.CloseCommunicationHandle();
                }
            }
        }

        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        [Fact]
        public void ResentPacketsAreAcknowledgedAgainButDeliveredOnceAndBadCrcIsRefused()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
            // the link.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var connection = new IppConnection(new TcpIppLink(((IPEndPoint)listener.LocalEndpoint).Port), 2000, 2000, 2))
            {
                connection.Open();
                using (var peer = listener.AcceptTcpClient())
                {
                    var stream = peer.GetStream();
                    // The socket plays the instrument's side of the handshake. The connection's
                    // SYN-ACK reply is checked after the data frames.
                    Write(stream, "~CGp--NA{SYN}^", "~CGp--NA{ACK}^");
                    Thread.Sleep(200);
                    var badCrc = Frame("X", BaseIppPackage.PacketTypeId.One);
                    // The byte before '^' is the last hex digit of the CRC. Switching it between
                    // '0' and '1' keeps the frame well formed but makes the CRC wrong.
                    badCrc[badCrc.Length - 2] = (byte)(badCrc[badCrc.Length - 2] == (byte)'0' ? '1' : '0');
                    // The ids run 0, 0, 1 (bad CRC), 1, 1, 0. The second A repeats id 0 and C
                    // repeats B's id 1, so both count as resends and only A, B and D are
                    // delivered.
                    foreach (var frame in new[] { Frame("A", BaseIppPackage.PacketTypeId.Zero), Frame("A", BaseIppPackage.PacketTypeId.Zero),
                        badCrc, Frame("B", BaseIppPackage.PacketTypeId.One), Frame("C", BaseIppPackage.PacketTypeId.One), Frame("D", BaseIppPackage.PacketTypeId.Zero) })
                        stream.Write(frame, 0, frame.Length);

                    var rows = new List<string>();
                    IIppPackage package;
                    // Only three packages can arrive, so the count never stops the loop. It ends
                    // when ReceivePackage stops returning Ok.
                    while (rows.Count < 4 && connection.ReceivePackage(out package) == IppConnection.ReceiveResult.Ok)
                        rows.Add(Encoding.UTF8.GetString(package.GetContent().ToArray()));
                    Assert.Equal(new[] { "A", "B", "D" }, rows);

                    var answer = new byte[4096];
                    // A single Read collects everything the connection has written back by now:
                    // the SYN-ACK and one acknowledgement per frame.
                    var sent = Encoding.ASCII.GetString(answer, 0, stream.Read(answer, 0, answer.Length));
                    Assert.StartsWith("~CpG--NA{SYN-ACK}^", sent);
                    // Acknowledgement frames start with "~ApG--", followed by the packet id and O
                    // or N. The sequence 0O 0O 1N 1O 1O 0O shows that resends are acknowledged
                    // again and that only the bad CRC gets N.
                    Assert.Equal(new[] { "0O", "0O", "1N", "1O", "1O", "0O" },
                        sent.Split('^').Where(f => f.StartsWith("~ApG--")).Select(f => f.Substring(6, 2)));
                }
            }
            listener.Stop();
        }

        private static byte[] Frame(string text, BaseIppPackage.PacketTypeId id)
        {
            // The addresses are swapped relative to the one-argument overload, which gives "~SpG".
            // The frame therefore reads "~SGp", like the frames the instrument side sends.
            var package = IppPackageHelper.CreateStandardPackage(text, DataIppPackage.Encoding.Utf8, IppPackageHelper.REMOTE_ADDRESS, IppPackageHelper.HOME_ADDRESS);
            package.PacketId = id;
            return package.Serialize();
        }

        private static void Write(NetworkStream stream, params string[] frames)
        {
            // The frames are ASCII, so their character count equals their byte count.
            foreach (var frame in frames)
                stream.Write(Encoding.ASCII.GetBytes(frame), 0, frame.Length);
        }

        private static List<string> Command(IppConnection connection, string command, string lastRow = "DONE")
        {
            // Sends one command, then collects the reply rows until a row starting with lastRow
            // has been received or a receive fails. The ending row is included.
            Assert.Equal(IppConnection.SendResult.Ok, connection.SendPackage(IppPackageHelper.CreateStandardPackage(command)));
            var rows = new List<string>();
            IIppPackage package;
            while (!rows.Any(r => r.StartsWith(lastRow)) && connection.ReceivePackage(out package) == IppConnection.ReceiveResult.Ok)
                rows.Add(Encoding.UTF8.GetString(package.GetContent().ToArray()));
            return rows;
        }

        [Theory]
        [InlineData(BaseIppPackage.PacketTypeId.Zero, "~SpG--0A{FILES_DIR}!")]
        [InlineData(BaseIppPackage.PacketTypeId.One, "~SpG--1A{FILES_DIR}!")]
        public void StandardPackageCarriesCrcOfTheFrame(BaseIppPackage.PacketTypeId id, string head)
        {
            var package = IppPackageHelper.CreateStandardPackage("FILES_DIR");
            package.PacketId = id;
            var frame = Encoding.ASCII.GetString(package.Serialize());

            // The CRC covers the frame up to, but not including, '!'. It is written as four
            // uppercase hex digits and followed by '^'. The packet id appears as the digit right
            // after the addresses.
            var crc = new Crc16().CalculateCrc16(Encoding.ASCII.GetBytes(head.TrimEnd('!'))).ToString("X4");
            Assert.Equal(head + crc + "^", frame);
            // Parsing the serialized frame back must find the CRC valid.
            Assert.Equal(BaseIppPackage.CrcStatusType.Valid, new StandardIppPackage(package.Serialize()).CrcStatus);
        }

        /// <summary>
        /// A wrong CRC gives Invalid and no content. A frame without '!' gives Missing but still
        /// yields its content. "#7E" unescapes to '~', whose ASCII code is hex 7E.
        /// </summary>
        [Theory]
        [InlineData("~SGp--0A{DONE}!0000^", BaseIppPackage.CrcStatusType.Invalid, null)]
        [InlineData("~SGp--NA{DONE}^", BaseIppPackage.CrcStatusType.Missing, "DONE")]
        [InlineData("~SGp--NA{a#7Eb}^", BaseIppPackage.CrcStatusType.Missing, "a~b")]
        public void ReceivedPackageChecksCrcAndUnescapesContent(string frame, BaseIppPackage.CrcStatusType status, string content)
        {
            var package = new StandardIppPackage(Encoding.ASCII.GetBytes(frame));
            Assert.Equal(status, package.CrcStatus);
            Assert.Equal(content, package.GetContent() == null ? null : Encoding.UTF8.GetString(package.GetContent().ToArray()));
        }

        [Fact]
        public void FileNameWithBracesReachesTheInstrumentWhole()
        {
            using (var instrument = StandIn.StartTcp())
            using (var connection = new IppConnection(new TcpIppLink(instrument.Port), 5000, 5000, 4))
            {
                connection.Open();
                // Braces also enclose a frame's content, so a name containing them must not end
                // the content early or lose characters.
                var path = @".\__MOS__\PROJECTS\Site {1}.solrerel";
                using (var content = new MemoryStream(Encoding.UTF8.GetBytes("project")))
                    Assert.False(Ion.Sdk.Ici.Communication.Ipp.IppTools.UploadFile(connection, content, path).WasError);
                Assert.True(instrument.Data.WrittenFiles.ContainsKey(path));
                Assert.Equal("project", Encoding.UTF8.GetString(instrument.Data.WrittenFiles[path]));
            }
        }
    }
}
