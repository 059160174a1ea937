// Stand-in for the Enterprise Library Common configuration and ObjectBuilder2 types that
// CydeTec.Core.Logging (004) uses: configuration sources, the listener/data type attributes,
// assemblers and the builder context. Written from the callers; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>
    /// The context an assembler builds in. The stand-in passes an empty context.
    /// </summary>
    public interface IBuilderContext
    {
    }

    internal sealed class BuilderContext : IBuilderContext
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// Names the configuration data type a listener is configured by; used when a listener entry
    /// gives a <c>type</c> but no <c>listenerDataType</c>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; }
    }

    /// <summary>
    /// Where configuration sections come from.
    /// </summary>
    public interface IConfigurationSource
    {
        object GetSection(string sectionName);
    }

    /// <summary>
    /// Reads sections from the application's configuration file.
    /// </summary>
    public class SystemConfigurationSource : IConfigurationSource
    {
        public object GetSection(string sectionName)
        {
            return ConfigurationManager.GetSection(sectionName);
        }
    }

    public static class ConfigurationSourceFactory
    {
        public static IConfigurationSource Create()
        {
            return new SystemConfigurationSource();
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder
{
    using Microsoft.Practices.ObjectBuilder2;

    /// <summary>
    /// Names the assembler that builds objects from a configuration data type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class AssemblerAttribute : Attribute
    {
        public AssemblerAttribute(Type assemblerType)
        {
            AssemblerType = assemblerType;
        }

        public Type AssemblerType { get; }
    }

    /// <summary>
    /// Builds a <typeparamref name="TObject"/> from its configuration data.
    /// </summary>
    public interface IAssembler<TObject, TConfiguration>
    {
        TObject Assemble(IBuilderContext context, TConfiguration objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache);
    }

    /// <summary>
    /// Caches attribute look-ups on configuration and listener types.
    /// </summary>
    public class ConfigurationReflectionCache
    {
        private readonly Dictionary<(Type, Type), Attribute> _attributes = new Dictionary<(Type, Type), Attribute>();

        public TAttribute GetCustomAttribute<TAttribute>(Type type) where TAttribute : Attribute
        {
            lock (_attributes)
            {
                if (!_attributes.TryGetValue((type, typeof(TAttribute)), out var attribute))
                {
                    attribute = Attribute.GetCustomAttribute(type, typeof(TAttribute), true);
                    _attributes[(type, typeof(TAttribute))] = attribute;
                }
                return (TAttribute)attribute;
            }
        }
    }
}
