using System;
using System.Collections.Generic;
using System.Text;

namespace CydeTec.Core.StringUtils
{
    public static class StringParsers
    {
        /// <summary>
        /// This function splits a comma delimited string of entries into batches of a maximum length
        /// without breaking entries up.
        /// </summary>
        /// <param name="data">a string Raw query data</param>
        /// <param name="maxLen">an integer representing the maximum length of each string to be split.</param>
        /// <returns>an enumerable of each string split up into maxLen size</returns>
        public static IEnumerable<string> SplitEntries(this string data, int maxLen)
        {
            while (data.Length > 0)
            {
                var actualMax = Math.Min(maxLen, data.Length);
                // Strings of up to 900 characters are returned whole even when longer than maxLen.
                // The search for a comma starts at index actualMax and scans backwards.
                var lastIndex = data.Length <= 900 ? -1 : data.LastIndexOf(",", actualMax);
                var index = lastIndex == -1 ? data.Length : lastIndex;
                var toYield = data.Substring(0, Math.Min(index, data.Length));
                yield return toYield;
                // Also removes the comma that ended the batch.
                data = data.Remove(0, Math.Min(index+1, data.Length));
            }
        }

        // <summary>
        /// Strips all chars except digits and dashes from a string
        /// </summary>
        /// <param name="s">The string to parse</param>
        /// <returns>A stripped string</returns>
        public static string StripChars(this string s)
        {
            var sb = new StringBuilder();
            foreach(var c in s)
            {
                if (char.IsDigit(c) || c == '-') sb.Append(c);
            }

            return sb.ToString();
        }
        public static IEnumerable<int> ParseCsv(string csv)
        {
            if (string.IsNullOrEmpty(csv))
                yield break;

            foreach (string id in csv.Split(','))
            {
                int value = 0;
                var succeeded = 
                    int.TryParse(id, out value);

                // Entries that do not parse as integers are skipped silently.
                if (succeeded)
                    yield return value;
            }
        }
    }
}
