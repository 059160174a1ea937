/*
 * Filters, sorts and pages an in-memory sequence of T as an IDataRequest asks, resolving each
 * column name through one DataPropertyFactory shared by every transformer of the same T. Apply
 * keeps a fixed order: filter on SearchTerms, sort on SortOrder, report the filtered count through
 * CalculateTotalPages, then cut out the requested page. Because the count is taken before paging,
 * the page total covers every row that passed the filter.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Core.StringUtils;

namespace CydeTec.Model.Data
{
    public class DataTransformer<T> where T : class
    {
        /// <summary>
        /// A page size of int.MaxValue on page 1 means all rows, and Apply then skips Skip and
        /// Take.
        /// </summary>
        private const int MaxPageSize = int.MaxValue;
        /// <summary>
        /// Static, so its cached property list is built once per T and shared.
        /// </summary>
        private static readonly DataPropertyFactory<T> DataPropertyFactory = new DataPropertyFactory<T>();

        public virtual IEnumerable<T> Apply(IEnumerable<T> source, IDataRequest request)
        {
            ICollection<T> tempResult;
            // Null or empty SearchTerms keep every source row. The list is materialized either
            // way, so the source is enumerated only once.
            if (request.SearchTerms != null && request.SearchTerms.Any())
            {
                tempResult = ApplyFilter(source, request).ToList();
            }
            else
            {
                tempResult = source.ToList();
            }

            if (request.SortOrder != null)
            {
                var subject = GetProperty(request.SortOrder.Column);
                var comparer = subject.GetComparer();
                // LINQ ordering is stable, so rows with equal keys keep their filtered order.
                tempResult = request.SortOrder.Direction == SortDirection.Desc
                                 ? tempResult.OrderByDescending(subject.GetValue, comparer).ToList()
                                 : tempResult.OrderBy(subject.GetValue, comparer).ToList();
            }

            request.CalculateTotalPages(tempResult.Count());

            if (request.PageNumber == 1 && request.PageSize >= MaxPageSize)
            {
                return tempResult.ToList();
            }

            // For example, 23 rows with PageSize 10 and PageNumber 3 skip 20 rows, take up to 10
            // and return the last 3.
            return tempResult.Skip((request.PageNumber - 1) * request.PageSize).Take(request.PageSize).ToList();
        }

        public DataProperty<T> GetProperty(string propertyName)
        {
            DataProperty<T> property = DataPropertyFactory.GetSortableProperty(propertyName);
            if (property == null)
            {
                throw new System.ArgumentException("Property name [{0}] is not supported.".FormatWith(propertyName));
            }

            return property;
        }



        private IEnumerable<T> ApplyFilter(IEnumerable<T> source, IDataRequest request)
        {
            return source.Where(s => IsFilterMatch(s, request.SearchTerms));
        }

        private bool IsFilterMatch(T source, IDictionary<string, string> filter)
        {
            var result = true;
            // Every key must match, like a logical AND. The loop keeps going after a miss, so each
            // key is still resolved, and an unknown key throws even when an earlier key has
            // already failed.
            foreach (string key in filter.Keys)
            {
                var propertyData = GetProperty(key.ToUpper());
                var propertyValue = propertyData.GetValue(source);
                // A null value becomes empty text, which only an empty filter matches for strings
                // and no filter matches for numbers.
                var propertyValueStr = propertyValue == null ? "" : propertyValue.ToString();
                if (!propertyData.GetMatcher().Invoke(propertyValueStr, filter[key]))
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
