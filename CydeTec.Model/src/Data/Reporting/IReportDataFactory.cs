using CydeTec.Model.Actions.ActionData;

namespace CydeTec.Model.Data.Reporting
{
    /// <summary>
    /// Factory class responsible for creating IReportData (ReportDataAccess or Native Data Adapter) instances as appropriate.
    /// </summary>
    public interface IReportDataFactory
    {
        /// <summary>
        /// Creates a report data access layer object based on the data adapter interface.  This object encompasses all needed database and
        /// streamreader access for snapshots, as well as knowing how to categorize rows and values based on the enum returned from a data adapter.
        /// This object allows us to separate all knowledge of rows / aggregated fields out of indexing / populating and native / warehouse source
        /// and into one place.  The actual report data access will also define the domain that it will operate in(data source specific, or in the configuration database).
        /// If data source specific, the warehouse implementation is able to completely override the metadata configured for the report.
        /// </summary>
        /// <param name="actionData">an instance of a specific native or warehouse data adapter.  This is required for detecting and validating fields that are retrieved.</param>
        /// <returns>an instance of IReportData</returns>
        IReportData CreateReportData(IReportActionDataAdapter actionData);
    }
}
