using CydeTec.Model.Reporting.Data;
using CydeTec.Model.Indexing;
using CydeTec.Model.Search;
using CydeTec.Model.Search.Response;
using System.Collections.Generic;
using System.Security.Permissions;
using CydeTec.Model.Reporting.DuplicationReports;
using System.Linq;
using CydeTec.Core.Permissions;

namespace CydeTec.Model.Reporting.Services
{
    /// <summary>
    /// Defines the behaviour associated with duplication reports in AN.
    /// </summary>
    public interface IDuplicationReportService
    {
        /// <summary>
        /// Retrieves all the duplication reports set up by the user.
        /// </summary>
        /// <returns></returns>
        IEnumerable<DuplicationReport> GetDuplicationReports();

        /// <summary>
        /// Retrieves all the duplication reports data matching given query
        /// </summary>
        /// <returns>DuplicationReports with Document Information</returns>
        DuplicationReport GetDuplicationReport(int id, string securityNames);

        /// <summary>
        /// Retrieves all the duplication reports data from the definition
        /// </summary>
        /// <returns>DuplicationReports with Document Information</returns>
        DuplicationReport GetDuplicationReportDefinition(int id);

        /// <summary>
        /// Sets the ignored property of a set of search matches.
        /// </summary>
        /// <param name="documents"></param>
        void IgnoreDocuments(IEnumerable<MatchDocument> documents);
    }
}
