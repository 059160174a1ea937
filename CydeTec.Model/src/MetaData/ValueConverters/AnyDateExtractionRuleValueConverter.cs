/*
 * Accepts a date string if any culture on the machine can parse it, and passes the text through
 * unchanged when normalising.
 */
using System;
using System.Globalization;


namespace CydeTec.Model.MetaData.ValueConverters
{
    public class AnyDateExtractionRuleValueConverter : DateExtractionRuleValueConverterBase
    {
        public override RuleDataType DataType
        {
            get
            {
                return RuleDataType.AnyDate;
            }
        }

        public override bool IsValid(string rawValue)
        {
            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return false;
            }

            // Cultures are tried in the order GetCultures returns them, and the first successful
            // parse ends the loop; English cultures have ordinal suffixes stripped first. Example:
            // "12/31/2020" fails for day-first cultures but passes as soon as a month-first
            // culture such as en-US is tried.
            foreach (var culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                DateTime convertedValue;
                if (DateTime.TryParse(CleanseDate(rawValue, culture), culture, DateTimeStyles.None, out convertedValue))
                {
                    return true;
                }
            }

            return false;
        }

        public override string Normalize(string rawValue)
        {
            return rawValue;
        }              
    }
}
