/*
 * Meter report data holding minimum, maximum and current values, plus the current value as a
 * percentage of the maximum.
 */
namespace CydeTec.Model.Dashboard
{
    public enum DashboardReportType
    {
        NotInitialized,

        Meter
    }

    public interface IDashboardMeterData : IDashboardReportData
    {
        long MaxValue { get; }
        long MinValue { get; }

        long CurrentValue { get; }
        decimal PercentageOfMax { get; }
    }
}
