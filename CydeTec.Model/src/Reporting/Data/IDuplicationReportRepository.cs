using CydeTec.Model.Reporting.DuplicationReports;
using System.Collections.Generic;

namespace CydeTec.Model.Reporting.Data
{
    /// <summary>
    /// Defines the contract for data access services that interact with management reporting db
    /// </summary>
    public interface IDuplicationReportRepository
    {
        /// <summary>
        /// Gets all duplication reports
        /// </summary>
        /// <returns></returns>
        IEnumerable<DuplicationReport> GetDuplicationReports();

        /// <summary>
        /// Gets a duplication report based on given parameters
        /// </summary>
        /// <returns></returns>
        DuplicationReport GetDuplicationReport(int id, string securityNames);

        /// <summary>
        /// Gets the defintion of a duplication report based on the id
        /// </summary>
        /// <returns></returns>
        DuplicationReport GetDuplicationReportDefinition(int id);

        /// <summary>
        /// Marks documents within a duplication group as being ignored
        /// </summary>
        /// <param name="documents"></param>
        void IgnoreDocuments(IEnumerable<MatchDocument> documents);
    }
}
