/*
 * Tests that a MoView sends its commands to an editor over a named pipe. The test plays the
 * editor: it starts a shell script that only sleeps, and it holds the server end of a pipe named
 * after this process's id. Once Init has connected the view, each view call writes one message,
 * which the test reads back and compares.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Mo.Interop;
using Mo.Mesm;
using Xunit;

namespace Manager.Tests.Scheduler
{
    public class MoLinkTests
    {
        [Fact]
        public async Task ViewSendsItsCommandsOverTheEditorsPipe()
        {
            // The test is the editor: a program that stays up, and the server end of its pipe.
            var editor = Path.Combine(Path.GetTempPath(), "mo-editor-" + Guid.NewGuid().ToString("N") + ".sh");
            // The script sleeps for 20 seconds so the editor process stays up while the view talks
            // to it, and chmod gives it the execute bit.
            File.WriteAllText(editor, "#!/bin/sh\nsleep 20\n");
            System.Diagnostics.Process.Start("chmod", "+x " + editor).WaitForExit();
            var pipeName = @"\\.\pipe\mo\" + System.Diagnostics.Process.GetCurrentProcess().Id;
            using (var server = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                // The wait starts before Init and is awaited after it, so the test does not block
                // while the view connects.
                var connected = server.WaitForConnectionAsync();
                // Creating a control installs the WinForms context, which has no message loop here.
                var context = SynchronizationContext.Current;
                var view = new MoView();
                // Puts back the context that was current before the control was created, so the
                // awaits below do not post to a context with no message loop.
                SynchronizationContext.SetSynchronizationContext(context);
                await view.Init(new MoLink.FileSystem(editor), CultureInfo.GetCultureInfo("en-US"));
                await connected;

                await view.ShareSerialConnection("COM3", 115200);
                Assert.Equal("serial-connection?port=COM3&speed=115200", await Read(server));

                await view.Open("view=TestRunner");
                var (type, args) = Command.Parse(await Read(server)).Single();
                Assert.Equal("window/show", type);
                Assert.Equal(32, args["host"].Length);
                Assert.Equal("TestRunner", args["view"]);
            }
            File.Delete(editor);
        }

        private static async Task<string> Read(Stream stream)
        {
            // A single read of up to 1024 bytes counts as one whole message, so each step relies
            // on the view's message arriving in one write.
            var buffer = new byte[1024];
            var count = await stream.ReadAsync(buffer, 0, buffer.Length);
            return Encoding.UTF8.GetString(buffer, 0, count);
        }
    }
}
