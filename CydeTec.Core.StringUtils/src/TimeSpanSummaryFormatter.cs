/*
 * Summarises a TimeSpan in whole hours and minutes, folding days into the hour count and dropping
 * seconds. Positive spans print as hours, minutes or "< 1m", and negative spans give the same
 * kinds of text prefixed with "Overdue:". The formatter plugs into string.Format through
 * GetFormat, and any other argument uses its own IFormattable or ToString.
 */
using System;

namespace CydeTec.Core.StringUtils
{
    public class TimeSpanSummaryFormatter : IFormatProvider, ICustomFormatter
    {
        private const string Dash = "-";

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is TimeSpan)
            {
                var toformat = (TimeSpan)arg;

                var extraHours = 0;
                if(toformat.Days != 0)
                {
                    // TimeSpan components share the sign of the whole span, so for a negative span
                    // these extra hours are negative too.
                    extraHours = (toformat.Days) * 24;
                }

                if (toformat > TimeSpan.Zero)
                {

                    // This branch handles both hours (or days) and minutes being non-zero. The
                    // checks that follow cover the remaining positive cases, so a positive span
                    // never reaches the dash.
                    if(toformat.Days > 0 || toformat.Hours > 0)
                    {
                        if(toformat.Minutes > 0)
                        {
                            // Days are folded into hours, e.g. 1 day 2h 5m gives "26h 5m".
                            return string.Format("{0}h {1}m", toformat.Hours + extraHours , toformat.Minutes);
                        }
                    }
                    // A positive span under a minute, e.g. 45 seconds, has all three components
                    // zero.
                    if (toformat.Days == 0 && toformat.Hours == 0 && toformat.Minutes == 0)
                    {
                        return "< 1m"; 
                    }
                    if (toformat.Days == 0 && toformat.Hours == 0 && toformat.Minutes > 0)
                    {
                        return string.Format("{0}m", toformat.Minutes);
                    }
                    // Exactly 2 days has Hours 0 and extraHours 48, so it gives "48h".
                    if((toformat.Days > 0 || toformat.Hours > 0) && toformat.Minutes == 0)
                    {
                        return string.Format("{0}h", toformat.Hours + extraHours);
                    }
                }
                else if(toformat < TimeSpan.Zero)
                {
                    // Stays empty only until one of the checks below assigns it.
                    string ttd = String.Empty;

                    // The four checks below are mutually exclusive and together cover every
                    // negative span, so exactly one of them sets ttd.
                    if (toformat.Days < 0 || toformat.Hours < 0)
                    {
                        if (toformat.Minutes < 0)
                        {
                            ttd = string.Format("{0}h {1}m", toformat.Hours + extraHours, toformat.Minutes);
                        }
                    }
                    if (toformat.Days == 0 && toformat.Hours == 0 && toformat.Minutes == 0)
                    {
                        // A negative span under a minute, e.g. -30 seconds, gives "Overdue: < 1m".
                        ttd = "< 1m";
                    }
                    if (toformat.Days == 0 && toformat.Hours == 0 && toformat.Minutes < 0)
                    {
                        ttd = string.Format("{0}m", toformat.Minutes);
                    }
                    if(toformat.Days < 0 || toformat.Hours < 0)
                    {
                        if(toformat.Minutes == 0)
                        {
                            // Exactly -2 days gives -48, which is shown as "Overdue: 48h" once the
                            // sign is stripped.
                            ttd = string.Format("{0}h", toformat.Hours + extraHours);
                        }
                    }

                    // The minus signs are stripped for display, e.g. -26h -5m gives "Overdue: 26h
                    // 5m".
                    return string.Format("Overdue: {0}", ttd.Replace("-", string.Empty));
                }
                

                // Reached for a zero span.
                return Dash;
            }

            var formattable = arg as IFormattable;
            // A null argument gives an empty string.
            return formattable == null ? (arg != null ? arg.ToString() : string.Empty) : formattable.ToString(format, formatProvider);
        }
    }
}
