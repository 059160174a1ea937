/*
 * Builds a ProgressStatistic from a value and its unit in one call.
 */
namespace CydeTec.Core.Performance
{
    public static class ProgressStatisticBuilder
    {
        public static ProgressStatistic Build(double value, ProgressUnit unit)
        {
            return new ProgressStatistic { Value = value, Unit = unit };
        }
    }
}
