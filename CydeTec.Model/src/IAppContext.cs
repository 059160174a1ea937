using CydeTec.Model.Licensing;
using CydeTec.Model.Security;
using System.Security.Principal;

namespace CydeTec.Model
{
    /// <summary>
    /// Object available to the UI and Core layers of the application which describes the users
    /// profile and application state.
    /// </summary>
    public interface IAppContext
    {
        /// <summary>
        /// Whether analysis is licensed in this application context.
        /// </summary>
        bool HasAnalysisLicense { get; }

        /// <summary>
        /// Gets the application path. Application root representation for the current host.
        /// </summary>
        /// <returns></returns>
        string ApplicationPath { get; }

        /// <summary>
        /// Gets the path to a symbolic file location where file uploads originated from a 
        /// user's workstation are placed.
        /// </summary>
        string UploadsPath { get; }

        /// <summary>
        /// Gets the path to a symbolic location containing assemblies referenced by the application.
        /// </summary>
        string AssemblyPath { get; }

        /// <summary>
        /// Gets the principal.
        /// </summary>
        IPrincipal User { get; }

        /// <summary>
        /// Gets the username.
        /// </summary>
        string Username { get; }

        /// <summary>
        /// Determines whether the logged in user has the specified priviliges.
        /// </summary>
        /// <param name="role">The role.</param>
        /// <param name="username">The username.</param>
        /// <returns>
        ///   <c>true</c> if [is in roles] [the specified roles]; otherwise, <c>false</c>.
        /// </returns>
        bool IsInRole(Role role, string username = null);

        /// <summary>
        /// Determines whether the specified feature pack is licensed.
        /// </summary>
        /// <param name="featurePack">The feature pack.</param>
        /// <returns>
        ///   <c>true</c> if the specified feature pack is licensed; otherwise, <c>false</c>.
        /// </returns>
        bool IsLicensed(FeaturePack featurePack = FeaturePack.DiscoveryCenter);

        /// <summary>
        /// Determines whether the specified connector is licensed.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>
        ///   <c>true</c> if the specified connector is licensed; otherwise, <c>false</c>.
        /// </returns>
        bool IsLicensed(Connector connector);

        /// <summary>
        /// Determines whether [is licensed feature] [the specified feature].
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        /// <returns>
        ///   <c>true</c> if [is licensed feature] [the specified feature]; otherwise, <c>false</c>.
        /// </returns>
        bool IsLicensedFeature(Feature feature, bool useCache = true);

        /// <summary>
        /// Gets or sets the <see cref="System.Object"/> with the specified key.
        /// </summary>
        /// <value>
        /// The <see cref="System.Object"/>.
        /// </value>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        object this[string key] { get; set; }

        /// <summary>
        /// Clears the values stored through the string indexer.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets the path for the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        string GetPath(string key);
    }
}
