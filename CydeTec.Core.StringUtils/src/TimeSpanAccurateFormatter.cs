/*
 * Formats a TimeSpan with a precision that depends on its size, from days with hours and minutes
 * down to fractional seconds, through the standard IFormatProvider and ICustomFormatter pairing.
 * Arguments that are not a TimeSpan use their own IFormattable or ToString, and null gives an
 * empty string.
 */
using System;

namespace CydeTec.Core.StringUtils
{
    public class TimeSpanAccurateFormatter : IFormatProvider, ICustomFormatter
    {
        private const string Dash = "-";

        public object GetFormat(Type formatType)
        {
            if(formatType != typeof(ICustomFormatter)) return null;
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is TimeSpan)
            {
                var toformat = (TimeSpan)arg;

                // A zero span passes this test and reaches the seconds branch, giving "0 seconds"
                // rather than the dash.
                if(toformat >= TimeSpan.Zero)
                {
                    if (toformat.Days > 0)
                    {
                        // Seconds are dropped at this scale, e.g. 1 day 2 h 3 m 4 s gives "1
                        // day(s) 2h 3m".
                        return string.Format("{0} day(s) {1}h {2}m", toformat.Days, toformat.Hours, toformat.Minutes);
                    }
                    if (toformat.Hours > 0)
                    {
                        // Days are zero here, so 3 h 5 m 9 s gives "3h 5m 9s".
                        return string.Format("{0}h {1}m {2}s", toformat.Hours, toformat.Minutes, toformat.Seconds);
                    }
                    if (toformat.Minutes > 0)
                    {
                        // With hours zero, e.g. 4 m 7 s gives "4m 7s".
                        return string.Format("{0}m {1}s", toformat.Minutes, toformat.Seconds);
                    }

                    // Under a minute, fractional seconds are shown, e.g. 2.5 seconds becomes "2.5
                    // seconds".
                    return string.Format("{0} seconds", toformat.Seconds + toformat.Milliseconds / 1000f);
                }
                
                // Negative spans show a dash.
                return Dash;
            }

            var formattable = arg as IFormattable;
            return formattable == null ? (arg != null ? arg.ToString() : string.Empty) : formattable.ToString(format, formatProvider);
        }
    }
}
