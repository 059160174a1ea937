/*
 * Scales byte counts for a volume axis. Initialize picks MB, GB or TB from the largest value, and
 * the axis title, the tooltip and ConvertValue all use that unit afterwards.
 */
using System;
using CydeTec.Core.Extensions;
using CydeTec.Core.Utilities;
using CydeTec.Model.Dashboard.ChartData;

namespace CydeTec.Model.Dashboard.ChartAxis
{
    public class VolumeChartAxisVisitor : IChartAxisVisitor
    {
        protected enum VolumeUnit
        {
            MB,
            GB,
            TB,
        }
        
        /// <summary>
        /// Stays at MB, the enum's first member, until Initialize runs.
        /// </summary>
        protected VolumeUnit Unit { get; set; }

        public virtual ChartAxisType SupportedType => ChartAxisType.Volume;
        
        public void Initialize(DashboardChartData chartData, long maximumValue)
        {
            Unit = GetUnit(maximumValue);
        }

        public string GetSeriesName(string name = null)
        {
            return string.IsNullOrEmpty(name) ? SupportedType.GetDescription() : $"{name} {SupportedType.GetDescription()}";
        }

        public virtual string GetAxisTitle()
        {
            return $"{SupportedType.GetDescription()} ({Unit})";
        }

        public DashboardChartTooltip GetTooltip()
        {
            return new DashboardChartTooltip()
            {
                ValueSuffix = Unit.ToString()
            };
        }

        /// <summary>
        /// Chooses the largest unit in which the maximum is above 1. For example, a maximum of 500
        /// GB gives GB, and a maximum of exactly 1 TB also stays in GB.
        /// </summary>
        private VolumeUnit GetUnit(long maximumValue)
        {
            if (maximumValue.ToTerabytes() > 1d)
            {
                return VolumeUnit.TB;
            }
            return maximumValue.ToGigabytes() > 1d ? VolumeUnit.GB : VolumeUnit.MB;
        }

        public decimal ConvertValue(long original)
        {
            var val = Unit == VolumeUnit.GB ? original.ToGigabytes() :
                Unit == VolumeUnit.TB ? original.ToTerabytes() : original.ToMegabytes();

            // Math.Round to two places rounds midpoints to the even digit.
            return Convert.ToDecimal(Math.Round(val, 2));
        }
    }
}
