using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CydeTec.Core.Xml
{
    public static partial class XmlUtils
    {
        private static readonly Regex EntityReference = new Regex("&(?:(amp|lt|gt|quot|apos)|#([0-9]{1,7})|#x([0-9a-fA-F]{1,6}));", RegexOptions.CultureInvariant);

        /// <summary>
        /// Reverses XML escaping: the five predefined entities (&amp;amp; &amp;lt; &amp;gt; &amp;quot; &amp;apos;)
        /// and character references (&amp;#233; &amp;#xE9;) become the characters they stand for;
        /// any other text, a lone '&amp;' included, is kept. Null stays null.
        /// </summary>
        public static string Unescape(string escaped)
        {
            if (string.IsNullOrEmpty(escaped) || escaped.IndexOf('&') < 0)
            {
                return escaped;
            }

            return EntityReference.Replace(escaped, match =>
            {
                switch (match.Groups[1].Value)
                {
                    case "amp": return "&";
                    case "lt": return "<";
                    case "gt": return ">";
                    case "quot": return "\"";
                    case "apos": return "'";
                }

                var code = match.Groups[2].Success
                    ? int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture)
                    : int.Parse(match.Groups[3].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                return code <= 0x10FFFF && (code < 0xD800 || code > 0xDFFF) ? char.ConvertFromUtf32(code) : match.Value;
            });
        }
    }
}
