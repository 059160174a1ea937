/*
 * One drilldown value with its document count. It sorts the same way as DrillDownResult, with
 * higher counts first.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Data.Search
{
    public class NewDrillDownResult : IComparable
    {
        public string Value { get; private set; }

        public int DocumentCount { get; set; }

        public List<string> TokenisedString { get; set; }

        public NewDrillDownResult(string value, int documentCount)
        {
            Value = value;
            DocumentCount = documentCount;
        }

        /// <summary>
        /// Reversed comparison: for counts 3 and 7 it returns 7.CompareTo(3) = 1, so 3 sorts after
        /// 7. A null argument throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var cast = (NewDrillDownResult)obj;
            return cast.DocumentCount.CompareTo(DocumentCount);
        }
    }
}
