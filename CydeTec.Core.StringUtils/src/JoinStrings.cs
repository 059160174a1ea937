/*
 * Builds a string from a first item followed by each further item, with the joiner in front of
 * each one, so "a".JoinWith(", ", ["b","c"]) gives "a, b, c".
 */
using System.Collections.Generic;
using System.Text;

namespace CydeTec.Core.StringUtils
{
    public static class JoinStrings
    {
        public static string JoinWith(this string firstItem, string joiner, IEnumerable<string> restOfList)
        {
            var sb = new StringBuilder(firstItem);
            foreach (var item in restOfList)
            {
                sb.AppendFormat("{0}{1}", joiner, item);
            }
            return sb.ToString();
        }
    }
}
