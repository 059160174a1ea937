// Stand-in for the Enterprise Library Logging configuration types that CydeTec.Core.Logging (004)
// uses: the "loggingConfiguration" section (listeners and formatters), the listener data types
// and the listener assemblers. Written from the callers; not the vendor's code.
//
// Section layout read here:
//   <loggingConfiguration>
//     <listeners>
//       <add name="..." type="listener type" listenerDataType="data type" filter="SourceLevels"
//            traceOutputOptions="TraceOptions" formatter="formatter name" fileName="..." header="..." footer="..." />
//     </listeners>
//     <formatters>
//       <add name="..." type="formatter type" template="..." />
//     </formatters>
//   </loggingConfiguration>
// Without listenerDataType the listener type's [ConfigurationElementType] names the data type.
// Every other attribute sets the data type's property of that name. A listener gets an
// EventTypeFilter only when its entry has a filter attribute.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.ObjectBuilder2;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    /// The logging section: the configured listeners and formatters.
    /// </summary>
    public class LoggingSettings : ConfigurationSection
    {
        public const string SectionName = "loggingConfiguration";

        private readonly List<TraceListenerData> _traceListeners = new List<TraceListenerData>();
        private readonly List<FormatterData> _formatters = new List<FormatterData>();

        public IEnumerable<TraceListenerData> TraceListeners => _traceListeners;

        public IEnumerable<FormatterData> Formatters => _formatters;

        public static LoggingSettings GetLoggingSettings(IConfigurationSource configurationSource)
        {
            return (LoggingSettings)configurationSource.GetSection(SectionName);
        }

        protected override void DeserializeSection(XmlReader reader)
        {
            var document = new XmlDocument();
            document.Load(reader);
            foreach (XmlElement add in document.DocumentElement.SelectNodes("listeners/add"))
            {
                _traceListeners.Add(ReadListener(add));
            }
            foreach (XmlElement add in document.DocumentElement.SelectNodes("formatters/add"))
            {
                _formatters.Add(Fill(new FormatterData(), add));
            }
        }

        private static TraceListenerData ReadListener(XmlElement add)
        {
            Type dataType;
            if (add.HasAttribute("listenerDataType"))
            {
                dataType = Type.GetType(add.GetAttribute("listenerDataType"), true);
            }
            else
            {
                var listenerType = Type.GetType(add.GetAttribute("type"), true);
                var elementType = (ConfigurationElementTypeAttribute)Attribute.GetCustomAttribute(listenerType, typeof(ConfigurationElementTypeAttribute));
                dataType = elementType?.ConfigurationType ?? typeof(CustomTraceListenerData);
            }
            return Fill((TraceListenerData)Activator.CreateInstance(dataType), add);
        }

        private static T Fill<T>(T data, XmlElement add)
        {
            foreach (XmlAttribute attribute in add.Attributes)
            {
                if (attribute.Name == "listenerDataType")
                {
                    continue;
                }
                var property = data.GetType().GetProperty(attribute.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite)
                {
                    throw new ConfigurationErrorsException("Unrecognized attribute '" + attribute.Name + "' in " + add.OuterXml);
                }
                var propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value;
                if (propertyType == typeof(Type))
                {
                    value = Type.GetType(attribute.Value, true);
                }
                else if (propertyType.IsEnum)
                {
                    value = Enum.Parse(propertyType, attribute.Value, true);
                }
                else
                {
                    value = Convert.ChangeType(attribute.Value, propertyType);
                }
                property.SetValue(data, value);
            }
            return data;
        }
    }

    /// <summary>
    /// A configured formatter: its name, type and (for a TextFormatter) template.
    /// </summary>
    public class FormatterData
    {
        public string Name { get; set; }

        public Type Type { get; set; }

        public string Template { get; set; }
    }

    /// <summary>
    /// A configured listener: name, listener type, options and (when given) the event filter.
    /// </summary>
    public abstract class TraceListenerData
    {
        protected TraceListenerData()
        {
        }

        protected TraceListenerData(string name, Type listenerType, TraceOptions traceOutputOptions)
        {
            Name = name;
            Type = listenerType;
            TraceOutputOptions = traceOutputOptions;
        }

        public string Name { get; set; }

        public Type Type { get; set; }

        public TraceOptions TraceOutputOptions { get; set; }

        public SourceLevels? Filter { get; set; }
    }

    /// <summary>
    /// A listener of any type deriving from TraceListener, built by its parameterless constructor.
    /// </summary>
    [Assembler(typeof(CustomTraceListenerAssembler))]
    public class CustomTraceListenerData : TraceListenerData
    {
        public string Formatter { get; set; }
    }

    /// <summary>
    /// A flat file listener: file, header and footer lines, formatter name.
    /// </summary>
    [Assembler(typeof(FlatFileTraceListenerAssembler))]
    public class FlatFileTraceListenerData : TraceListenerData
    {
        public FlatFileTraceListenerData()
        {
            Type = typeof(FlatFileTraceListener);
        }

        public FlatFileTraceListenerData(string fileName, string formatterName)
            : this(null, typeof(FlatFileTraceListener), fileName, formatterName)
        {
        }

        public FlatFileTraceListenerData(string name, string fileName, string formatterName)
            : this(name, typeof(FlatFileTraceListener), fileName, formatterName)
        {
        }

        public FlatFileTraceListenerData(string name, string fileName, string header, string footer, string formatterName)
            : this(name, fileName, header, footer, formatterName, TraceOptions.None)
        {
        }

        public FlatFileTraceListenerData(string name, string fileName, string header, string footer, string formatterName, TraceOptions traceOutputOptions)
            : this(name, typeof(FlatFileTraceListener), fileName, formatterName, traceOutputOptions)
        {
            Header = header;
            Footer = footer;
        }

        public FlatFileTraceListenerData(string name, Type listenerType, string fileName, string formatterName)
            : this(name, listenerType, fileName, formatterName, TraceOptions.None)
        {
        }

        public FlatFileTraceListenerData(string name, Type listenerType, string fileName, string formatterName, TraceOptions traceOutputOptions)
            : base(name, listenerType, traceOutputOptions)
        {
            FileName = fileName;
            Formatter = formatterName;
        }

        public string FileName { get; set; }

        public string Header { get; set; }

        public string Footer { get; set; }

        public string Formatter { get; set; }
    }

    /// <summary>
    /// Base of the listener assemblers; resolves formatters by their configured name.
    /// </summary>
    public abstract class TraceListenerAsssembler : IAssembler<TraceListener, TraceListenerData>
    {
        public abstract TraceListener Assemble(IBuilderContext context, TraceListenerData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache);

        /// <summary>
        /// The formatter configured under that name, or null when no name is given.
        /// </summary>
        protected ILogFormatter GetFormatter(IBuilderContext context, string formatterName, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
        {
            if (string.IsNullOrEmpty(formatterName))
            {
                return null;
            }
            var data = LoggingSettings.GetLoggingSettings(configurationSource).Formatters.FirstOrDefault(f => f.Name == formatterName);
            if (data == null)
            {
                throw new ConfigurationErrorsException("No formatter named '" + formatterName + "' is configured.");
            }
            var type = data.Type ?? typeof(TextFormatter);
            if (data.Template != null && type.GetConstructor(new[] { typeof(string) }) != null)
            {
                return (ILogFormatter)Activator.CreateInstance(type, data.Template);
            }
            return (ILogFormatter)Activator.CreateInstance(type);
        }
    }

    /// <summary>
    /// Builds the configured listener type and gives a custom listener its formatter.
    /// </summary>
    public class CustomTraceListenerAssembler : TraceListenerAsssembler
    {
        public override TraceListener Assemble(IBuilderContext context, TraceListenerData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
        {
            var data = (CustomTraceListenerData)objectConfiguration;
            var listener = (TraceListener)Activator.CreateInstance(data.Type, true);
            if (listener is CustomTraceListener custom)
            {
                custom.Formatter = GetFormatter(context, data.Formatter, configurationSource, reflectionCache);
            }
            return listener;
        }
    }

    /// <summary>
    /// Builds a FlatFileTraceListener on the configured file.
    /// </summary>
    public class FlatFileTraceListenerAssembler : TraceListenerAsssembler
    {
        public override TraceListener Assemble(IBuilderContext context, TraceListenerData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
        {
            var data = (FlatFileTraceListenerData)objectConfiguration;
            var formatter = GetFormatter(context, data.Formatter, configurationSource, reflectionCache);
            return new FlatFileTraceListener(data.FileName, data.Header, data.Footer, formatter);
        }
    }
}
