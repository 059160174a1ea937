/*
 * Formats any argument by passing its string form through UriDecoder.FullDecode. The format string
 * is ignored, and null gives an empty string.
 */
using System;

namespace CydeTec.Core.StringUtils
{
    public class UriStringAsLocalPathFormatter: IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null) return string.Empty;

            return new UriDecoder().FullDecode(arg.ToString());
        }
    }
}
