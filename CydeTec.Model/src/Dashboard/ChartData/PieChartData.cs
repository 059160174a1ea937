/*
 * Reads category and value rows into a map. If any rows were read, it hands the largest value to
 * ApplyVisitor and builds one pie series from the map. Each point's value is converted by the
 * first visitor, or kept raw when there is none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydeTec.Core.Utilities;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class PieChartData : DashboardChartData
    {
        public PieChartData()
        {
            ChartType = EnumExtensions.GetDescription(ChartTypes.Pie).ToLower();
        }
        public override void Read(IDataReader reader, IEnumerable<IChartAxisVisitor> visitors = null)
        {
            var visitor = visitors == null ? null : visitors.FirstOrDefault();
            var data = new Dictionary<string, long>();

            while (reader.Read())
            {
                var name = reader["Category"].ToString();
                var value = Convert.ToInt64(reader["Value"]);

                // Dictionary.Add throws ArgumentException if a category repeats.
                data.Add(name, value);
            }

            if (!data.Any())
            {
                // With no rows, Series is left as it was and ApplyVisitor is not called.
                return;
            }

            // Example: values 10, 40 and 25 pass 40.
            ApplyVisitor(visitor, data.Values.Max());
            
            Series = new List<object>
            {
                new DashboardPieChart
                {
                    Name = YAxisTitle,
                    Data = data.Select(kvp => new DashboardChartValue
                    {
                        Name = kvp.Key, 
                        Y = visitor == null ? kvp.Value : visitor.ConvertValue(kvp.Value)
                    }).Cast<object>().ToList()
                }
            };
        }
    }
}
