using CydeTec.Core;

namespace CydeTec.Model.Licensing
{
    /// <summary>
    ///     Licensee for the License.
    /// </summary>
    public class Licensee
    {
        /// <summary>
        ///     The Licensee.
        /// </summary>
        /// <param name="organization"></param>
        /// <param name="contactName">Optional string to record the contact name.</param>
        /// <param name="contactEmail">Optional string to record the contact email.</param>
        public Licensee(string organization, string contactName = null, string contactEmail = null)
        {
            // The organisation must be non-empty. Contact name and email may be null.
            organization.ArgumentNullOrEmpty(nameof(organization));

            Organization = organization;
            ContactName = contactName;
            ContactEmail = contactEmail;
        }

        /// <summary>
        ///     The Organization being licensed.
        /// </summary>
        public string Organization { get; set; }

        /// <summary>
        ///     The contact name for the licensee.
        /// </summary>
        public string ContactName { get; set; }

        /// <summary>
        ///     The contact email for the licensee.
        /// </summary>
        public string ContactEmail { get; set; }
    }
}
