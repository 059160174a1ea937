namespace CydeTec.Model.MetaData.ValueConverters
{
    /// <summary>
    /// Class used for the listing all the extension methods used in the national identifier code
    /// </summary>
    public static class NationalIdentifierExtensionMethods
    {
        /// <summary>
        /// Extension method that applies the modulo number check to the string
        /// </summary>
        /// <param name="normalisedValue">the string representation of the number to perform this validation on</param>
        /// <param name="intMultiplierList">list of multipliers used to verify the identifer</param>
        /// <param name="modValue">Modulo value to base the calculation on</param>
        /// <param name="differenceValue">the value used to perform the modulo number</param>
        public static string ModuloNumberAlgorithm(this string normalisedValue, int[] intMultiplierList, int modValue, int differenceValue)
        {
            int total = 0;
            // The value must have at least as many characters as there are multipliers. A
            // non-digit gives -1 from GetNumericValue.
            for (int i = 0; i < intMultiplierList.Length; i++)
            {
                total += (int)char.GetNumericValue(normalisedValue[i]) * intMultiplierList[i];
            }
            string returnValue;
            // A difference of zero returns the plain remainder. Otherwise, for example, with mod
            // 11, difference 11 and a total of 25, it gives 11 - 3 = 8, which can be 11 itself.
            if (differenceValue == 0)
            {
                returnValue = (total % modValue).ToString();
            }
            else
            {
                returnValue = (differenceValue - (total % modValue)).ToString();
            }

            return returnValue;
        }

        /// <summary>
        /// Extension method that applies the character check value to the check character
        /// </summary>
        /// <param name="normalisedValue">the string representation of the number to perform this validation on</param>
        /// <param name="checkCharacterString">the load of characters to be used to verify the character</param>
        /// <param name="modValue">Modulo value to base the calculation on</param>
        /// <param name="modDifferenceValue">the value used to perform the modulo number</param>
        /// <param name="lengthDifferenceValue">the difference value used bound the multiplier within the start and end of the character string</param>
        public static string CheckCharacterIndexAlgorithm(this string normalisedValue, string checkCharacterString, int modValue, int modDifferenceValue, int lengthDifferenceValue)
        {
            int total = 0;

            // The last character is left out because it is the check character. A character
            // missing from checkCharacterString counts as -1.
            for (int i = 0; i < normalisedValue.Length - 1; i++)
            {
                // The weights count down from lengthDifferenceValue, so with 8 the first character
                // is weighted 8, the next 7, and so on.
                total += checkCharacterString.IndexOf( normalisedValue[i]) * (lengthDifferenceValue - i);
            }
            return (modDifferenceValue - (total % modValue)).ToString();

        }

    }
}
