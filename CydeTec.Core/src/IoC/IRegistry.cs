using Unity;

namespace CydeTec.Core.IoC
{
    /// <summary>
    /// Registers a set of services with a Unity container.
    /// </summary>
    public interface IRegistry
    {
        void Configure(IUnityContainer container);
    }
}
