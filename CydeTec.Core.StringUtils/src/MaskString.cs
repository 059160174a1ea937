using System;
using System.Text;

namespace CydeTec.Core.StringUtils
{
    public static class MaskString
    {
        const char MaskingCharacter = '*';

        /// <summary>
        /// Masks a string
        /// </summary>
        /// <param name="originalString">The string to be masked</param>
        /// <param name="part">The part of the string to be masked</param>
        /// <param name="percentage">The percentage of the string to be masked</param>
        /// <returns>The masked string</returns>
        public static string Mask(this string originalString, MaskingPart part, decimal percentage)
        {
            var fullLength = originalString.Length;
            var sb = new StringBuilder(originalString);
            // The mask length is rounded up, e.g. 10 characters at 25% masks 3.
            var lengthOfMask = (int)Math.Ceiling(fullLength*(percentage/100m));
            var currentIndex=0;
            switch (part)
            {
                case MaskingPart.Left:
                    currentIndex = 0;
                    break;
                case MaskingPart.Right:
                    // Right masking ends at the last character.
                    currentIndex = fullLength-lengthOfMask;
                    break;
                case MaskingPart.Middle:
                    // Integer division happens before the Floor, e.g. length 10 with mask 3 starts
                    // at 5 - 1 = 4.
                    currentIndex = (int) Math.Floor((double)(fullLength/2 - (lengthOfMask/2)));
                    break;
            }

            // insert the masking character starting at the initital index
            for (var i = currentIndex; i < currentIndex+lengthOfMask; i++)
            {
                // A percentage above 100 or below 0 moves the index out of range and throws.
                sb[i] = MaskingCharacter;
            }
            
            return sb.ToString();
        }
    }
}
