/*
 * Accepts any text with no control characters other than whitespace, and returns it unchanged.
 */
using System.Linq;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public class StringExtractionRuleValueConverter : IExtractionRuleValueConverter
    {
        public RuleDataType DataType
        {
            get
            {
                return RuleDataType.String;
            }
        }

        /// <summary>
        /// Rejects characters below 32 except tab, line feed, vertical tab, form feed and carriage
        /// return; a null value makes Any throw.
        /// </summary>
        public bool IsValid(string rawValue)
        {
            // Currently only check for unprintable
            return !rawValue.Any(c => c < 32 && !char.IsWhiteSpace(c));
        }

        public string Normalize(string rawValue)
        {
            return rawValue;
        }
    }
}
