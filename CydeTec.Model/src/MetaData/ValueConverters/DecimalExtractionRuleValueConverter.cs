/*
 * Validates and normalises plain decimal numbers in the invariant culture. Input may have a
 * leading sign, a "." decimal point and "," thousands separators, and surrounding whitespace is
 * trimmed first.
 */
using System;
using System.Globalization;


namespace CydeTec.Model.MetaData.ValueConverters
{
    public class DecimalExtractionRuleValueConverter : IExtractionRuleValueConverter
    {
        /// <summary>
        /// Custom format with one to sixteen fractional digits and no integer placeholder: 1234
        /// gives "1234.0" and 0.5 gives ".5".
        /// </summary>
        private const string PrecisionFormat = ".0###############";

        public RuleDataType DataType
        {
            get
            {
                return RuleDataType.Decimal;
            }
        }

        public bool IsValid(string rawValue)
        {
            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return false;
            }

            decimal convertedValue;
            return decimal.TryParse(rawValue.Trim(), SupportedStyles, CultureInfo.InvariantCulture, out convertedValue);
        }

        public string Normalize(string rawValue)
        {
            // Throws FormatException or OverflowException on input that IsValid rejects. Example:
            // " -1,234.50 " parses to -1234.50 and is written as "-1234.5".
            var parsed = decimal.Parse(rawValue.Trim(), SupportedStyles, CultureInfo.InvariantCulture);
            return parsed.ToString(PrecisionFormat, CultureInfo.InvariantCulture);
        }

        private NumberStyles SupportedStyles
        {
            get { return NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands; }
        }
    }
}
