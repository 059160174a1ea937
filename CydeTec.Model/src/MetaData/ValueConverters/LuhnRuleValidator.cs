/*
 * Strips separator characters, rejects any value that still holds a non-digit, then runs the Luhn
 * checksum. Blank input is invalid.
 */
using System.Text.RegularExpressions;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public class LuhnRuleValidator
    {
        private readonly Regex _nonNumeric = new Regex("[^\\d]", RegexOptions.Compiled );
        /// <summary>
        /// Must be assigned before Normalize or IsValid is called, since Normalize uses it
        /// directly.
        /// </summary>
        public Regex Seperators;

        public bool IsValid(string rawValue)
        {
            if (string.IsNullOrWhiteSpace(rawValue))
                return false;
            var normalized = Normalize(rawValue);
            if (_nonNumeric.IsMatch(normalized))
                return false;
            return LuhnValidator.Check(normalized);
        }

        public string Normalize(string rawValue)
        {
            return Seperators.Replace(rawValue, string.Empty);
        }
    }
}
