/*
 * Carries an export's outcome as JSON: either a message, or an exported file split into full path,
 * file name, folder and size.
 */
using System.IO;
using CydeTec.Core;
using Newtonsoft.Json;

namespace CydeTec.Model.Scheduling
{
	[JsonObject]
	public class ExportSchedulerWorkItemStatusReport
	{
		/// <summary>
		/// Lets Json.NET create an empty instance and then fill in the properties.
		/// </summary>
		public ExportSchedulerWorkItemStatusReport()
		{
		}

		public ExportSchedulerWorkItemStatusReport(string message)
		{
			Guard.ArgumentNullOrEmpty(message, "message");

			Message = message;
		}

		/// <summary>
		/// Splits the path, so for C:\exports\a.zip, ExportFileName is a.zip and ExportPath is
		/// C:\exports.
		/// </summary>
		public ExportSchedulerWorkItemStatusReport(string exportFile, long fileSize)
		{
			Guard.ArgumentNullOrEmpty(exportFile, "exportFile");
			Guard.ArgumentNegative(fileSize, "fileSize");

			ExportFile = exportFile;
			ExportFileName = Path.GetFileName(exportFile);
			ExportPath = Directory.GetParent(exportFile).FullName;
			FileSize = fileSize;
		}
		
		[JsonProperty("exportFile", NullValueHandling = NullValueHandling.Ignore)]
		public string ExportFile { get; set; }

		[JsonProperty("exportFileName", NullValueHandling = NullValueHandling.Ignore)]
		public string ExportFileName { get; set; }

		[JsonProperty("exportPath", NullValueHandling = NullValueHandling.Ignore)]
		public string ExportPath { get; set; }

		/// <summary>
		/// FileSize is a non-nullable long, so the null-ignore setting never drops it, and 0 is
		/// written when it is unset.
		/// </summary>
		[JsonProperty("fileSize", NullValueHandling = NullValueHandling.Ignore)]
		public long FileSize { get; set; }

		[JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
		public string Message { get; set; }
	}
}
