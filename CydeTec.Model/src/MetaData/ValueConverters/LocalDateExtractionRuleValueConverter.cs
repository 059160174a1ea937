/*
 * Parses dates only with the thread's current culture, after the English suffix cleanup, and
 * normalises them to year, month, day order.
 */
using System;
using System.Globalization;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public class LocalDateExtractionRuleValueConverter : DateExtractionRuleValueConverterBase
    {
        /// <summary>
        /// In a custom format "/" stands for the formatting culture's date separator. ToString
        /// below uses the current culture, so under de-DE the result is "2020.03.21".
        /// </summary>
        private const string NormalizedDateFormat = "yyyy/MM/dd";

        public override RuleDataType DataType
        {
            get
            {
                return RuleDataType.LocalDate;
            }
        }

        public override bool IsValid(string rawValue)
        {
            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return false;
            }

            DateTime convertedValue;
            return DateTime.TryParse(CleanseDate(rawValue, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, DateTimeStyles.None, out convertedValue);
        }

        public override string Normalize(string rawValue)
        {
            // Throws FormatException for a value that fails IsValid; any time part is dropped from
            // the result.
            return DateTime.Parse(CleanseDate(rawValue, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, DateTimeStyles.None).ToString(NormalizedDateFormat);
        }
    }
}
