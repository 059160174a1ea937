namespace CydeTec.Core.StringUtils
{
    public static class CommaSeparatedStringComparison
    {
        public static bool Compare(string string1, string string2)
        {
            //split the strings by comma
            string[] substr1 = string1.Split(',');
            // A null argument throws here. Empty entries count as entries, so "a," and ",a"
            // compare equal.
            string[] substr2 = string2.Split(',');

            //failfast: if the number of substrings are different stop here
            if (substr1.Length != substr2.Length) return false;

            //just to make sure the substrings are sorted on the same key
            System.Array.Sort(substr1, (x,y) =>x.CompareTo(y));
            // Sorting makes the comparison order-insensitive but still duplicate-sensitive:
            // "a,a,b" is not equal to "a,b,b". The arrays are the method's own copies from Split.
            System.Array.Sort(substr2, (x, y) => x.CompareTo(y));

            //compare the two arrays
            for (var i = 0; i < substr1.Length; i++)
            {
                if (substr1[i] != substr2[i]) return false;
            }
            return true;
        }
    }
}
