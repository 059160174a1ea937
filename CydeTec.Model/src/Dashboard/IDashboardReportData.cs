namespace CydeTec.Model.Dashboard
{
    /// <summary>
    /// Common data for a dashboard report, including whether the licence is unlimited.
    /// </summary>
    public interface IDashboardReportData
    {
        bool IsLicenseUnlimited { get; }

        /// <summary>
        /// Dashboard Report management title, e.g. Quotas
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Label for the x axis, e.g. Bytes
        /// </summary>
        string XAxisLabel { get; }
    }
}
