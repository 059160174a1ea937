using System;
using System.Security.Principal;
using System.Threading;
using CydeTec.Core;
using CydeTec.Model.Licensing;
using CydeTec.Model.Security;
using CydeTec.Model.Services.Licensing;

namespace CydeTec.Model {
    /// <summary>
    /// Licence questions go to the licensing service, the user comes from the current thread
    /// principal, and the path, value and role members throw unless a subclass overrides them.
    /// </summary>
    public class DefaultAppContext : IAppContext {
        private readonly ILicensingService _licensingService;

        public DefaultAppContext(ILicensingService licensingService) {
            // A licensing service is required, because every licence check on this context goes
            // through it.
            Guard.ArgumentNull(licensingService, "licensingService");

            _licensingService = licensingService;
        }

        public virtual string ApplicationPath {
            get { throw new NotImplementedException(); }
        }

        public virtual string UploadsPath {
            get { throw new NotImplementedException(); }
        }

        public virtual string AssemblyPath {
            get { throw new NotImplementedException(); }
        }

        public virtual IPrincipal User
        {
            // The principal belongs to the calling thread, so the value depends on which thread
            // reads it.
            get { return Thread.CurrentPrincipal; }
        }

        public virtual string Username
        {
            // This throws if the thread has no principal or the principal has no identity.
            get { return User.Identity.Name; }
        }

        public bool HasAnalysisLicense {
            get { return _licensingService.HasAnalysisLicense; }
        }

        public virtual bool IsInRole(Role role, string username = null) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Without an argument this checks the DiscoveryCenter pack. The true is always passed to
        /// the service here, while IsLicensedFeature lets the caller choose.
        /// </summary>
        public virtual bool IsLicensed(FeaturePack featurePack = FeaturePack.DiscoveryCenter)
        {
            return _licensingService.IsLicensed(featurePack, true);
        }

        public virtual bool IsLicensed(Connector connector)
        {
            // The same fixed true is passed for connector checks.
            return _licensingService.IsLicensed(connector, true);
        }

        public bool IsLicensedFeature(Feature feature, bool useCache = true)
        {
            // Unlike the other checks, the caller decides whether a cached answer may be used.
            return _licensingService.IsLicensedFeature(feature, useCache);
        }

        /// <summary>
        /// Gets or sets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get or set.</param>
        /// <returns>The value of the provided key.</returns>
        public virtual object this[string key] {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Clears all values in the application context.
        /// </summary>
        public virtual void Clear() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the path identified by the given key. The first case sensitive match will be returned. If
        /// no match is found, a case in-sensitive comparison will be made and the first matching value
        /// returned.
        /// </summary>
        /// <param name="key">The key of the path to retrieve.</param>
        /// <returns>The path identified by the given key; otherwise, null.</returns>
        public virtual string GetPath(string key) {
            throw new NotImplementedException();
        }
    }
}
