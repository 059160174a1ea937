using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public class IbanExtractionRuleValueConverter : IExtractionRuleValueConverter
    {
        private const string Space = " ";

        public RuleDataType DataType
        {
            get
            {
                return RuleDataType.BankAccountIban;
            }
        }

        public bool IsValid(string rawValue)
        {
            // Spaces are removed and letters upper-cased before the check, so "gb82 west..." is
            // checked as "GB82WEST...".
            return !string.IsNullOrWhiteSpace(rawValue) && IbanValidator.Check(Normalize(rawValue));
        }

        public string Normalize(string rawValue)
        {
            return rawValue.ToUpperInvariant().Replace(Space, string.Empty);
        }

        /// <summary>
        /// This class provides an implementation of the IBAN standard
        /// outlined on this page - http://en.wikipedia.org/wiki/International_Bank_Account_Number.
        /// It was inspired by and based upon the example given in the wiki page.
        /// How to check an IBAN.
        /// </summary>
        private static class IbanValidator
        {
            private static readonly Regex _validIbanChars = new Regex(@"^[A-Z0-9]+$", RegexOptions.Compiled);

            public static bool Check(string cleansedValue)
            {
                // Four or fewer characters cannot hold a country code and check digits plus an
                // account, so they are rejected. Punctuation is also rejected here, before
                // int.Parse could throw.
                if (cleansedValue.Length <= 4 || !_validIbanChars.IsMatch(cleansedValue))
                {
                    return false;
                }

                // Move the first 4 chars to the end of the string.
                string sNewIban = cleansedValue.Substring(4, cleansedValue.Length - 4) + cleansedValue.Substring(0, 4);

                // Convert the chars into a number
                var sb = new StringBuilder();
                foreach (char ch in sNewIban)
                {
                    int iNewDigit;
                    if (char.IsLetter(ch))
                    {
                        // Letters map to 10 to 35 (A is 65 minus 55). The regex above allows only
                        // A to Z, so each letter becomes two digits.
                        iNewDigit = ch - 55;
                    }
                    else
                    {
                        iNewDigit = int.Parse(ch.ToString(CultureInfo.InvariantCulture));
                    }

                    sb.Append(iNewDigit);
                }

                string sNumericIban = sb.ToString();

                // Split the string into blocks of 9, then concatenate it back 
                // together and mod 97.
                int iValue = int.Parse(sNumericIban.Substring(0, 1));
                // Taking the remainder one digit at a time keeps iValue below 970, so an IBAN of
                // any length never overflows an int.
                for (int i = 1; i < sNumericIban.Length; i++)
                {
                    int iDigit = int.Parse(sNumericIban.Substring(i, 1));
                    iValue *= 10;
                    iValue += iDigit;
                    iValue %= 97;
                }

                // A valid IBAN rearranged this way leaves a remainder of 1 modulo 97.
                if (iValue == 1) return true;

                return false;
            }
        }
    }
}
