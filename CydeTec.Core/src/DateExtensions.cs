/*
 * Date helpers: a range check against the SystemTime bounds, and local-time formatting for
 * display.
 */
using System;

namespace CydeTec.Core
{
    public static class DateExtensions
    {
        internal const string UiDateFormat = "yyyy/MM/dd";

        internal const string UiDateTimeFormat = "yyyy/MM/dd HH:mm";

        public static bool CanAddDays(this DateTime date, long days)
        {
            // Both spans are measured from date, so with MaxValue ten days ahead, days 10 passes
            // and 11 fails; negative days are checked against the lower bound.
            var maxDays = (SystemTime.MaxValue - date).TotalDays;
            var minDays = (SystemTime.MinValue - date).TotalDays;

            return days <= maxDays && days >= minDays;
        }

        public static string ToUiDateString(this DateTime original)
        {
            return original.ToLocalTime().ToString(UiDateFormat);
        }

        public static string ToUiDateTimeString(this DateTime original)
        {
            return original.ToLocalTime().ToString(UiDateTimeFormat);
        }
    }
}
