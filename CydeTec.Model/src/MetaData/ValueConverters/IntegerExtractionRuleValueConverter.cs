/*
 * Validates and normalises whole numbers in the invariant culture, allowing a leading sign and ","
 * group separators once whitespace is trimmed.
 */
using System;
using System.Globalization;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public class IntegerExtractionRuleValueConverter : IExtractionRuleValueConverter
    {
        public RuleDataType DataType
        {
            get
            {
                return RuleDataType.Integer;
            }
        }

        public bool IsValid(string rawValue)
        {
            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return false;
            }

            int convertedValue;
            return int.TryParse(rawValue.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out convertedValue);
        }

        public string Normalize(string rawValue)
        {
            // Example: "+1,234" becomes "1234". Values outside the Int32 range fail IsValid and
            // make this parse throw OverflowException; a decimal point is rejected.
            var parsed = int.Parse(rawValue.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
            return parsed.ToString(CultureInfo.InvariantCulture);
        }
    }
}
