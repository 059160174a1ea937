/*
 * Tests pin the output of custom IFormatProvider formatters used through string.Format. They cover
 * byte sizes in binary units, hours of the day, time spans in two styles, completion dates
 * relative to now and inverted booleans. xUnit runs the constructor before each test, so the
 * culture fix applies to every case.
 */
using System;
using System.Globalization;
using Xunit;

namespace CydeTec.Core.StringUtils.Tests
{
    public class FormatterTests
    {
        public FormatterTests()
        {
            // Sizes are written with the current culture's separators.
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        }

        /// <summary>
        /// Units are powers of 1024. 5242880 is 5 × 1024², so auto picks MB, and 2251799813685248
        /// is 2 × 1024⁵, giving PB. 1000 stays below 1024 and is shown in bytes with two spaces
        /// before B. A standard format such as N0 passes through.
        /// </summary>
        [Theory]
        [InlineData("{0:auto}", 5242880L, "5.00 MB")]
        [InlineData("{0:auto}", 1000L, "1,000  B")]
        [InlineData("{0:GB}", 1073741824L, "1.00 GB")]
        [InlineData("{0:auto}", 2251799813685248L, "2.00 PB")]
        [InlineData("{0:N0}", 1536L, "1,536")]
        public void FormatsByteSizesInBinaryUnits(string format, long bytes, string expected)
        {
            Assert.Equal(expected, string.Format(new ByteFormatter(), format, bytes));
        }

        /// <summary>
        /// With trailing zeros suppressed, 1536 (1.5 × 1024) shows as 1.5 KB, and the doubled space
        /// before B shrinks to one.
        /// </summary>
        [Theory]
        [InlineData(1536L, "1.5 KB")]
        [InlineData(1000L, "1,000 B")]
        public void SuppressTrailingZeroDecimalsDropsZerosAndTheSecondSpace(long bytes, string expected)
        {
            Assert.Equal(expected, string.Format(new ByteFormatter(ByteFormatter.FormattingMode.SuppressTrailingZeroDecimals), "{0:auto}", bytes));
        }

        /// <summary>
        /// Hour 13 becomes 1300, while 24 is printed as is.
        /// </summary>
        [Theory]
        [InlineData(13, "1300")]
        [InlineData(24, "24")]
        public void FormatsHoursOfTheDay(int hour, string expected)
        {
            Assert.Equal(expected, string.Format(new TimeFormatter(), "{0}", hour));
        }

        /// <summary>
        /// Zero units are skipped, so 2 min 30 s shows only m and s. Under a minute, seconds get a
        /// decimal and the word "seconds". Days are written as "day(s)" ahead of hours and minutes.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 2, 30, 0, "2m 30s")]
        [InlineData(0, 0, 0, 2, 500, "2.5 seconds")]
        [InlineData(1, 2, 5, 0, 0, "1 day(s) 2h 5m")]
        public void FormatsTimeSpansAccurately(int days, int hours, int minutes, int seconds, int ms, string expected)
        {
            Assert.Equal(expected, string.Format(new TimeSpanAccurateFormatter(), "{0}", new TimeSpan(days, hours, minutes, seconds, ms)));
        }

        /// <summary>
        /// Days fold into hours, so 1 day 2 h reads 26h. A negative span is prefixed with
        /// "Overdue:". A nonzero span under a minute reads "&lt; 1m", zero units are omitted, and
        /// an exact zero span reads "-".
        /// </summary>
        [Theory]
        [InlineData(1, 2, 5, 0, "26h 5m")]
        [InlineData(-1, -2, -5, 0, "Overdue: 26h 5m")]
        [InlineData(0, 0, 0, 30, "< 1m")]
        [InlineData(0, 0, 7, 0, "7m")]
        [InlineData(0, 3, 0, 0, "3h")]
        [InlineData(0, -3, 0, 0, "Overdue: 3h")]
        [InlineData(0, 0, 0, 0, "-")]
        public void SummarisesTimeSpansInHoursAndMinutes(int days, int hours, int minutes, int seconds, string expected)
        {
            Assert.Equal(expected, string.Format(new TimeSpanSummaryFormatter(), "{0}", new TimeSpan(days, hours, minutes, seconds)));
        }

        [Fact]
        public void CompletedDatesAreShownRelativeToNow()
        {
            var formatter = new CompletedDateFormatter();

            // Counts are whole units rounded down, so 5 min 10 s reads "5 minutes ago". A UTC time
            // 70 seconds back gives "1 minute ago" just like a local one.
            Assert.Equal("5 minutes ago", string.Format(formatter, "{0}", DateTime.Now.AddMinutes(-5).AddSeconds(-10)));
            Assert.Equal("1 minute ago", string.Format(formatter, "{0}", DateTime.UtcNow.AddSeconds(-70)));
            Assert.Equal("2 hours ago", string.Format(formatter, "{0}", DateTime.Now.AddHours(-2).AddMinutes(-1)));
            Assert.Equal("Less than a minute ago", string.Format(formatter, "{0}", DateTime.Now.AddSeconds(-5)));
            var future = DateTime.Now.AddDays(3);
            // A future date is not made relative; it is printed as yyyy/MM/dd HH:mm.
            Assert.Equal(future.ToString("yyyy/MM/dd HH:mm"), string.Format(formatter, "{0}", future));
        }

        [Theory]
        [InlineData("True", "False")]
        [InlineData("false", "True")]
        public void ReverseBooleanFormatterInvertsTheText(string value, string expected)
        {
            // The input is a string, and "false" gives "True", so the text is read without regard
            // to case.
            Assert.Equal(expected, string.Format(new ReverseBooleanFormatter(), "{0}", value));
        }
    }
}
