/*
 * Reuses the volume axis scaling for cumulative volume. The axis is titled with the Volume enum
 * name and the chosen unit.
 */
using CydeTec.Model.Dashboard.ChartData;

namespace CydeTec.Model.Dashboard.ChartAxis
{
    public class CumulativeVolumeChartAxisVisitor : VolumeChartAxisVisitor
    {
        public override ChartAxisType SupportedType => ChartAxisType.CumalutiveVolume;

        public override string GetAxisTitle()
        {
            return $"{ChartAxisType.Volume} ({Unit})";
        }
    }
}
