/*
 * Exposes case-insensitive matching as the base option set for Re2.Net regular expressions.
 */
using Re2.Net;

namespace CydeTec.Core.StringUtils
{
    public class MatchBaseOptions
    {
        public static RegexOptions RegexBaseOptions
        {
            get
            {
                return RegexOptions.IgnoreCase;
            }
        }
    }
}
