using System;
using System.Globalization;

namespace CydeTec.Core.StringUtils
{

    // Custom formatter to return bytes in binary units (1024 is a K, not 1000)
    public class ByteFormatter : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// TwoSignificantDigits actually means two decimal places ("n2").
        /// </summary>
        public enum FormattingMode
        {
            TwoSignificantDigits,
            SuppressTrailingZeroDecimals
        }

        static readonly string[] knownUnits = new[] { "B", "KB", "MB", "GB", "TB", "PB" };
        /// <summary>
        /// Defaults to the first enum value, TwoSignificantDigits.
        /// </summary>
        readonly FormattingMode formatMode = new FormattingMode();

        public ByteFormatter() { }

        public ByteFormatter(FormattingMode mode)
        {
            formatMode = mode;
        }

        /// <summary>
        /// If appropriate, returns the object responsible for formatting the current instance.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            if (typeof(ICustomFormatter).Equals(formatType))
                return this;
            return null;
        }

        /// <summary>
        /// Converts the incoming value to requested unit.
        /// Optionally including the unit name
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null) return "";
            double asDouble;

            // Non-numeric args and null formats fall through to ordinary formatting. Only "auto"
            // and the unit names in knownUnits are handled.
            if (format != null && double.TryParse(arg.ToString(), out asDouble))
            {
                //handle B (Bytes) gracefully
                if (format.Equals("auto") && asDouble < 1024 || format.Equals("B"))
                {
                    string space = formatMode == FormattingMode.TwoSignificantDigits ? "  " : " ";
                    return asDouble.ToString("n0") + space + "B"; //number of bytes as integer.
                }

                //handle (Kilo/Mega/Giga...etc) bytes
                for (int i = 1; i < knownUnits.Length; i++)
                {
                    // Divides once per unit step, e.g. 5,242,880 with "auto" becomes 5,120 then 5,
                    // giving "5.00 MB".
                    asDouble = asDouble / 1024;
                    if (format.Equals("auto") && asDouble < 1024 || format.Equals(knownUnits[i]))
                    {
                        return FormatFloatAsString(asDouble) + " " + knownUnits[i];
                    }
                }
                //auto mode
                if (format.Equals("auto"))
                    return FormatFloatAsString(asDouble) + " " + knownUnits[knownUnits.Length - 1];
            }
            
            var formattable = arg as IFormattable;

            // Uses the current culture, not the passed provider.
            return (formattable != null)
                       ? formattable.ToString(format, CultureInfo.CurrentCulture)
                       : arg.ToString();
        }

        private string FormatFloatAsString(double value)
        {
            string result=null;
            switch (formatMode)
            {
                case FormattingMode.TwoSignificantDigits:
                    result = value.ToString("n2");
                    break;
                case FormattingMode.SuppressTrailingZeroDecimals:
                    result = value.ToString("#,0.##");//suppress trailing decimal zero: eg 4,238.0 -> 4,238
                    break;
            }
            return result;
        }
    }
}
