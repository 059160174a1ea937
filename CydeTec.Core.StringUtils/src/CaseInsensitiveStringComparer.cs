using System;
using System.Collections.Generic;

namespace CydeTec.Core.StringUtils
{
    /// <summary>
    /// Compares strings regardless of case: as an equality comparer for dictionaries and lookups,
    /// and as an ordering of values shown as text (a value's ToString(); null sorts first).
    /// </summary>
    public class CaseInsensitiveStringComparer : IEqualityComparer<string>, IComparer<object>
    {
        private static readonly StringComparer Comparer = StringComparer.InvariantCultureIgnoreCase;

        public bool Equals(string x, string y)
        {
            return Comparer.Equals(x, y);
        }

        public int GetHashCode(string obj)
        {
            return Comparer.GetHashCode(obj);
        }

        public int Compare(object x, object y)
        {
            return Comparer.Compare(x?.ToString(), y?.ToString());
        }
    }
}
