/*
 * A custom formatter that string.Format reaches through GetFormat; it turns an int hour of the day
 * into a four-digit clock label and hands every other argument to its own IFormattable or
 * ToString.
 */
using System;

namespace CydeTec.Core.StringUtils
{
    public class TimeFormatter : IFormatProvider, ICustomFormatter
    {
        private const string Dash = "-";

        public object GetFormat(Type formatType)
        {
            // Returning null for any other type lets the caller fall back to its default
            // formatting.
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is int)
            {
                int hourOfDay = (int) arg;

                // Values 0 to 23 become "0000" to "2300". Other integers fall through to normal
                // formatting.
                if (hourOfDay >= 0 && hourOfDay <= 23)
                {
                    DateTime hour = DateTime.Today.AddHours(hourOfDay);
                    // HH gives a two-digit hour and 00 is copied as literal text, so 7 gives
                    // "0700"; today's date only anchors the hour.
                    return hour.ToString("HH00");
                }
            }

            var formatable = arg as IFormattable;
            // A null argument gives an empty string.
            return formatable == null ? (arg != null ? arg.ToString() : string.Empty) : formatable.ToString(format, formatProvider);
        }
    }
}
