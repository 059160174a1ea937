/*
 * Formats a string argument as the opposite boolean: text starting with 'T' gives "False" and
 * anything else gives "True". Only the first character is read, so "Tx" also gives "False".
 */
using System;

namespace CydeTec.Core.StringUtils
{
    public class ReverseBooleanFormatter  : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            var value = ((string)arg)[0];
            return value == 'T' ? false.ToString() : true.ToString();
        }
    }
}
