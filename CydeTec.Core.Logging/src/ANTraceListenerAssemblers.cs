/*
 * Connects logging configuration to ANFlatFileTraceListener. The data class reuses the flat file
 * listener's configuration properties, and its constructors only forward to the base. Its
 * Assembler attribute points the configuration system at ANFlatFileTraceListenerAssembler, which
 * builds the listener from those settings.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using System;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using System.Diagnostics;
using Microsoft.Practices.ObjectBuilder2;

namespace CydeTec.Core.Logging
{
	[Assembler(typeof(ANFlatFileTraceListenerAssembler))]
	public class ANFlatFileTraceListenerData : FlatFileTraceListenerData
	{

		#region Public Constructors

		public ANFlatFileTraceListenerData()
		{
		}

		public ANFlatFileTraceListenerData(string fileName, string formatterName)
			: base(fileName, formatterName)
		{
		}

		public ANFlatFileTraceListenerData(string name, string fileName, string formatterName)
			: base(name, fileName, formatterName)
		{
		}

		public ANFlatFileTraceListenerData(string name, string fileName, string header, string footer, string formatterName)
			: base(name, fileName,header,footer,formatterName)
		{
		}

		public ANFlatFileTraceListenerData(string name, string fileName, string header, string footer, string formatterName,TraceOptions traceOutputOptions)
			: base(name, fileName,header,footer,formatterName,traceOutputOptions)
		{
		}

		public ANFlatFileTraceListenerData(string name, Type listenerType, string fileName, string formatterName)
			: base(name, listenerType, fileName, formatterName)
		{
		}

		public ANFlatFileTraceListenerData(string name, Type listenerType, string fileName, string formatterName, TraceOptions traceOutputOptions)
			: base(name, listenerType, fileName, formatterName, traceOutputOptions)
		{
		}

		#endregion
	}
	public class ANFlatFileTraceListenerAssembler : TraceListenerAsssembler
	{
        public override TraceListener Assemble(IBuilderContext context, TraceListenerData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
		{
			// The cast relies on the Assembler attribute tying this assembler to
			// ANFlatFileTraceListenerData; any other data type would throw InvalidCastException.
			var customObjectConfiguration=(ANFlatFileTraceListenerData)objectConfiguration;
			// Resolves the formatter named in configuration into a formatter instance, using the
			// base assembler's helper.
			var formatter=GetFormatter(context,customObjectConfiguration.Formatter,configurationSource,reflectionCache);
			// Header and footer come from configuration. The configured file name is used only
			// when ANFlatFileTraceListener.FileName is still unset, because that constructor
			// prefers the static name.
			return new ANFlatFileTraceListener(customObjectConfiguration.FileName, customObjectConfiguration.Header, customObjectConfiguration.Footer, formatter);
		}
	}
}
