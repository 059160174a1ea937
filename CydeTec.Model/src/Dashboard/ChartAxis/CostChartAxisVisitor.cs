/*
 * Labels a cost axis with the currency code from ICurrencyService. Initialize fetches the code,
 * and the axis title and tooltip then show it, so Initialize has to run first or they show no
 * code. Values pass through as decimals without scaling.
 */
using CydeTec.Core;
using CydeTec.Core.Utilities;
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Model.Services.Core;
using System;

namespace CydeTec.Model.Dashboard.ChartAxis
{
    public class CostChartAxisVisitor : IChartAxisVisitor
    {
        public CostChartAxisVisitor(ICurrencyService currencyService)
        {
            Guard.NotNull(() => currencyService, currencyService);
            _currencyService = currencyService;
        }

        private readonly ICurrencyService _currencyService;

        private string CurrencyCode { get; set; }

        public ChartAxisType SupportedType => ChartAxisType.Cost;

        /// <summary>
        /// The chart data and the maximum are ignored; each Initialize call only reads the currency
        /// code again.
        /// </summary>
        public void Initialize(DashboardChartData chartData, long maximumValue)
        {
            CurrencyCode = _currencyService.GetCode();
        }

        public string GetSeriesName(string name)
        {
            return $"{name} {SupportedType.GetDescription()}";
        }

        public string GetAxisTitle()
        {
            return $"{SupportedType.GetDescription()} ({CurrencyCode})";
        }

        public DashboardChartTooltip GetTooltip()
        {
            return new DashboardChartTooltip()
            {
                ValueSuffix = CurrencyCode
            };
        }

        public decimal ConvertValue(long original)
        {
            return Convert.ToDecimal(original);
        }
    }
}
