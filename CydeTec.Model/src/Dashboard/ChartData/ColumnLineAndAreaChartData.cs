/*
 * Builds a three-series chart from two result sets. The first row of the first set supplies the
 * axis maxima Max1, Max2 and Max3. The larger of Max1 and Max3 becomes the shared primary axis
 * maximum, and Max2 becomes the secondary maximum. Up to three visitors, taken by position, are
 * initialized with those maxima, set the axis titles and name the series. They then convert each
 * value read from the second set's rows, which fill the area, column and line series in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydeTec.Core.Utilities;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class ColumnLineAndAreaChartData : DashboardChartData
    {
        public ColumnLineAndAreaChartData()
        {
            ChartType = EnumExtensions.GetDescription(ChartTypes.ColumnLineAndArea);
        }

        /// <summary>
        /// Title of the secondary axis that the column series is drawn against; it is set from the
        /// second visitor.
        /// </summary>
        public string YAxis2Title { get; set; }

        public override void Read(IDataReader reader, IEnumerable<IChartAxisVisitor> visitors = null)
        {
            var categories = new HashSet<string>();
            long yAxisMaxValue = 0;
            long y2AxisMaxValue = 0;

            // grab the max values
            if (reader.Read())
            {
                yAxisMaxValue = Convert.ToInt64(reader["Max1"]);
                y2AxisMaxValue = Convert.ToInt64(reader["Max2"]);

                // we take the max of Max3 and Max1 for comparison purposes so they are both scaled to the same axis point
                var tempValue = Convert.ToInt64(reader["Max3"]);
                // Example: Max1 = 500 and Max3 = 800 give a primary maximum of 800, so area and
                // line values share one scale.
                yAxisMaxValue = yAxisMaxValue > tempValue ? yAxisMaxValue : tempValue;
            }

            // Position decides the role: the first visitor drives the area series and primary
            // axis, the second drives the column series and secondary axis, and the third drives
            // the line series. ElementAtOrDefault yields null when fewer visitors are passed.
            var yVisitor = visitors == null ? null : visitors.FirstOrDefault(); 
            var y2Visitor = visitors == null ? null : visitors.ElementAtOrDefault(1);
            var y3Visitor = visitors == null ? null : visitors.ElementAtOrDefault(2);

            if (yVisitor != null)
            {
                // Initialized with its axis maximum before its title is read and before any value
                // is converted.
                yVisitor.Initialize(this, yAxisMaxValue);
                YAxisTitle = yVisitor.GetAxisTitle();
            }

            if (y2Visitor != null)
            {
                y2Visitor.Initialize(this, y2AxisMaxValue);
                YAxis2Title = y2Visitor.GetAxisTitle();
            }

            if (y3Visitor != null)
            {
                y3Visitor.Initialize(this, yAxisMaxValue);    // Max1 and Max3 are the same, simply use Max1
            }

            // The series are created here so their names and tooltips come from the visitors; a
            // missing visitor leaves both null.
            var areaSeries = CreateEmptySeries(ChartTypes.Area, yVisitor);
            var columnSeries = CreateEmptySeries(ChartTypes.Column, y2Visitor, 1);
            var lineSeries = CreateEmptySeries(ChartTypes.Line, y3Visitor);

            // Moves to the second result set; any further rows of the maxima set are skipped.
            reader.NextResult();

            while (reader.Read())
            {
                var category = reader["category"].ToString();
                // Without a visitor the raw number is kept as is; a DBNull value makes
                // Convert.ToInt64 throw.
                var value1 = yVisitor == null ? Convert.ToInt64(reader["value1"]) : yVisitor.ConvertValue(Convert.ToInt64(reader["value1"]));
                var value2 = y2Visitor == null ? Convert.ToInt64(reader["value2"]) : y2Visitor.ConvertValue(Convert.ToInt64(reader["value2"]));
                var value3 = y3Visitor == null ? Convert.ToInt64(reader["value3"]) : y3Visitor.ConvertValue(Convert.ToInt64(reader["value3"]));

                categories.Add(category);
                areaSeries.Data.Add(value1);
                columnSeries.Data.Add(value2);
                lineSeries.Data.Add(value3);
            }

            Categories = categories;
            // NOTE: the Area series must be drawn with the lowest Y value since overlapping Area series cover each other, whereas overlapping Column series simply overlap
            Series = new List<DashboardChartSeries> { areaSeries, columnSeries, lineSeries };
        }

        private DashboardChartSeries CreateEmptySeries(ChartTypes chartType, IChartAxisVisitor visitor, int yAxis = 0)
        {
            var seriesName = visitor?.GetSeriesName();
            var tooltip = visitor?.GetTooltip();

            // create the series
            return new DashboardChartSeries
            {
                Name = seriesName,
                Type = EnumExtensions.GetDescription(chartType),
                Tooltip = tooltip,
                YAxis = yAxis,
                Data = new List<decimal>()
            };
        }
    }
}
