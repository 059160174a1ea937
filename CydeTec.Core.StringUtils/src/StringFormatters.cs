using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace CydeTec.Core.StringUtils
{
    public static class StringFormatters
    {
        private const string Space = " ";

        private static readonly Regex WhiteSpacePacker;
        /// <summary>
        /// The cache is never cleared.
        /// </summary>
        private static IDictionary<string, string> cachedCamelCase;

        static StringFormatters()
        {
            WhiteSpacePacker = new Regex(@"\s+");
            cachedCamelCase = new ConcurrentDictionary<string, string>();
        }

        /// <summary>
        /// Breaks up very long strings to replace the middle part with '...'.
        /// </summary>
        /// <param name="longString">the long string to be broken up.</param>
        /// <param name="maxLength">The full length of the resulting string including '...'.</param>
        /// <returns>the formatted string</returns>
        public static string TruncateLongStringForPresentation(string longString, int maxLength)
        {
            //temporary generic implementation for presenting very long strings within the constraints of a UI.
            //differentiates the string causing it to be Presented in the GUI using a common format (which means
            //the short version can be cached.

            var shortString = longString;
            if (shortString.Length > maxLength)
            {
                // Keeps the first maxLength/2 characters and the last maxLength/2 - 3, e.g.
                // maxLength 20 keeps 10 + "..." + 7 = 20. A maxLength below 6 makes the tail
                // length negative and throws.
                shortString = shortString.Substring(0, maxLength / 2) + "..." +
                              shortString.Substring(shortString.Length - ((maxLength / 2) - 3), (maxLength / 2) - 3);
            }

            return shortString;
        }

        /// <summary>
        /// Replaces single instances of ' in a string with Delimiter+'
        /// </summary>
        /// <param name="queryData">Raw query data</param>
        /// <returns>a DataTable.Select friendly string</returns>
        public static string EscapeStringForDataTableSelect(string queryData)
        {
            var query = queryData;
            if(queryData.IndexOf('\'') != -1)
            {
                query = query.Replace("'", "''");
            }

            return query;
        }

        public static string FormatCamelCase(this object value)
        {
            return FormatCamelCase(value.ToString());
        }

        public static string FormatCamelCase(this string value)
        {
            // Strings that already contain a space are returned as-is and are not cached.
            if (value.Contains(Space))
            {
                return value;
            }

            if (cachedCamelCase.ContainsKey(value))
            {
                return cachedCamelCase[value];
            }

            var result = new StringBuilder();
            char? previousChar = null;
            foreach (var ch in value)
            {
                if (result.Length > 0)
                {
                    if (IsTransitionCharacter(ch, previousChar))
                    {
                        result.Append(Space);
                    }
                }
                result.Append(ch);
                previousChar = ch;
            }
            cachedCamelCase[value] = result.ToString();
            return result.ToString();
        }

        private static bool IsTransitionCharacter(char ch, char? previousChar)
        {
            // A digit starts a new word only after a non-digit, so "Page12" becomes "Page 12".
            return char.IsUpper(ch) || (char.IsDigit(ch) && (!previousChar.HasValue || !char.IsDigit(previousChar.Value)));
        }

        public static string CollapseWhiteSpace(this string matchedString)
        {
            return WhiteSpacePacker.Replace(matchedString, Space);
        }
        
        public static string FormatByteArray(byte[] byteArray)
        {
            if (byteArray == null) return null;

            var sb = new StringBuilder("{");
            foreach (var b in byteArray)
            {
                // Format X drops leading zeros, so 0x0A and 0xA0 both contribute one or two
                // digits, and the output cannot be split back into bytes.
                sb.AppendFormat("{0:X}", b);
            }
            sb.Append("}");
            return sb.ToString();
        }
    }
}
