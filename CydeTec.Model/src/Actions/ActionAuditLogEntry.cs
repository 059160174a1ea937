/*
 * Records one operation applied to a resource as a JSON object through Newtonsoft attributes. The
 * constructor requires a non-empty operation and guards that at least one of originalResource or
 * originalFile is supplied. Optional fields that are null are left out of the serialized output.
 */
using CydeTec.Core;
using Newtonsoft.Json;

namespace CydeTec.Model.Actions
{
	[JsonObject]
	public class ActionAuditLogEntry
	{
		public ActionAuditLogEntry(string operation, string originalResource, string createdResource = null, string originalFile = null)
		{
			Guard.ArgumentNullOrEmpty(operation, "operation");
			Guard.EitherOrArgumentsRequired(originalFile, originalResource, "originalFile", "originalResource");
			// originalResource wins when both are given; originalFile only fills in when
			// originalResource is null.
			OriginalResource = originalResource ?? originalFile;
			Operation = operation;
			// The createdResource argument is stored in CreatedFile; the other optional fields are
			// only set through their setters.
			CreatedFile = createdResource;
		}

		[JsonProperty]
		public string Operation { get; set; }

		[JsonProperty]
		public string OriginalResource { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string CreatedFile { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string RetainedMasterFile { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string OriginalAction { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ShortcutFile { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string Metadata { get; set; }
	}
}
