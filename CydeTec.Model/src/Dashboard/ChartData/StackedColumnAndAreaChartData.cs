/*
 * Builds a combined chart in which each subcategory gets two series. One is an area series on the
 * first y axis in a lighter shade of its colour, and the other is a column series on the second y
 * axis in the colour itself. The first result set lists the subcategories with a colour and the
 * maxima Max1 and Max2. The first two visitors are initialized from the largest of each maximum
 * and title the two axes. The second set gives category, subcategory, value1 and value2 rows
 * grouped by category. Each series is zero-padded to one value per category before the two groups
 * are joined into Series.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydeTec.Core.Utilities;
using CydeTec.Core.Web;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class StackedColumnAndAreaChartData : DashboardChartData
    {
        public StackedColumnAndAreaChartData()
        {
            ChartType = ChartTypes.StackedColumnAndArea.GetDescription();
        }

        public string YAxis2Title { get; set; }
        public override void Read(IDataReader reader, IEnumerable<IChartAxisVisitor> visitors = null)
        {
            var categories = new HashSet<string>();
            
            var subCategoryValuesA = new Dictionary<string, DashboardChartSeries>();
            var subCategoryValuesC = new Dictionary<string, DashboardChartSeries>();

            var maxAreaVal = 0L;
            var maxColVal = 0L;

            var visitor = visitors?.FirstOrDefault();
            var visitor2 = visitors?.ElementAtOrDefault(1);

            while (reader.Read())
            {
                var subCategory = reader["SubCategory"].ToString();
                string color = Convert.IsDBNull(reader["color"]) ? null : reader["color"].ToString();

                // Dictionary.Add throws on a repeated subcategory. GetSeriesName runs here, before
                // the visitors are initialized below; the visitors shown do not use initialized
                // state for names.
                subCategoryValuesA.Add(subCategory, CreateEmptySeries(subCategory, CalculateAreaColorShade(color), ChartTypes.Area, visitor));
                subCategoryValuesC.Add(subCategory, CreateEmptySeries(subCategory, color, ChartTypes.Column, visitor2, 1));
                
                var val1 = Convert.ToInt64(reader["Max1"]);
                var val2 = Convert.ToInt64(reader["Max2"]);

                // Max1 sizes the area axis and Max2 sizes the column axis, each taken as the
                // largest over all subcategory rows.
                if (val1 > maxAreaVal)
                {
                    maxAreaVal = val1;
                }

                if (val2 > maxColVal)
                {
                    maxColVal = val2;
                }
            }


            if (visitor != null)
            {
                visitor.Initialize(this, maxAreaVal);
                YAxisTitle = visitor.GetAxisTitle();
            }

            if (visitor2 != null)
            {
                visitor2.Initialize(this, maxColVal);
                YAxis2Title = visitor2.GetAxisTitle();
            }

            reader.NextResult();
            // A zero-based index of the current category, unlike the one-based count in
            // StackedChartData.
            var categoryCount = 0;
            string currentCategory = null;

            while (reader.Read())
            {
                var category = reader["category"].ToString();
                var subCategory = reader["subcategory"].ToString();

                if (currentCategory == null)
                {
                    currentCategory = category;
                }

                // A new category closes the previous one, so any series with no value at this
                // index gets 0. For example, rows A/X 4, B/X 6 and B/Y 2 give X [4, 6] and Y [0,
                // 2].
                if (currentCategory != category)
                {
                    PolyfillSparseValues(subCategoryValuesA.Values, categoryCount);
                    PolyfillSparseValues(subCategoryValuesC.Values, categoryCount);
                    categoryCount++;
                    currentCategory = category;
                }

                var val1 = visitor == null ? Convert.ToInt64(reader["value1"]) : visitor.ConvertValue(Convert.ToInt64(reader["value1"]));
                var val2 = visitor2 == null ? Convert.ToInt64(reader["value2"]) : visitor2.ConvertValue(Convert.ToInt64(reader["value2"]));

                if (!categories.Contains(category))
                {
                    categories.Add(category);
                }

                // A subcategory missing from the first result set throws KeyNotFoundException
                // here.
                subCategoryValuesA[subCategory].Data.Add(val1);
                subCategoryValuesC[subCategory].Data.Add(val2);
            }

            // Pads the last category as well; with no category rows nothing is padded.
            PolyfillSparseValues(subCategoryValuesA.Values, categories.Count - 1);
            PolyfillSparseValues(subCategoryValuesC.Values, categories.Count - 1);
            Categories = categories;
            // Tooltips are read after Initialize, so a volume tooltip shows the chosen unit. All
            // the series in a group share one tooltip object.
            FinalizeSeries(subCategoryValuesA.Values, visitor);
            FinalizeSeries(subCategoryValuesC.Values, visitor2);

            // DashboardChartSeries keeps reference equality, so Union drops none of the series,
            // and the area series come first.
            Series = subCategoryValuesA.Values.Union(subCategoryValuesC.Values).ToList();
        }

        private static string CalculateAreaColorShade(string color)
        {
            return HexColor.Create(color).ShadeLighter(50).ToString();
        }

        private void FinalizeSeries(IEnumerable<DashboardChartSeries> seriesList, IChartAxisVisitor visitor)
        {
            if (visitor == null) return;
            var tooltip = visitor.GetTooltip();

            if (tooltip == null) return;
            
            foreach (var series in seriesList)
            {
                series.Tooltip = tooltip;
            }
        }
        private DashboardChartSeries CreateEmptySeries(string name, string color, ChartTypes chartType, IChartAxisVisitor visitor, int yAxis = 0)
        {
            var seriesName = visitor == null ? name : visitor.GetSeriesName(name);
            return new DashboardChartSeries()
            {
                Name = seriesName,
                Type = chartType.GetDescription(),
                YAxis = yAxis,
                Color = color,
                Data = new List<decimal>()
            };
        }

        private void PolyfillSparseValues(IEnumerable<DashboardChartSeries> seriesList, int categoryIndex)
        {
            // Adds at most one 0 to each series, so each list is assumed to be at most one value
            // short.
            foreach (var valList in seriesList.Select(s => s.Data).Where(valList => valList.Count <= categoryIndex))
            {
                valList.Add(0);
            }
        }
    }
}
