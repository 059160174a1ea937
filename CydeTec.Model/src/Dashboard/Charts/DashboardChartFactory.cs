/*
 * Indexes every injected chart by its SupportedType once at construction, then returns the
 * matching chart on each Get call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;

namespace CydeTec.Model.Dashboard.Charts
{
    public class DashboardChartFactory : IDashboardChartFactory
    {
        private readonly IDictionary<string, IDashboardChart> _charts;

        public DashboardChartFactory(IEnumerable<IDashboardChart> charts)
        {
            Guard.NotNull(() => charts, charts);

            // ToDictionary throws ArgumentException if two charts share a key, and lookups compare
            // keys case-sensitively.
            _charts = charts.ToDictionary(c=> c.SupportedType, c=>c);
        }
        public IDashboardChart Get(string type)
        {
            Guard.NotNullOrEmpty(() => type, type);

            if (_charts.ContainsKey(type))
            {
                return _charts[type];
            }

            throw new ArgumentException($"Unsupported dashboard chart type: {type}");
        }
    }
}
