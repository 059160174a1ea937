using CydeTec.Core;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace CydeTec.Model.MetaData.ValueConverters
{
    /// <summary>
    /// Class used to convert the letter check value of a national identifier number to its integer value
    /// </summary>
    public class NationalIdentifierCharacterValueConverter
    {
        #region propreties

        /// <summary>
        /// The value stored in the Rule List dictionary to be referred to
        /// </summary>
        [Required]
        public string Input { get; set; }

        /// <summary>
        /// The value returned once the rule has been applied
        /// </summary>
        [Required]
        public string Output { get; set; }

        /// <summary>
        /// The check digit to convert description in the national identifier attribute xml file
        /// </summary>
        [Required]
        public  string CheckDigitValue { get; set; }

        /// <summary>
        /// The collection of rules for conversion
        /// </summary>
        public Dictionary<string,string> RuleList { get; set; }
        #endregion
     
        /// <summary>
        /// Construct the NationalIdentifierCharacterValueConverter object
        /// </summary>
        public NationalIdentifierCharacterValueConverter()
        {
            // Starts empty; rules are added with AddRule.
            RuleList = new Dictionary<string, string>();
        }

        /// <summary>
        /// Method used to add the input and output value to a rules collection
        /// </summary>
        /// <param name="inputValue">value to hold the rule key</param>
        /// <param name="outputValue">value to hold the rule value</param>
        public void AddRule(string inputValue, string outputValue)
        {
            // Dictionary.Add throws on a duplicate input or a null key, so each check character
            // can be mapped only once.
            RuleList.Add(inputValue, outputValue);
        }

        /// <summary>
        ///  Method dynamically obtains the value from the same dictionary and returns the matching check character in
        /// the dictionary entry
        /// </summary>
        /// <param name="checkDigit">value for the check letter in the indentifer</param>
        /// <returns>value associated with the passed in check digit</returns>
        public string ConvertValues(string checkDigit)
        {
            // An unmapped check digit is returned unchanged, so a lookup of "X" with no rule for
            // it gives "X".
            return RuleList.FirstOrDefault(r => r.Key.Equals(checkDigit)).Value ?? checkDigit;
        }
    }
}
