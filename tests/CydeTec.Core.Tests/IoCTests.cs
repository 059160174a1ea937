/*
 * Tests the Unity-based IoC helpers. Registries configure a container, AppDomainContainerHelper
 * hands out one shared container, and ServiceLocator.Current resolves services from it. TryResolve
 * returns null instead of throwing for names or types that are not registered. The tests share the
 * static ServiceLocator, which one of them replaces with an empty container.
 */
using System;
using System.Linq;
using CydeTec.Core.IoC;
using NLog;
using NLog.Config;
using NLog.Targets;
using Unity;
using Xunit;

namespace CydeTec.Core.Tests
{
    public interface IGreeter
    {
        string Greet(string name);
    }

    public interface IUnregistered
    {
    }

    public class Greeter : IGreeter
    {
        private readonly string _greeting;

        public Greeter(string greeting)
        {
            _greeting = greeting;
        }

        public string Greet(string name) => _greeting + ", " + name;
    }

    public class GreeterRegistry : IRegistry
    {
        public void Configure(IUnityContainer container)
        {
            // The unnamed instance is the default registration, and "formal" is fetched by name.
            container.RegisterInstance<IGreeter>(new Greeter("Hello"));
            container.RegisterInstance<IGreeter>("formal", new Greeter("Good day"));
        }
    }

    [Collection("ServiceLocator")]
    public class IoCTests
    {
        [Fact]
        public void RegistryServicesResolveThroughTheServiceLocator()
        {
            var container = AppDomainContainerHelper.GetUnityContainer();
            container.AddRegistry(new GreeterRegistry());

            // Repeated calls return the same container, and ServiceLocator.Current sees the
            // registry added to it.
            Assert.Same(container, AppDomainContainerHelper.GetUnityContainer());
            Assert.Equal("Hello, Ann", ServiceLocator.Current.GetService<IGreeter>().Greet("Ann"));
            Assert.Equal("Good day, Ann", ServiceLocator.Current.GetService<IGreeter>("formal").Greet("Ann"));
            Assert.Null(ServiceLocator.Current.TryGetService<IUnregistered>());
        }

        [Fact]
        public void TryResolveGivesNullOnlyForUnregisteredServices()
        {
            var container = new UnityContainer();
            container.AddRegistries(new GreeterRegistry());

            Assert.NotNull(container.TryResolve<IGreeter>());
            Assert.NotNull(container.TryResolve<IGreeter>("formal"));
            Assert.Null(container.TryResolve<IGreeter>("other"));
            Assert.Null(container.TryResolve(typeof(IUnregistered)));
            // A single result matches Unity's ResolveAll, which counts named registrations only.
            // An unregistered type gives null rather than an empty sequence.
            Assert.Single(container.TryResolveAll(typeof(IGreeter)));
            Assert.Null(container.TryResolveAll(typeof(IUnregistered)));
            // Getting the same instance both ways shows ServiceLocator.Current now uses this fresh
            // container, which only AddRegistries could have set.
            Assert.Same(container.TryResolve<IGreeter>("formal"), ServiceLocator.Current.TryGetService<IGreeter>("formal"));
        }

        [Fact]
        public void FailedResolutionIsLoggedWithItsExceptionAndRethrown()
        {
            // The rule passes only Fatal events from the logger named after ServiceLocator into
            // the memory target, recording level, message and exception type.
            var target = new MemoryTarget { Layout = "${level}|${message}|${exception:format=type}" };
            var config = new LoggingConfiguration();
            config.AddRule(LogLevel.Fatal, LogLevel.Fatal, target, typeof(ServiceLocator).FullName);
            LogManager.Configuration = config;
            try
            {
                // An empty container makes the lookup fail. The logging configuration is cleared
                // in finally so other tests do not write into this target.
                ServiceLocator.Initialise(new UnityContainer());

                Assert.Throws<ResolutionFailedException>(() => ServiceLocator.Current.GetService<IUnregistered>());
            }
            finally
            {
                LogManager.Configuration = null;
            }

            // Exactly one Fatal entry carries the guidance text and the ResolutionFailedException
            // type, and the same exception still reaches the caller.
            var logged = Assert.Single(target.Logs);
            Assert.StartsWith("Fatal|Service location failed - check IoC container", logged);
            Assert.EndsWith("|" + typeof(ResolutionFailedException).FullName, logged);
        }
    }
}
