using CydeTec.Core;

using Newtonsoft.Json;

namespace CydeTec.Model.Indexing
{
	/// <summary>
	/// Describes an index import from a zip file.
	/// </summary>
	public class IndexImportDefinition
	{
		public IndexImportDefinition(string zipImportFilePath)
		{
			// An empty or null path is rejected here, so ZipImportFilePath always holds text.
			Guard.NotNullOrEmpty(() => zipImportFilePath, zipImportFilePath);
			ZipImportFilePath = zipImportFilePath;
		}

		public string ZipImportFilePath { get; private set; }

		public string ToJson()
		{
			return JsonConvert.SerializeObject(this);
		}
	}
}
