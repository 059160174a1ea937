/*
 * Base class for dashboard charts; subclasses fill Categories and Series from a data reader.
 * ApplyVisitor lets a single axis visitor set the y-axis title and tooltip from the largest value,
 * and it does nothing for a null visitor.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.ChartData
{
    public abstract class DashboardChartData : IDashboardChartData
    {
        public abstract void Read(IDataReader reader, IEnumerable<IChartAxisVisitor> visitors = null);

        protected void ApplyVisitor(IChartAxisVisitor visitor, long max)
        {
            if (visitor == null) return;
            visitor.Initialize(this, max);
            YAxisTitle = visitor.GetAxisTitle();
            Tooltip = visitor.GetTooltip();
        }
        
        public string ChartType { get; set; }
        public string Title { get; set; }
        public string YAxisTitle { get; set; }
        public DashboardChartTooltip Tooltip { get; set; }

        public IEnumerable<string> Categories { get; protected set; }
        public IEnumerable<object> Series { get; protected set; }

        /// <summary>
        /// Counts as empty until Read sets Series, and also when Read produced no series.
        /// </summary>
        public bool IsEmpty => Series == null || !Series.Any();
    }
}
