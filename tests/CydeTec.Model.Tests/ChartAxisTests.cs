/*
 * Checks dashboard charts and their axis visitors against in-memory result sets. DataSetAdapter
 * stands in for the database: it records the stored procedure name it is given and feeds the chart
 * data a reader over its DataSet. The first table holds the per-series maxima and the second holds
 * the rows, so the maxima fix each axis's unit before the row values are converted by it. The
 * theories pin the unit thresholds, the rounding and the titles of the volume, cumulative volume,
 * file count and cost visitors.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydeTec.Model.Dashboard.ChartAxis;
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Model.Dashboard.Charts;
using CydeTec.Model.Data.Configuration;
using CydeTec.Model.Services.Core;
using CydeTec.Model.Services.ManagementReporting;
using Moq;
using Xunit;

namespace CydeTec.Model.Tests
{
    public class ChartAxisTests
    {
        /// <summary>
        /// Units step by 1024, so 3 * OneGb / 2 is exactly 1.5 GB.
        /// </summary>
        private const long OneMb = 1024L * 1024;
        private const long OneGb = OneMb * 1024;
        private const long OneTb = OneGb * 1024;

        /// <summary>
        /// Hands the chart the two result sets a dashboard stored procedure returns.
        /// </summary>
        private class DataSetAdapter : IDashboardChartDataAdapter
        {
            private readonly DataSet _dataSet;

            public DataSetAdapter(DataSet dataSet)
            {
                _dataSet = dataSet;
            }

            public string CommandName { get; private set; }

            /// <summary>
            /// Only commandName is kept and the connection string is ignored. The visitors go
            /// through to the chart data, which converts values as it reads them.
            /// </summary>
            public void Fill(string commandName, IDashboardChartData chartData, IEnumerable<IChartAxisVisitor> visitors = null, string connectionString = null)
            {
                CommandName = commandName;
                // CreateDataReader yields the tables in order as successive result sets, so the
                // table order decides which one the chart reads as maxima.
                chartData.Read(_dataSet.CreateDataReader(), visitors);
            }
        }

        private static DataSetAdapter Adapter(params DataTable[] tables)
        {
            var dataSet = new DataSet();
            // Tables are added in argument order, and that becomes the result-set order.
            dataSet.Tables.AddRange(tables);
            return new DataSetAdapter(dataSet);
        }

        /// <summary>
        /// A result set of string columns, named comma-separated; numbers are read back from text.
        /// </summary>
        private static DataTable Table(string columns, params object[][] rows)
        {
            // Columns added without a type default to string.
            var table = new DataTable();
            foreach (var column in columns.Split(','))
            {
                table.Columns.Add(column);
            }
            foreach (var row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        [Fact]
        public void FileAgeChartScalesItsThreeSeriesByTheirAxes()
        {
            var maxima = new DataTable();
            maxima.Columns.Add("Max1", typeof(long));
            maxima.Columns.Add("Max2", typeof(long));
            maxima.Columns.Add("Max3", typeof(long));
            // The maxima are 3 GB for cumulative volume, 1200 for files and 1 GB for volume, in
            // the same order as the value columns.
            maxima.Rows.Add(3 * OneGb, 1200L, OneGb);
            var rows = new DataTable();
            rows.Columns.Add("category", typeof(string));
            rows.Columns.Add("value1", typeof(long));
            rows.Columns.Add("value2", typeof(long));
            rows.Columns.Add("value3", typeof(long));
            // In GB, 1.5 GB becomes 1.5 and 512 MB becomes 0.5, while the file count of 10 stays
            // 10.
            rows.Rows.Add("2019", 3 * OneGb / 2, 10L, 512 * OneMb);
            rows.Rows.Add("2020", 3 * OneGb, 1200L, OneGb);
            var dataSet = new DataSet();
            dataSet.Tables.Add(maxima);
            dataSet.Tables.Add(rows);
            var adapter = new DataSetAdapter(dataSet);

            // GetData runs the adapter, and the adapter records the command name checked next.
            var data = (ColumnLineAndAreaChartData)new FilesByCreatedDateChart(adapter).GetData();

            Assert.Equal("dashboard.FilesByCreatedDate", adapter.CommandName);
            Assert.Equal("columnlineandarea", data.ChartType);
            Assert.Equal("Volume (GB)", data.YAxisTitle);
            Assert.Equal("Total Files", data.YAxis2Title);
            Assert.Equal(new[] { "2019", "2020" }, data.Categories);
            var series = data.Series.Cast<DashboardChartSeries>().ToList();
            Assert.Equal(new[] { "Cumulative Volume", "Total Files", "Volume" }, series.Select(s => s.Name));
            // The file suffix has a leading space because it is appended directly after the
            // number.
            Assert.Equal(new[] { "GB", " files", "GB" }, series.Select(s => s.Tooltip.ValueSuffix));
            Assert.Equal(new[] { 1.5m, 3m }, series[0].Data);
            Assert.Equal(new[] { 10m, 1200m }, series[1].Data);
            // This series' own maximum is exactly 1 GB, which on its own picks MB in
            // VolumeAxisPicksItsUnitFromTheMaximum, yet its values and suffix are expected in GB.
            Assert.Equal(new[] { 0.5m, 1m }, series[2].Data);
        }

        [Fact]
        public void LargestExtensionsChartDrawsColumnsAgainstTheFirstAxisTitle()
        {
            // Here the file count comes first (Max1 is 1200) and the volume second, so the axis
            // titles are swapped compared with the file-age chart.
            var adapter = Adapter(Table("Max1,Max2", new object[] { 1200L, 3 * OneGb }),
                Table("category,value1,value2", new object[] { ".pst", 1200L, 3 * OneGb }));

            var data = (ColumnAndLineChartData)new TopNLargeExtensionsChart(adapter).GetData();

            Assert.Equal("Total Files", data.YAxisTitle);
            Assert.Equal("Volume (GB)", data.YAxis2Title);
            var series = data.Series.Cast<DashboardChartSeries>().ToList();
            Assert.Equal(new[] { "column", "line" }, series.Select(s => s.Type));
            // Columns are drawn on axis 0 and the line on axis 1.
            Assert.Equal(new[] { 0, 1 }, series.Select(s => s.YAxis));
        }

        [Fact]
        public void HistoricVolumeChartReadsWithIntegratedLogin()
        {
            var adapter = Adapter(Table("SubCategory,Max", new object[] { "Hot", OneGb }),
                Table("category,subcategory,value", new object[] { "2019", "Hot", OneGb }));

            // Bare mocks satisfy the constructor, and the data still arrives through the adapter
            // under the command name checked below.
            var data = new HistoricVolumeUnderManagementChart(adapter, Mock.Of<IManagementReportingConfiguration>(),
                Mock.Of<IManagementReportingService>()).GetData();

            Assert.Equal("dashboard.HistoricVolumeUnderManagement", adapter.CommandName);
            Assert.Equal(new[] { "2019" }, data.Categories);
        }

        [Fact]
        public void HistoricTierChartPadsSubCategoriesMissingFromTheLastCategory()
        {
            // Hot has maxima of 3 GB and 10, Cold has 1 GB and 5, and color is null. The 2019 rows
            // include both subcategories, but 2020 has only Hot.
            var adapter = Adapter(
                Table("SubCategory,color,Max1,Max2", new object[] { "Hot", null, 3 * OneGb, 10L }, new object[] { "Cold", null, OneGb, 5L }),
                Table("category,subcategory,value1,value2", new object[] { "2019", "Hot", OneGb, 10L },
                    new object[] { "2019", "Cold", OneGb, 5L }, new object[] { "2020", "Hot", OneGb, 10L }));

            var data = new HistoricTierByCostAndVolumeChart(adapter, Mock.Of<ICurrencyService>(),
                Mock.Of<IManagementReportingConfiguration>(), Mock.Of<IManagementReportingService>()).GetData();

            Assert.Equal(new[] { "2019", "2020" }, data.Categories);
            var cold = data.Series.Cast<DashboardChartSeries>().Where(s => s.Name.StartsWith("Cold")).ToList();
            // Cold gives two series, one per value column. The 2019 values convert to 1 (1 GB in
            // GB) and 5, and the missing 2020 entry is padded with 0 in each series.
            Assert.Equal(new[] { 1m, 0m }, cold[0].Data);
            Assert.Equal(new[] { 5m, 0m }, cold[1].Data);
        }

        /// <summary>
        /// Worked cases: a 3 GB maximum picks GB, so 1.5 GB gives 1.5; a 2 TB maximum picks TB, so
        /// 512 GB gives 0.5; even 1000 bytes picks MB, so 5 MB gives 5; exactly 1 GB stays MB, so 1
        /// GB gives 1024; 1234567890 / 1073741824 ≈ 1.1498 rounds to 1.15.
        /// </summary>
        [Theory]
        [InlineData(3 * OneGb, 3 * OneGb / 2, 1.5, "GB")]
        [InlineData(2 * OneTb, 512 * OneGb, 0.5, "TB")]
        [InlineData(1000L, 5 * OneMb, 5, "MB")]
        // The next unit is taken only above one whole unit, and values are rounded to 2 places.
        [InlineData(OneGb, OneGb, 1024, "MB")]
        [InlineData(3 * OneGb, 1234567890L, 1.15, "GB")]
        public void VolumeAxisPicksItsUnitFromTheMaximum(long maximum, long value, double expected, string unit)
        {
            var visitor = new VolumeChartAxisVisitor();
            // The maximum passed here fixes the unit before any value is converted.
            visitor.Initialize(null, maximum);

            // Attribute arguments cannot be decimal, so the expected value arrives as a double and
            // is cast.
            Assert.Equal((decimal)expected, visitor.ConvertValue(value));
            Assert.Equal("Volume (" + unit + ")", visitor.GetAxisTitle());
            Assert.Equal(unit, visitor.GetTooltip().ValueSuffix);
        }

        /// <summary>
        /// 2 GB converts differently per axis type: the volume axes divide into GB and give 2,
        /// while the file count and cost axes keep the raw 2147483648.
        /// </summary>
        public static TheoryData<IChartAxisVisitor, string, string, string, decimal> AxisLabels()
        {
            // The predicate makes GetCode return EUR, which the cost axis uses in its title and
            // tooltip suffix.
            var currency = Mock.Of<ICurrencyService>(s => s.GetCode() == "EUR");
            return new TheoryData<IChartAxisVisitor, string, string, string, decimal>
            {
                { new VolumeChartAxisVisitor(), "Volume (GB)", "Q1 Volume", "GB", 2m },
                { new CumulativeVolumeChartAxisVisitor(), "Volume (GB)", "Q1 Cumulative Volume", "GB", 2m },
                { new FileCountChartAxisVisitor(), "Total Files", "Total Files", " files", 2147483648m },
                { new CostChartAxisVisitor(currency), "Cost (EUR)", "Q1 Cost", "EUR", 2147483648m },
            };
        }

        [Theory]
        [MemberData(nameof(AxisLabels))]
        public void AxesTakeTheirTitlesFromTheAxisType(IChartAxisVisitor visitor, string title, string seriesName, string suffix, decimal twoGb)
        {
            visitor.Initialize(null, 3 * OneGb);

            Assert.Equal(title, visitor.GetAxisTitle());
            // Volume, cumulative volume and cost series prefix the category to their name, but the
            // file count series ignores it.
            Assert.Equal(seriesName, visitor.GetSeriesName("Q1"));
            Assert.Equal(suffix, visitor.GetTooltip().ValueSuffix);
            Assert.Equal(twoGb, visitor.ConvertValue(2 * OneGb));
        }
    }
}
