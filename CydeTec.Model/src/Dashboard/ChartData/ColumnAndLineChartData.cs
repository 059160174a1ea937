/*
 * Builds a chart from a reader with two result sets: one row holding the maxima Max1 and Max2,
 * then one row per category with value1 and value2. A column series goes on the first y axis and a
 * line series on the second. The first two visitors, when given, are initialized from those maxima
 * to scale and title their axis. A missing visitor leaves raw values and no title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydeTec.Core.Utilities;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class ColumnAndLineChartData : DashboardChartData
    {
        public ColumnAndLineChartData()
        {
            ChartType = ChartTypes.ColumnAndLine.GetDescription();
        }
        
        public string YAxis2Title { get; set; }

        public override void Read(IDataReader reader, IEnumerable<IChartAxisVisitor> visitors = null)
        {
            var categories = new HashSet<string>();
            var maxVal1 = 0L;
            var maxVal2 = 0L;
            // An empty first result set leaves both maxima at 0, and the visitors are still
            // initialized with 0.
            if (reader.Read())
            {
                maxVal1 = Convert.ToInt64(reader["Max1"]);
                maxVal2 = Convert.ToInt64(reader["Max2"]);
            }
            
            var visitor = visitors?.FirstOrDefault();
            // With fewer than two visitors this is null, so the line series keeps raw values and
            // gets no name or tooltip.
            var visitor2 = visitors?.ElementAtOrDefault(1);

            if (visitor != null)
            {
                visitor.Initialize(this, maxVal1);
                YAxisTitle = visitor.GetAxisTitle();
            }

            if (visitor2 != null)
            {
                visitor2.Initialize(this, maxVal2);
                YAxis2Title = visitor2.GetAxisTitle();
            }

            // The column series goes on axis 0 and the line series on axis 1, matching the axis
            // titles the visitors set above.
            var series1 = CreateEmptySeries(ChartTypes.Column, visitor, 0);
            var series2 = CreateEmptySeries(ChartTypes.Line, visitor2, 1);

            // The visitors are initialized before any value is read because ConvertValue depends
            // on the unit that Initialize picks.
            reader.NextResult();
            while (reader.Read())
            {
                var category = reader["category"].ToString();
                var val1 = visitor == null ? Convert.ToInt64(reader["value1"]) : visitor.ConvertValue(Convert.ToInt64(reader["value1"]));
                var val2 = visitor2 == null ? Convert.ToInt64(reader["value2"]) : visitor2.ConvertValue(Convert.ToInt64(reader["value2"]));

                // The set drops a repeated category label, but every row still adds a point to
                // both series.
                categories.Add(category);
                series1.Data.Add(val1);
                series2.Data.Add(val2);
            }

            Categories = categories;
            Series = new List<DashboardChartSeries> { series1, series2 };
        }

        private DashboardChartSeries CreateEmptySeries(ChartTypes chartType, IChartAxisVisitor visitor, int yAxis = 0)
        {
            var name = visitor?.GetSeriesName(null);
            var tooltip = visitor?.GetTooltip();
            return new DashboardChartSeries()
            {
                Name = name,
                Type = chartType.GetDescription(),
                Tooltip = tooltip,
                YAxis = yAxis,
                Data = new List<decimal>()
            };
        }
    }
}
