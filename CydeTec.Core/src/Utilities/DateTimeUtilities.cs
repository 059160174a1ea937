using System;

namespace CydeTec.Core.Utilities
{
    public static class DateTimeUtilities
    {
        /// <summary>
        /// The earlier of two dates, ignoring a missing one; null only when both are null.
        /// </summary>
        public static DateTime? Min(DateTime? first, DateTime? second)
        {
            if (!first.HasValue)
                return second;
            if (!second.HasValue)
                return first;
            return first.Value <= second.Value ? first : second;
        }

        /// <summary>
        /// The later of two dates, ignoring a missing one; null only when both are null.
        /// </summary>
        public static DateTime? Max(DateTime? first, DateTime? second)
        {
            if (!first.HasValue)
                return second;
            if (!second.HasValue)
                return first;
            return first.Value >= second.Value ? first : second;
        }
    }
}
