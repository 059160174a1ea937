using System;

namespace CydeTec.Core.Performance
{
    public static class StatisticsCalculator
    {
        /// <summary>
        /// The time from start to end; negative when end lies before start.
        /// </summary>
        public static TimeSpan CalculateDuration(DateTime start, DateTime end)
        {
            return end - start;
        }

        /// <summary>
        /// The part done as a percentage of the expected total, e.g. (200, 50) gives 25.
        /// </summary>
        public static double CalculatePercentage(long total, long part)
        {
            return part * 100d / total;
        }

        public static double CalculatePercentage(int total, int part)
        {
            return CalculatePercentage((long)total, (long)part);
        }
    }
}
