using System.Collections.Generic;
using CydeTec.Model.Reporting;

namespace CydeTec.Model.Data.Reporting
{
    /// <summary>
    /// Every value is returned as a string, with one inner list per result row.
    /// </summary>
    public interface ICustomQueryRepository
    {
        /// <summary>
        /// Executes a query and maps the results to a list of strings
        /// </summary>
        /// <param name="sqlQuery">Sql Query to execute</param>
        IEnumerable<IEnumerable<string>> Execute( CustomQuery sqlQuery );
    }
}
