using System;
using CydeTec.Core.IoC;
using Unity;
using NLog;

namespace CydeTec.Core
{
    /// <summary>
    /// Service locator backed by a Unity <see cref="IUnityContainer" />.
    /// </summary>
    public class ServiceLocator
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private const string ServiceLocationFailedMessage = "Service location failed - check IoC container";

        private readonly IUnityContainer _container;

        #region constructors

        private ServiceLocator(IUnityContainer container)
        {
            _container = container;
        }
        #endregion

        /// <summary>
        /// Must run before Current is used, because Current is null until then. A second call
        /// replaces the locator for all later callers.
        /// </summary>
        public static void Initialise(IUnityContainer container)
        {
            Guard.NotNull(() => container, container);
            Current = new ServiceLocator(container);
        }

        /// <summary>
        /// Singleton instance of the service locator
        /// </summary>
        public static ServiceLocator Current { get; private set; }

        /// <summary>
        /// Get the service specified by the type param
        /// </summary>
        /// <remarks>
        /// In test conditions, it is fatal to fail on resolution. Tests any scenario. Die, die, die.
        /// </remarks>
        /// <typeparam name="TService">The type to resolve</typeparam>
        /// <returns>The requested service from unity</returns>
        public TService GetService<TService>() where TService : class
        {
            try
            {
                return _container.Resolve<TService>();
            }
            catch (ResolutionFailedException ex)
            {
                // Failures are logged as fatal, then rethrown with throw; so the original stack
                // trace is kept.
                LogResolutionError(ex);

                throw;
            }
        }

        /// <summary>
        /// Get the service specified by the type and name params
        /// </summary>
        /// <typeparam name="TService">The type to resolve</typeparam>
        /// <param name="name">The registration name to use</param>
        /// <returns>The requested service</returns>
        public TService GetService<TService>(string name) where TService : class
        {
            try
            {
                return _container.Resolve<TService>(name);
            }
            catch (ResolutionFailedException ex)
            {
                LogResolutionError(ex);

                throw;
            }
        }

        /// <summary>
        /// Get the service specified by the type param
        /// </summary>
        /// <remarks>
        /// In test conditions, it is fatal to fail on resolution. Tests any scenario. Die, die, die.
        /// </remarks>
        /// <param name="type">The type to resolve</param>
        /// <returns>The requested service from unity</returns>
        public object GetService(Type type)
        {
            try
            {
                return _container.Resolve(type);
            }
            catch (ResolutionFailedException ex)
            {
                LogResolutionError(ex);

                throw;
            }
        }

        /// <summary>
        /// Get the service specified by the type param
        /// </summary>
        /// <typeparam name="TService">The type to resolve</typeparam>
        /// <returns>The requested service or null</returns>
        public TService TryGetService<TService>() where TService : class
        {
            // Failures here are not logged.
            return _container.TryResolve<TService>();
        }

        /// <summary>
        /// Get the service specified by the type and name params
        /// </summary>
        /// <typeparam name="TService">The type to resolve</typeparam>
        /// <param name="name">The registration name to use</param>
        /// <returns>The requested service or null</returns>
        public TService TryGetService<TService>(string name) where TService : class
        {
            return _container.TryResolve<TService>(name);
        }

        /// <summary>
        /// Get the service specified by the type param
        /// </summary>
        /// <remarks>
        /// A single location to access the unity container and to make it easier to support other containers.
        /// </remarks>
        /// <param name="type">The type to resolve</param>
        /// <returns>The requested service or null</returns>
        public object TryGetService(Type type)
        {
            return _container.TryResolve(type);
        }

        private static void LogResolutionError(ResolutionFailedException ex)
        {
            Log.Fatal(ex, string.Format("{0} - {1}", ServiceLocationFailedMessage, ex.NameRequested));
        }
    }
}
