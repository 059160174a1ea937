using CydeTec.Model.Configuration.Email;

namespace CydeTec.Model.Data.Configuration
{
    /// <summary>
    /// There is one email configuration; Save replaces it rather than adding another.
    /// </summary>
    public interface IEmailConfigurationRepository
    {
        /// <summary>
        /// Gets the Email Configuration
        /// </summary>
        /// <returns></returns>
        EmailConfiguration GetEmailConfiguration();

        /// <summary>
		/// Saves the given email configuration 
		/// </summary>
		/// <param name="emailConfiguration"></param>
		void Save(EmailConfiguration emailConfiguration);
    }
}
