using Unity;
using System;

namespace CydeTec.Core.IoC
{
    /// <summary>
    /// Create a unity container singleton instance that is available for the current app domain
    /// </summary>
    public static class AppDomainContainerHelper
    {
        private static readonly object Lock = new object();
        private const string UnityContainerKey = "UnityContainer";

        /// <summary>
        /// Create a unity container singleton instance that is available for the current app domain
        /// </summary>
        /// <returns>IUnityContainer</returns>
        public static IUnityContainer GetUnityContainer()
        {
            // Fast path without the lock; the second check inside the lock stops two threads from
            // each creating a container.
            var unityContainer = GetContainer();

            if (unityContainer != null)
                return unityContainer;

            lock (Lock)
            {
                unityContainer = GetContainer();

                if (unityContainer != null)
                    return unityContainer;

                unityContainer = new UnityContainer();

                // Store the container for access later as unity instance per app domain
                AppDomain.CurrentDomain.SetData(UnityContainerKey, unityContainer);

                ServiceLocator.Initialise(unityContainer);
            }

            return unityContainer;
        }

        /// <summary>
        /// Disposes the unity container held by the app domain.
        /// </summary>
        public static void DisposeUnityContainer()
        {
            // Disposes the container but leaves it stored in the app domain, so GetUnityContainer
            // then returns the disposed instance.
            var unityContainer = GetContainer();

            unityContainer?.Dispose();
        }

        /// <summary>
        /// Get the unity container from the current app domain.
        /// </summary>
        /// <returns>Returns unity container from the current app domain or null.</returns>
        private static IUnityContainer GetContainer()
        {
            return AppDomain.CurrentDomain.GetData(UnityContainerKey) as IUnityContainer;
        }
    }
}
