/*
 * Computes the Luhn checksum of a digit string.
 */
using System;
using System.Linq;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public static class LuhnValidator
    {
        private static readonly Func<char, int> CharToInt = c => c - 48;

        /// <summary>
        /// Doubles a digit and sums the digits of the product: 7 gives 14, then 1 + 4 = 5.
        /// </summary>
        private static readonly Func<int, int> DoubleDigit =
            n =>
            (from x in (n*2).ToString()
             select CharToInt(x)).Sum();

        private static readonly Func<int, bool> IsOddIndex = index => index%2 == 0;

        public static bool Check(string creditCardNumber)
        {
            // Digits are read right to left. Even indices, starting with the rightmost digit, are
            // kept and the others are doubled. "79927398713" sums to 70 and passes.
            return (from c in creditCardNumber
                    select CharToInt(c)
                    into digit
                    select digit).Reverse()
                                 .Select((int digit, int index) => IsOddIndex(index) ? digit : DoubleDigit(digit))
                                 .Sum()%10 == 0;
        }
    }
}
