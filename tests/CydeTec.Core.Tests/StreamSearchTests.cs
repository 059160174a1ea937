/*
 * Drives StreamSlidingWindow over small UTF-8 streams and records each window's text with its base
 * offset. The tests check that neighbouring windows overlap by at least the maximum match size, so
 * a match up to that length lies inside one window, and that the last window can be shorter. They
 * also check that an Oracle file id overrides the encoding passed in, and that EncodingHelper
 * returns the given fallback for ids it does not map.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using CydeTec.Core.IO;
using Xunit;

namespace CydeTec.Core.Tests
{
    public class StreamSearchTests
    {
        /// <summary>
        /// Pulls windows until GetNextWindow returns null and tags each as "text@offset", so order,
        /// content and position are compared in one list.
        /// </summary>
        private static List<string> Windows(StreamSlidingWindow window)
        {
            var windows = new List<string>();
            string text;
            while ((text = window.GetNextWindow()) != null)
            {
                windows.Add(text + "@" + window.WindowBaseOffset);
            }
            return windows;
        }

        private static Stream Utf8(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        [Fact]
        public void WindowsOverlapSoEveryMatchFallsInOne()
        {
            // With match size 4, each window holds 6 characters and advances by 2, so neighbours
            // share 4: abcdef@0, cdefgh@2, efghij@4. The third reaches the end, so no fourth
            // starts.
            var window = new StreamSlidingWindow(Utf8("abcdefghij"), 0, Encoding.UTF8, 4);

            Assert.Equal(new[] { "abcdef@0", "cdefgh@2", "efghij@4" }, Windows(window));
            Assert.False(window.HasNext());
            Assert.Null(window.GetNextWindow());
        }

        [Theory]
        [InlineData(5, "abcdefghi@0|defghij@3")]
        [InlineData(1, "abc@0|bcd@1|cde@2|def@3|efg@4|fgh@5|ghi@6|hij@7")]
        [InlineData(40, "abcdefghij@0")]
        public void MatchSizeSetsChunkAndWindow(int maxMatchSize, string expected)
        {
            // Match size 5 gives windows of 9 that step by 3 and share 6. Size 1 gives windows of
            // 3 that step by 1. Size 40 exceeds the text, so one window holds all of it.
            var window = new StreamSlidingWindow(Utf8("abcdefghij"), 0, Encoding.UTF8, maxMatchSize);

            Assert.Equal(expected, string.Join("|", Windows(window)));
        }

        [Fact]
        public void OverlapAndWindowSizeSetTheStep()
        {
            // Overlap 2 and window 5 give a step of 5 - 2 = 3, and the last window, ghij@6, is cut
            // short by the end of the stream.
            var window = new StreamSlidingWindow(Utf8("abcdefghij"), 0, Encoding.UTF8, 2, 5);

            Assert.Equal(new[] { "abcde@0", "defgh@3", "ghij@6" }, Windows(window));
            // An overlap of zero is refused with ArgumentException.
            Assert.Throws<System.ArgumentException>(() => new StreamSlidingWindow(Utf8("a"), 0, Encoding.UTF8, 0, 5));
        }

        [Fact]
        public void FileIdChoosesTheEncodingTheStreamIsReadWith()
        {
            var bytes = Encoding.GetEncoding("windows-1251").GetBytes("привет");
            // File id 1118 makes the window decode with windows-1251 instead of the UTF-8 passed
            // in, so the Cyrillic bytes read back as the same word.
            var window = new StreamSlidingWindow(new MemoryStream(bytes), 1118, Encoding.UTF8, 20);

            Assert.Equal("привет", window.GetNextWindow());
        }

        [Theory]
        [InlineData(4025, "utf-8")]
        [InlineData(1118, "windows-1251")]
        [InlineData(4003, "utf-16")]
        [InlineData(9999, "us-ascii")]
        [InlineData(0, "us-ascii")]
        public void FileIdsMapToEncodingsOrTheFallback(int fileId, string expected)
        {
            // Ids 9999 and 0 have no mapping, so the ASCII fallback argument comes back.
            Assert.Equal(expected, EncodingHelper.MapOracleFileIdToEncoding(fileId, Encoding.ASCII).WebName);
        }
    }
}
