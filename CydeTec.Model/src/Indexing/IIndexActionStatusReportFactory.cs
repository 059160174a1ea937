/*
 * Builds a status report for a bulk index action over a set of ids. Indexes are pulled through
 * three caller-supplied lookups: by ids with a flag, by location, and parents by location.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Indexing
{
    public interface IIndexActionStatusReportFactory
    {
        IndexActionStatusReport CreateStatusReport(
            IndexAction bulkAction,
            IEnumerable<int> ids,
            Func<IEnumerable<int>, bool, IEnumerable<Index>> getIndexes,
            Func<int, IEnumerable<Index>> getByLocation,
            Func<int, IEnumerable<Index>> getParentsByLocation
            );
    }
}
