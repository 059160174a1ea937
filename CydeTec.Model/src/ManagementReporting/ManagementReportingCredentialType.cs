/*
 * Says which credential kind management reporting uses, Windows or SQL; zero means unset.
 */
namespace CydeTec.Model.ManagementReporting
{
    public enum ManagementReportingCredentialType
    {
        NotInitialized,
        Windows,
        Sql
    }
}
