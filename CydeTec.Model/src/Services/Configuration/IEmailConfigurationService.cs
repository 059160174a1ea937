using CydeTec.Core.Permissions;
using CydeTec.Model.Configuration.Email;
using System.Security.Permissions;

namespace CydeTec.Model.Services.Configuration
{
    /// <summary>
    /// Defines the contract for a service which manages system settings.
    /// </summary>
    public interface IEmailConfigurationService
    {
        /// <summary>
        /// Loads the saved email configuration
        /// </summary>
        /// <returns></returns>
        EmailConfiguration GetEmailConfiguration();

        /// <summary>
        /// Save the email configuration
        /// </summary>
        /// <param name="emailConfiguration"></param>
        void Save(EmailConfiguration emailConfiguration);

        /// <summary>
        /// Send email using the saved email confiugration
        /// </summary>
        /// <param name="mailMessage"></param>
        void SendEmail(EmailMessageDefinition mailMessage);
    }
}
