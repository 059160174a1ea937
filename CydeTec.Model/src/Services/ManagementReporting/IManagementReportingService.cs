/*
 * Declares the operations on the management reporting database. It reads and updates the
 * database's processing schedule state, fetches its credentials as a credential type paired with a
 * credential, changes its location, switches to Windows authentication and starts processing at
 * once. Reading the schedule state, updating it and processing now each come in a blocking form
 * and a Task-returning form.
 */
using CydeTec.Model.CredentialManagement;
using CydeTec.Model.ManagementReporting;
using System.Threading.Tasks;

namespace CydeTec.Model.Services.ManagementReporting
{
    public interface IManagementReportingService
    {
        ManagementReportingSchedulingState GetProcessDatabaseSchedulingState();

        Task<ManagementReportingSchedulingState> GetProcessDatabaseSchedulingStateAsync();

        (ManagementReportingCredentialType type, Credential credentials) GetMrdbCredentials();

        (ManagementReportingCredentialType type, Credential credentials) GetMrdbCredentialsWithoutHandlingExceptions();

        void UpdateProcessDatabaseSchedulingState(ManagementReportingSchedulingState state);

        Task UpdateProcessDatabaseSchedulingStateAsync(ManagementReportingSchedulingState state);

        (ManagementReportingCredentialType type, Credential credentials) GetManagementReportingDatabaseCredentials();

        (int optionId, ManagementReportingCredentialType credentialType) GetManagementReportingDatabaseCredentialId();

        void ProcessDatabaseNow();

        void UpdateMgmtReportingDbLocation(ManagementReportingDatabase database);

        Task ProcessDatabaseNowAsync();

        void SetWindowsAuthentication();
    }
}
