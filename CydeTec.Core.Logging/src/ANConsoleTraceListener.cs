using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using System;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using System.Diagnostics;

namespace CydeTec.Core.Logging
{
	/// <summary>
	/// Lets Enterprise Library build this listener from configuration as a custom listener.
	/// </summary>
	[ConfigurationElementType(typeof(CustomTraceListenerData))]
	public class ANConsoleTraceListener : CustomTraceListener
	{
		private readonly object threadLock = new object();
		private const ConsoleColor redError = ConsoleColor.Red;
		private const ConsoleColor yellowWarning = ConsoleColor.Yellow;
		private const ConsoleColor whiteInfo = ConsoleColor.White;
		private const ConsoleColor greyDebug = ConsoleColor.Gray;

		/// <summary>
		/// Used when logging occurrs
		/// </summary>
		public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
		{
			// With no filter configured nothing is written, so configuration must supply a filter
			// that accepts the event.
			if (Filter == null || !Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
			{
				return;
			}

			// Only a LogEntry goes through the formatter; any other payload, or a missing
			// formatter, falls back to ToString.
			if (data is LogEntry && Formatter != null)
			{
                WriteColored(Formatter.Format(data as LogEntry), eventType);
			}
			else
			{
                WriteColored(data.ToString(), eventType);
			}
		}

		/// <summary>
		/// Used by Logger.Write(string message) and other 'wrapper methods', 
		/// should not be used to document console application output.
		/// </summary>
		/// <param name="message">Log message to categorize as an Informational statement.</param>
		/// <remarks>Log files should not be used for user-friendly presentation.</remarks>
		public override void Write(string message)
		{	
			// Write and WriteLine skip the filter and the colouring.
			Console.Write(message);
		}

		/// <summary>
		/// Used by Logger.Write(string message) and other 'wrapper methods', 
		/// should not be used to document console application output.
		/// </summary>
		/// <param name="message">Log message to categorize as an Informational statement.</param>
		/// <remarks>Log files should not be used for user-friendly presentation.</remarks>
		public override void WriteLine(string message)
		{
			Console.WriteLine(message);
		}

		private void WriteColored(string message, TraceEventType severity)
		{
			ConsoleColor color;
			// TraceEventType values rise as severity falls (Critical 1, Error 2, Warning 4,
			// Information 8, Verbose 16), so this covers Critical and Error. Verbose and activity
			// events fall through to grey.
			if (severity <= TraceEventType.Error)
			{
				color = redError;
			}
			else if (severity==TraceEventType.Warning)
			{
				 color = yellowWarning;
			}
			else if  (severity== TraceEventType.Information)
			{
				 color = whiteInfo;
			}
			else
			{
				color = greyDebug;
			}

			// Keeps the colour change, write and restore of one message from interleaving with
			// another thread using this listener. Other console writers are not covered by this
			// lock.
			lock (threadLock)
			{
				var currentForegroundColour = Console.ForegroundColor;
				var currentBackgroundColour = Console.BackgroundColor;

				Console.ForegroundColor = color;
				Console.BackgroundColor = ConsoleColor.Black;

				// A failed write is swallowed, with a placeholder attempted, so the listener never
				// throws and the colours below are still restored.
				try
				{
                    Console.Write(message);
				}
				catch
				{
					try
					{
                        Console.WriteLine("[Log message could not be printed.]");
					}
					catch { }
				}

				Console.ForegroundColor = currentForegroundColour;
				Console.BackgroundColor = currentBackgroundColour;
			}
		}

	}
}
