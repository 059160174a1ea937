/*
 * Builds a stacked chart with one series per subcategory from two result sets. The first gives a
 * row per subcategory with its maximum; the second gives category, subcategory and value rows
 * grouped by category. Missing subcategory values are filled with zeros so that each series lines
 * up with the categories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class StackedChartData : DashboardChartData
    {
        public override void Read(IDataReader reader, IEnumerable<IChartAxisVisitor> visitors = null)
        {
            
            var categories = new HashSet<string>();
            var subCategoryValues = new Dictionary<string, IList<decimal>>();

            var maxVal = 0L;

            while (reader.Read())
            {
                var subCategory = reader["SubCategory"].ToString();
                // Dictionary.Add throws on a repeated subcategory, and only the subcategories
                // listed here may appear in the value rows.
                subCategoryValues.Add(subCategory, new List<decimal>());

                var val = Convert.ToInt64(reader["Max"]);
                if (val > maxVal)
                {
                    maxVal = val;
                }
            }

            var visitor = visitors?.FirstOrDefault();
            ApplyVisitor(visitor, maxVal);

            reader.NextResult();
            // A one-based count of the categories started so far; padding fills any list shorter
            // than this count.
            var categoryCount = 1;
            string currentCategory = null;

            while (reader.Read())
            {
                var category = reader["category"].ToString();
                var subCategory = reader["subcategory"].ToString();
                var val = visitor == null ? Convert.ToInt64(reader["value"]) : visitor.ConvertValue(Convert.ToInt64(reader["value"]));

                if (currentCategory == null)
                {
                    currentCategory = category;
                }

                // Rows must be grouped by category. Each change of category closes the previous
                // one by padding the series that got no value for it.
                if (currentCategory != category)
                {
                    PolyfillSparseValues(subCategoryValues, categoryCount++);
                    currentCategory = category;
                }
                
                if (!categories.Contains(category))
                {
                    categories.Add(category);
                }
                subCategoryValues[subCategory].Add(val);
            }
            // Pads the last category as well. For example, rows A/X 5, B/X 3 and B/Y 2 give X [5,
            // 3] and Y [0, 2]. With no value rows, every series still gets a single 0.
            PolyfillSparseValues(subCategoryValues, categoryCount++);
            Categories = categories;
            Series = subCategoryValues.Select(kvp => new DashboardChartSeries()
            {
                Name = kvp.Key,
                Data = kvp.Value,
            }).Cast<object>().ToList();
        }

        private void PolyfillSparseValues(IDictionary<string, IList<decimal>> subCategories, int categoryCount)
        {
            // Each call adds at most one 0 to each list.
            foreach (var valList in subCategories.Values.Where(valList => valList.Count < categoryCount))
            {
                valList.Add(0);
            }
        }
    }
}
