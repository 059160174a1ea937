/*
 * Checks that TrimStackTrace drops the given number of leading lines from a newline-joined trace.
 * Zero returns the trace whole, and dropping more lines than exist gives an empty string; pipes in
 * the expected values stand for newlines.
 */
using System;
using CydeTec.Core.Utilities;
using Xunit;

namespace CydeTec.Core.Tests
{
    public class StringUtilitiesTests
    {
        [Theory]
        [InlineData(1, "b|c")]
        [InlineData(2, "c")]
        [InlineData(0, "a|b|c")]
        [InlineData(5, "")]
        public void TrimStackTraceRemovesLeadingLines(int lines, string expected)
        {
            var stack = string.Join(Environment.NewLine, "a", "b", "c");

            Assert.Equal(expected.Replace("|", Environment.NewLine), StringUtilities.TrimStackTrace(stack, lines));
        }
    }
}
