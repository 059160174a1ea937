/*
 * Gets the available custom queries as one context and runs a chosen query, writing its output
 * into a stream the caller supplies.
 */
using System.IO;
using CydeTec.Model.Reporting;

namespace CydeTec.Model.Services.Reporting
{
    public interface ICustomQueryService
    {
        CustomQueryContext GetQueries();

        void ExecuteQuery(CustomQuery customQuery, Stream outputStream);
    }
}
