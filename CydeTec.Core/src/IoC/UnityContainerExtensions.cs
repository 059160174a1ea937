/*
 * Adds registry-based setup and null-returning resolution to a Unity container. Each registry
 * configures the container, and then ServiceLocator is initialised again with it. The TryResolve
 * methods return null instead of resolving types that have no registration.
 */
using System;
using System.Collections.Generic;
using Unity;

namespace CydeTec.Core.IoC
{
    public static class UnityContainerExtensions
    {
        public static void AddRegistry(this IUnityContainer container, IRegistry registry)
        {
            #region Guards
            Guard.NotNull(() => registry, registry);
            #endregion

            registry.Configure(container);
            ServiceLocator.Initialise(container);
        }

        public static void AddRegistries(this IUnityContainer container, params IRegistry[] registries)
        {
            #region Guards
            Guard.NotNull(() => registries, registries);
            #endregion

            foreach (var registry in registries)
            {
                registry.Configure(container);
            }

            // All registries configure the container before a single ServiceLocator
            // initialisation, whereas AddRegistry initialises after each registry.
            ServiceLocator.Initialise(container);
        }

        public static TService TryResolve<TService>(this IUnityContainer container)
            where TService : class
        {
            // IsRegistered looks for an explicit registration, so a concrete type that Unity could
            // build on its own still returns null here.
            return container.IsRegistered<TService>() ? 
                container.Resolve<TService>() : null;
        }

        public static TService TryResolve<TService>(this IUnityContainer container, string name)
            where TService : class
        {
            return container.IsRegistered<TService>(name) ? 
                container.Resolve<TService>(name) : null;
        }

        public static object TryResolve(this IUnityContainer container, Type type)
        {
            return container.IsRegistered(type) ? container.Resolve(type) : null;
        }

        public static IEnumerable<object> TryResolveAll(this IUnityContainer container, Type type)
        {
            // Returns null, not an empty sequence, when IsRegistered is false.
            return container.IsRegistered(type) ? container.ResolveAll(type) : null;
        }
    }
}
