/*
 * These tests check four things: the database handler singletons come up with open connections,
 * the AES and TripleDES helpers give the original text back, missing inputs give null or throw,
 * and TimeTrace1 writes timestamped lines through Trace. The TimeTrace1 test catches that output
 * with a listener it adds for itself and then removes.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using CyviVo.Web;
using Xunit;

// The tests share Trace's listeners, the queue and the comet server's port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class DatabaseHandlerTests
    {
        [Fact]
        public void EachHandlerOpensItsSharedConnection()
        {
            Assert.Equal(ConnectionState.Open, DatabaseHandler.Instance.GOPUBCONNECTION.State);
            Assert.Equal(ConnectionState.Open, Database2Handler.Instance.GOPUB2CONNECTION.State);
            Assert.Equal(ConnectionState.Open, DatabaseFrHandler.Instance.GOPUBFRCONNECTION.State);
            Assert.Equal(ConnectionState.Open, CITDatabaseHandler.Instance.CITCONNECTION.State);
            // Two reads of Instance must give the very same object.
            Assert.Same(DatabaseHandler.Instance, DatabaseHandler.Instance);
        }
    }

    public class CyviVoCryptographyTests
    {
        private readonly CyviVoCryptography _cryptography = new CyviVoCryptography();

        [Theory]
        [InlineData("A banner message of 64 bytes, two blocks of the 256-bit cipher!!")]
        [InlineData("banner text")]
        public void AesGivesTheTextBack(string plainText)
        {
            // Each key is 32 ASCII bytes, which is 256 bits.
            byte[] key = Encoding.ASCII.GetBytes("0123456789abcdef0123456789abcdef");
            byte[] iv = Encoding.ASCII.GetBytes("fedcba9876543210fedcba9876543210");

            byte[] cipherText = _cryptography.EncryptStringToBytesAES(plainText, key, iv);

            // A cipher text equal to the plain bytes would mean nothing was encrypted.
            Assert.NotEqual(Encoding.ASCII.GetBytes(plainText), cipherText);
            Assert.Equal(plainText, _cryptography.DecryptStringFromBytesAES(cipherText, key, iv));
        }

        [Theory]
        [InlineData(true, "any pass phrase")]
        [InlineData(false, "a 24-byte TripleDES key!")]
        public void TripleDesGivesTheTextBack(bool useHashing, string key)
        {
            string cipherText = _cryptography.EncryptDES("banner text", useHashing, key);

            Assert.NotEqual("banner text", cipherText);
            Assert.Equal("banner text", _cryptography.DecryptDES(cipherText, useHashing, key));
        }

        [Fact]
        public void MissingInputsGiveNullOrThrow()
        {
            // Each AES call below fails on some other argument, so the contents of this array
            // don't matter.
            byte[] bytes = new byte[32];
            Assert.Null(_cryptography.EncryptDES("", true, "key"));
            Assert.Null(_cryptography.EncryptDES("text", true, ""));
            Assert.Null(_cryptography.DecryptDES(null, true, "key"));
            // The DES methods give null when the text or the key is empty or null, even for a
            // well-formed Base64 cipher text. The AES methods throw ArgumentNullException instead.
            Assert.Null(_cryptography.DecryptDES("dGV4dA==", false, null));
            Assert.Throws<ArgumentNullException>(() => _cryptography.EncryptStringToBytesAES("", bytes, bytes));
            Assert.Throws<ArgumentNullException>(() => _cryptography.EncryptStringToBytesAES("text", null, bytes));
            Assert.Throws<ArgumentNullException>(() => _cryptography.DecryptStringFromBytesAES(bytes, bytes, new byte[0]));
        }
    }

    public class TimeTrace1Tests
    {
        [Fact]
        public void WritesTimestampedLinesAtTheirIndentLevel()
        {
            StringWriter output = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);
            try
            {
                TimeTrace1.WriteLine(2, "indented line");
                TimeTrace1.WriteLine(0, false, "skipped line");
                TimeTrace1.WriteLine(0, true, "written line");
                // Flushing pushes buffered text into the StringWriter before it is read.
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
                // Resetting the indent level keeps later Trace output in other tests from starting
                // indented.
                Trace.IndentLevel = 0;
            }

            // The skipped line must leave no output, so exactly two lines are expected.
            string[] lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            // Level 2 means two indent steps, so with the default IndentSize of 4 the line starts
            // with 8 spaces. A non-space token comes next, then four colon-separated numbers, then
            // the text.
            Assert.Matches(@"^" + new string(' ', 2 * Trace.IndentSize) + @"\S+ \d+:\d+:\d+:\d+ indented line$", lines[0]);
            Assert.Matches(@"^\S+ \d+:\d+:\d+:\d+ written line$", lines[1]);
        }
    }
}
