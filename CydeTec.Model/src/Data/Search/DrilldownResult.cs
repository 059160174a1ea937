/*
 * One drilldown theme with the number of documents that contain it. Sorting puts higher counts
 * first.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Data.Search
{
    public class DrillDownResult : IComparable
    {
        public string Theme { get; private set; }

        public int DocumentCount { get; set; }

        public List<string> TokenisedString { get; set; }

        public DrillDownResult(string theme, int documentCount)
        {
            this.Theme = theme;
            this.DocumentCount = documentCount;
        }

        /// <summary>
        /// Compares the other count with this one, giving descending order: for counts 5 and 9,
        /// 9.CompareTo(5) returns 1, so 5 sorts after 9. A null argument throws
        /// NullReferenceException, and any other type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var cast = (DrillDownResult)obj;
            return cast.DocumentCount.CompareTo(this.DocumentCount);
        }
    }
}
