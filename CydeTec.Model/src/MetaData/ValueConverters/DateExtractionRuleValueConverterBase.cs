/*
 * Shared base for the date converters. Subclasses pick the culture or cultures to use and call
 * CleanseDate before parsing, so that English ordinal suffixes such as "21st" don't stop DateTime
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public abstract class DateExtractionRuleValueConverterBase : IExtractionRuleValueConverter
    {
        /// <summary>
        /// Matches st, nd, rd or th only when whitespace or a comma follows. It is case-sensitive
        /// and has no word boundary, so it also matches the "st " at the end of "August ".
        /// </summary>
        private readonly Regex _dayAugmentationPattern = new Regex(@"st(\s|,)|nd(\s|,)|rd(\s|,)|th(\s|,)", RegexOptions.Compiled);

        private readonly ICollection<CultureInfo> _englishCultures = new List<CultureInfo>
                                                                           {
                                                                               CultureInfo.CreateSpecificCulture("en-GB"),
                                                                               CultureInfo.CreateSpecificCulture("en-US")
                                                                           };

        public abstract RuleDataType DataType { get; }

        public abstract bool IsValid(string rawValue);

        public abstract string Normalize(string rawValue);

        protected string CleanseDate(string rawValue, CultureInfo culture)
        {
            // Cultures other than en-GB and en-US get the raw value back untouched, not even
            // trimmed.
            if (!_englishCultures.Contains(culture))
            {
                return rawValue;
            }

            // Example: "August 21st, 2020" becomes "Augu 21 2020" after the regex, and the Augu
            // replacement then restores "August 21 2020". A suffix at the very end of the string
            // is not matched, because nothing follows it.
            return _dayAugmentationPattern.Replace(rawValue.Trim(), " ").Replace("Augu ", "August "); // Specifically for English cultures
        }
    }
}
