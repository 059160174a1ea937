/*
 * Tests the collection, date, size and SystemTime helpers. The SystemTime collection disables
 * parallel runs because SystemTime holds static clock delegates that one test replaces and then
 * restores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core.Extensions;
using Xunit;

namespace CydeTec.Core.Tests
{
    [CollectionDefinition("SystemTime", DisableParallelization = true)]
    public class SystemTimeCollection
    {
    }

    [Collection("SystemTime")]
    public class CollectionsDatesSizesTests
    {
        [Fact]
        public void CollectionsDatesAndSizesGiveTheirResults()
        {
            // MaxBy returns the first element with the largest key, so "ccc" wins over "ddd" of
            // equal length. Chunk(2) leaves a shorter final chunk.
            Assert.Equal("ccc", new[] { "a", "ccc", "bb", "ddd" }.MaxBy(s => s.Length));
            Assert.Equal("[1,2][3,4][5]", string.Concat(new List<int> { 1, 2, 3, 4, 5 }.Chunk(2).Select(c => "[" + string.Join(",", c) + "]")));
            // From this date, adding one day is allowed but adding two is not, so the upper bound
            // lies one day later.
            Assert.True(new DateTime(2038, 12, 30).CanAddDays(1));
            Assert.False(new DateTime(2038, 12, 30).CanAddDays(2));
            // Sizes divide by powers of 1024. 1048576 is 1024², so 1 MB. 1610612736 is 1.5 ×
            // 1024³. 2 << 40 is 2 × 1024⁴.
            Assert.Equal(1, 1048576L.ToMegabytes());
            Assert.Equal(1.5, 1610612736L.ToGigabytes());
            Assert.Equal(2, (2L << 40).ToTerabytes());
        }

        [Fact]
        public void SystemTimeCanBeFixedAndRestored()
        {
            var fixedTime = new DateTime(2001, 2, 3, 4, 5, 6, DateTimeKind.Utc);
            // Both delegates are replaced so Now and UtcNow agree. RestoreDefault runs in finally
            // so the real clocks come back even if an assertion fails, and the range checks
            // afterwards prove they did.
            SystemTime.GetUtcNow = () => fixedTime;
            SystemTime.GetNow = () => fixedTime.ToLocalTime();
            try
            {
                Assert.Equal(fixedTime, SystemTime.UtcNow);
                Assert.Equal(fixedTime, SystemTime.Now.ToUniversalTime());
            }
            finally
            {
                SystemTime.RestoreDefault();
            }

            Assert.InRange(SystemTime.UtcNow, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
            Assert.InRange(SystemTime.Now, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Theory]
        [InlineData(1970, 1, 1, -1, false)]
        [InlineData(1970, 1, 2, -1, true)]
        [InlineData(2000, 1, 1, 0, true)]
        public void CanAddDaysKeepsWithinTheSystemBounds(int year, int month, int day, long days, bool expected)
        {
            Assert.Equal(expected, new DateTime(year, month, day).CanAddDays(days));
        }

        [Fact]
        public void EdgeCasesOfTheSequenceHelpers()
        {
            // MaxBy throws on empty input. With a custom comparer, the element that comparer ranks
            // highest wins.
            Assert.Throws<InvalidOperationException>(() => new string[0].MaxBy(s => s.Length));
            Assert.Equal("b", new[] { "a", "b", "c" }.MaxBy(s => s, Comparer<string>.Create((x, y) => x == "b" ? 1 : y == "b" ? -1 : 0)));
            // Chunk is deferred, so a zero size throws only once the result is enumerated. An
            // empty list gives no chunks.
            var chunks = new List<int> { 1 }.Chunk(0);
            Assert.Throws<ArgumentException>(() => chunks.ToList());
            Assert.Empty(new List<int>().Chunk(3));

            var seen = new List<int>();
            // ForEach runs the action on each element in order.
            new[] { 1, 2, 3 }.ForEach(seen.Add);
            Assert.Equal(new[] { 1, 2, 3 }, seen);
        }
    }
}
