using System;

namespace CydeTec.Core.Utilities
{
    public static class StringUtilities
    {
        /// <summary>
        /// Removes the given number of leading lines from a stack trace, so the frames of the
        /// logging internals are left out. When the text has no more lines than that, the result
        /// is empty.
        /// </summary>
        /// <param name="stackTrace">The stack trace text, lines separated by Environment.NewLine.</param>
        /// <param name="lines">The number of leading lines to remove.</param>
        public static string TrimStackTrace(string stackTrace, int lines)
        {
            var trimmed = stackTrace ?? String.Empty;
            for (; lines > 0 && trimmed.Length > 0; lines--)
            {
                var pos = trimmed.IndexOf(Environment.NewLine, StringComparison.Ordinal);
                trimmed = pos < 0 ? String.Empty : trimmed.Substring(pos + Environment.NewLine.Length);
            }
            return trimmed;
        }
    }
}
