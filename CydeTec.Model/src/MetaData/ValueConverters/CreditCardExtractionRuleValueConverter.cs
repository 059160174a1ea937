using System.Text.RegularExpressions;

namespace CydeTec.Model.MetaData.ValueConverters
{
    /// <summary>
    /// Validation rule implmentation for Credit Card data. 
    /// </summary>
    /// <remarks>    
    /// This converter does not cleanse the input, as it only has to deal with extracted data            
    /// </remarks>   
    public class CreditCardExtractionRuleValueConverter : LuhnRuleValidator, IExtractionRuleValueConverter
    {
        public CreditCardExtractionRuleValueConverter()
        {           
            // Spaces and hyphens are treated as separators, so "4111-1111 1111 1111" is read as
            // sixteen digits before the Luhn check.
            Seperators = new Regex(@"\s|-", RegexOptions.Compiled); 
        }

        public RuleDataType DataType
        {
            get { return RuleDataType.CreditCard; }
        }
    }

    
}
