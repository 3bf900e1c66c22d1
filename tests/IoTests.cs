/*
 * Checks the library's input and output paths: registers written to and read from files and the
 * clipboard, random bytes fetched from a local server process, compression round trips, and
 * overwriting of registers, files and the stack. Each test makes its own temporary files or
 * listening socket. The last test expects negative codes and a destination register left as it
 * was.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace HIMEdemo.Tests
{
    /* J10 files and clipboard, J19 random bytes from a server, J20 compression, J21 wiping. */
    public class IoTests
    {
        [Fact]
        public void RegisterGoesToFileAndBack()
        {
            // GetTempFileName creates an empty file; the second write, with 1, adds after the
            // first, so reading back yields "first second".
            string path = Path.GetTempFileName();
            int name = Regs.New(path), r = Regs.New();
            Assert.Equal(0, HIME.hi_GetRegToFile(Regs.New("first "), 0, name));
            Assert.Equal(0, HIME.hi_GetRegToFile(Regs.New("second"), 1, name));
            Assert.Equal(0, HIME.hi_PutRegFromFile(name, r));
            Assert.Equal("first second", Regs.Text(r));
            File.Delete(path);
        }

        [Fact]
        public void ClipboardRoundTrip()
        {
            int r = Regs.New();
            Assert.Equal(0, HIME.hi_GetRegToClipboard(Regs.New("clipped")));
            Assert.Equal(0, HIME.hi_PutRegFromClipboard(r));
            Assert.Equal("clipped", Regs.Text(r));
        }

        [Fact]
        public void RandomBytesComeFromTheServer()
        {
            // The stub script is found four folders up from the test output folder; it prints its
            // port as its first line of output, which is parsed below.
            string script = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/random_server.py"));
            using Process server = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 0") { RedirectStandardOutput = true });
            try
            {
                int port = int.Parse(server.StandardOutput.ReadLine());
                int first = Regs.New(), second = Regs.New();
                // Both requests ask for 64 bytes with the same command text, and the two answers
                // must differ.
                Assert.Equal(0, HIME.hi_GetRandomBytesFromServer(Regs.New("127.0.0.1"), port, Regs.New("RANDOM"), 5000, 64, first));
                Assert.Equal(0, HIME.hi_GetRandomBytesFromServer(Regs.New("127.0.0.1"), port, Regs.New("RANDOM"), 5000, 64, second));
                Assert.Equal((64, 64), (HIME.hi_RegGetLen(first), HIME.hi_RegGetLen(second)));
                Assert.NotEqual(0, HIME.hi_RegCompare(first, second));
            }
            finally
            {
                // Killing the server in finally stops it even when an assertion fails.
                server.Kill();
            }
        }

        [Fact]
        public void CompressionRoundTrip()
        {
            // The text is 15 characters repeated 40 times, 600 in all, so with 1 the packed form
            // must be under 150 bytes.
            string text = string.Concat(System.Linq.Enumerable.Repeat("huge integers, ", 40));
            int packed = Regs.New(), r = Regs.New();
            Assert.Equal(0, HIME.hi_Compress(Regs.New(text), 1, packed));
            Assert.True(HIME.hi_RegGetLen(packed) < text.Length / 4);
            Assert.Equal(0, HIME.hi_Decompress(packed, r));
            Assert.Equal(text, Regs.Text(r));
            // With 0 the data must also round trip, but its size is not checked.
            Assert.Equal(0, HIME.hi_Compress(Regs.New(text), 0, packed));
            Assert.Equal(0, HIME.hi_Decompress(packed, r));
            Assert.Equal(text, Regs.Text(r));
        }

        [Fact]
        public void WipingOverwrites()
        {
            int r = Regs.New("secret");
            // With 0 every byte is set to the given value, so the six bytes of "secret" become six
            // 55 bytes; with 1 the length stays 6.
            Assert.Equal(0, HIME.hi_RegWipe(r, 0, 0x55));
            Assert.Equal("555555555555", Regs.ToHex(r));
            Assert.Equal(0, HIME.hi_RegWipe(r, 1, 0));
            Assert.Equal(6, HIME.hi_RegGetLen(r));

            string path = Path.GetTempFileName();
            File.WriteAllText(path, "secret file");
            // 'x' overwrites each of the 11 bytes and the file remains; the second call's
            // arguments make the file disappear.
            Assert.Equal(0, HIME.hi_ShredFile(Regs.New(path), 0, 2, 0, 'x'));
            Assert.Equal("xxxxxxxxxxx", File.ReadAllText(path));
            Assert.Equal(0, HIME.hi_ShredFile(Regs.New(path), 1, 1, 1, 0));
            Assert.False(File.Exists(path));
            Assert.Equal(0, HIME.hi_StackWipe(4096, 0));
        }

        [Fact]
        public void MissingFilesUnknownAlgorithmsAndSilentServersAreErrors()
        {
            int r = Regs.New("kept"), missing = Regs.New(Path.Combine(Path.GetTempPath(), "no-such-hime-file"));
            // A missing file and mode 2 for both compression and wiping all fail, and r still
            // holds "kept".
            Assert.True(HIME.hi_PutRegFromFile(missing, r) < 0);
            Assert.True(HIME.hi_ShredFile(missing, 1, 1, 0, 0) < 0);
            Assert.True(HIME.hi_Compress(r, 2, r) < 0);
            Assert.True(HIME.hi_RegWipe(r, 2, 0) < 0);
            Assert.Equal("kept", Regs.Text(r));

            // The listener takes connections at the socket level but never replies, so the request
            // gets no answer and fails; after Stop the port is closed and the call fails again.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(HIME.hi_GetRandomBytesFromServer(Regs.New("127.0.0.1"), port, Regs.New("RANDOM"), 200, 64, r) < 0);
            listener.Stop();
            Assert.True(HIME.hi_GetRandomBytesFromServer(Regs.New("127.0.0.1"), port, Regs.New("RANDOM"), 200, 64, r) < 0);
        }
    }
}
