/*
 * Encodes a list of values as one string of brace-wrapped tokens and splits such a string back
 * into its tokens. Serialize doubles each '}' inside a value so that Deserialize can tell an
 * escaped brace from the one that closes a token, and Deserialize undoes the doubling afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CydeTec.Core.StringUtils
{
    public static class BraceSerializer
    {
        const char LeftBrace = '{';
        const char RightBrace = '}';

        public static bool IsSerialized(string args)
        {
            // Only the presence of a '{' is tested, so a string can pass here and still fail in
            // Deserialize.
            if (args == null) return false;
            int firstBraceIndex = args.IndexOf(LeftBrace);

            return firstBraceIndex >= 0;
        }

        public static string Serialize(params object[] args)
        {
            // Null or empty input gives an empty string, which Deserialize turns into no tokens.
            if (args == null || !args.Any())
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            foreach (var arg in args)
            {
                // For example, Serialize(1, "a}b") gives "{1}{a}}b}".
                sb.AppendFormat("{0}{1}{2}", LeftBrace, Escape(arg.ToString()), RightBrace);
            }
            return sb.ToString();
        }

        public static IEnumerable<string> Deserialize(string serialized)
        {
            var originalString = serialized;
            var tokens = new List<string>();

            while (serialized.IndexOf(LeftBrace) > -1)
            {
                int leftBraceIndex = serialized.IndexOf(LeftBrace);
                int rightBraceIndex = serialized.IndexOf(RightBrace);

                // keep track of previous rightBraceIndex to 
                // find if there are double '}'s and move on until
                // we find a single one
                for (; rightBraceIndex > 0; rightBraceIndex = serialized.IndexOf(RightBrace, rightBraceIndex + 2))
                {
                    // A '}' followed by another '}' is an escaped pair, so the search resumes two
                    // characters on; the first lone '}' closes the token. For "{a}}b}" the index
                    // moves from 2 to 5.
                    if (serialized.Length <= (rightBraceIndex + 1) || serialized[rightBraceIndex + 1] != RightBrace)
                        break;
                }

                // When there is no closing brace, the index stays at -1, which is below the
                // opening index and is rejected here.
                if (rightBraceIndex < leftBraceIndex)
                    throw new ArgumentException(string.Format("Malformed argument string :'{0}'", originalString));

                var tokenIncludingBraces = serialized.Substring(leftBraceIndex + 1, rightBraceIndex - leftBraceIndex - 1);
                // In the example above, the token "a}}b" becomes "a}b".
                tokens.Add(tokenIncludingBraces.Replace("}}", "}"));
                serialized = serialized.Substring(rightBraceIndex + 1);
            }

            // After the last token only whitespace may remain; any other text makes the whole
            // string malformed.
            serialized = serialized.Trim();
            if (!string.IsNullOrEmpty(serialized))
            {
                throw new ArgumentException(string.Format("Malformed argument string :'{0}'", originalString));
            }

            return tokens;
        }

        private static string Escape(string original)
        {
            return original.Replace("}", "}}");
        }
    }
}
