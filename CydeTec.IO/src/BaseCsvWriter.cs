/*
 * Supplies static formatting helpers for CSV writers built on this class. They write a byte order
 * mark, produce '#'-prefixed comment lines, format dates with a fixed pattern and integers with
 * the invariant culture, and quote fields using the usual CSV convention.
 */
using System;
using System.IO;
using System.Text;

namespace CydeTec.IO
{
    public class BaseCsvWriter
    {
        protected const char Separator = ',';

        public BaseCsvWriter()
        {
        }
        
        private static readonly char[] _quotableChars = { '\r', '\n', Separator, '"' };
        private static readonly char[] _escapableChars = { '"' };

        protected static void AddEncodingHeader(Stream outputStream, Encoding encoding)
        {
            // Encodings without a preamble return an empty array, so nothing is written.
            // Encoding.UTF8 writes its three-byte mark.
            var preamble = encoding.GetPreamble();
            outputStream.Write(preamble, 0, preamble.Length);
        }

        protected static string FormatComment(string comment)
        {
            return string.Format("# {0}", comment);
        }

        protected static string Format(DateTime value)
        {
            // With no culture argument, the '/' and ':' in the pattern become the current
            // culture's date and time separators.
            return value.ToString("yyyy/MM/dd HH:mm:ss");
        }

        protected static string Format(int value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        protected static string Format(long value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        protected static string Escape(object value)
        {
            return value != null ?
                Escape(value.ToString()) :
                string.Empty;
        }

        protected static string Escape(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            
            // Only values containing CR, LF, a comma or a quote get wrapped in quotes, with inner
            // quotes doubled: a,"b becomes "a,""b".
            if (value.IndexOfAny(_quotableChars) > -1)
            {
                if (value.IndexOfAny(_escapableChars) > -1)
                {
                    value = value.Replace("\"", "\"\"");
                }
                return string.Format("\"{0}\"", value);
            }

            return value;
        }
    }
}
