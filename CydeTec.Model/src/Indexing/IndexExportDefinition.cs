/*
 * Holds a single export flag, set once in the constructor, and serializes it to JSON with
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace CydeTec.Model.Indexing
{
	/// <summary>
	/// Describes the index export process.
	/// </summary>
	public class IndexExportDefinition
	{
		public IndexExportDefinition(bool isFullExport)
		{
			IsFullExport = isFullExport;
		}

		public bool IsFullExport { get; private set; }

		public string ToJson()
		{
			// The default serializer writes the public property, so true gives
			// {"IsFullExport":true}.
			return JsonConvert.SerializeObject(this);
		}
	}
}
