/*
 * Runs the machine-key generator as a separate Mono process and checks its console output. It also
 * checks that the SHA-256 short hash of "localhost" equals HostNameHasher.LocalHash. HasherTests
 * sends "abc" through each supported hasher, once as a string and once as a UTF-8 stream, and
 * compares the hex digests with fixed expected values. It also checks that an unmapped algorithm
 * value is rejected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using CydeTec.Core.Hashing;
using Xunit;

namespace CydeTec.Core.Tests
{
    public class MachineKeyTests
    {
        [Fact]
        public void GeneratorPrintsTheKeyOfEachNamedHost()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CydeTec.MachineKeyGenerator.exe");
            // The generator gets the word HOST, the name localhost and an empty quoted argument,
            // and exactly two keys are expected back.
            var start = new ProcessStartInfo("mono", $"\"{exe}\" HOST localhost \"\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };

            using (var process = Process.Start(start))
            {
                // Closing standard input first means the final "Press any key" read meets
                // end-of-input instead of waiting, so ReadToEnd can return.
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));

                Assert.Contains("Machine Key: \n4740AE63", output);
                Assert.Contains("Machine Key: \n49960DE5", output);
                // Splitting on the label gives one more piece than there are occurrences, so
                // Length - 1 counts the printed keys.
                Assert.Equal(2, output.Split(new[] { "Machine Key:" }, StringSplitOptions.None).Length - 1);
                Assert.EndsWith("Press any key to exit..." + Environment.NewLine, output);
            }
        }

        [Fact]
        public void LocalHashIsTheKeyOfLocalhost()
        {
            // Takes the SHA-256 digest of the name, keeps the short hex form of length 4 and
            // upper-cases it before comparing with the constant.
            var key = HasherFactory.Create(HashAlgorithms.SHA256).ComputeHashFromString("localhost").ToShortHexString(4).ToUpper();

            Assert.Equal(HostNameHasher.LocalHash, key);
        }
    }

    public class HasherTests
    {
        [Theory]
        [InlineData(HashAlgorithms.MD5, "900150983CD24FB0D6963F7D28E17F72")]
        [InlineData(HashAlgorithms.Sha256, "BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD")]
        [InlineData(HashAlgorithms.CRC32, "352441C2")]
        public void KnownStringsGiveKnownHashes(HashAlgorithms algorithm, string expected)
        {
            var hasher = HasherFactory.Create(algorithm);

            Assert.Equal(expected, hasher.ComputeHashFromString("abc").ToHexString());
            // The stream overload must give the same digest as the string overload for the UTF-8
            // bytes of the same text.
            Assert.Equal(expected, hasher.ComputeHash(new MemoryStream(Encoding.UTF8.GetBytes("abc"))).ToHexString());
        }

        [Fact]
        public void UnsupportedAlgorithmThrows()
        {
            Assert.Throws<ArgumentException>(() => HasherFactory.Create((HashAlgorithms)99));
        }
    }
}
