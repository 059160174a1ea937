/*
 * Formats a DateTime as how long ago it was, measured against the clock of the value's own kind:
 * UTC values against UtcNow and others against Now. Values in the future or a day or more old are
 * shown as a local date and time instead, and non-dates get their normal formatting.
 */
using System;

namespace CydeTec.Core.StringUtils
{
    public class CompletedDateFormatter : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            if (formatType != typeof(ICustomFormatter)) return null;
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is DateTime)
            {
                var dateTime = (DateTime)arg;
                var localTime = dateTime.Kind == DateTimeKind.Utc ? DateTime.UtcNow.Subtract(dateTime) : DateTime.Now.Subtract(dateTime);

                if (localTime.TotalSeconds < 0)
                {
                    // UTC values are converted to local time before printing, here and for the
                    // day-old case below.
                    return (dateTime.Kind == DateTimeKind.Utc ? dateTime.ToLocalTime() : dateTime).ToString("yyyy/MM/dd HH:mm");
                }

                if (localTime.Days > 0)
                {
                    return (dateTime.Kind == DateTimeKind.Utc ? dateTime.ToLocalTime() : dateTime).ToString("yyyy/MM/dd HH:mm");
                }
                // Only the hours component is used, so 1h59m reads "1 hours ago".
                if (localTime.Hours > 0)
                {
                    return string.Format("{0} hours ago", localTime.Hours);
                }
                if (localTime.Minutes > 1)
                {
                    return string.Format("{0} minutes ago", localTime.Minutes);
                }
                // For example, 90 seconds has Minutes equal to 1 and gives the singular form,
                // while 59 seconds falls through to the last message.
                if (localTime.Minutes == 1)
                {
                    return "1 minute ago";
                }
                return "Less than a minute ago";
            }
            var formattable = arg as IFormattable;

            return (formattable != null)
                       ? formattable.ToString(format, formatProvider)
                       : (arg != null ? arg.ToString() : string.Empty);
        }
    }
}
