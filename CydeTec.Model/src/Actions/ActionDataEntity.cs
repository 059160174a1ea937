/*
 * Serializable per-file record for an action, holding the file's location and an optional retained
 * resource. A file inside an archive is recognised by the ".zip#" marker in Path.
 * ContainedArchivePath and PathInArchive split Path at that marker and throw when it is absent.
 * Full display paths are built through an injected IPathUtils. Equality and hashing depend on Id
 * alone.
 */
using System;
using CydeTec.Core.StringUtils;
using CydeTec.ConnectorsFramework;

namespace CydeTec.Model.Actions
{
	[Serializable]
	public class ActionDataEntity
	{
		public int Id { get; set; }

		public string Path { get; set; }

		public string FileName { get; set; }

		public int Parent { get; set; }

		public int? RetainedResourceId { get; set; }

		public int? RetainedResourceParentRid { get; set; }

		public string RetainedResourcePath { get; set; }

		public string RetainedResourceFileName { get; set; }

		public string RetainedResourceConnectorName { get; set; }

		public string Selection { get; set; }

		public bool SelectedAction { get; set; }

		public IConnectorCredential AccessCredentials { get; set; }

		public string ConnectorName { get; set; }

		public string MetadataValue { get; set; }

		public int ContextId { get; set; } 

		public long Size { get; set; }

		private const string ZipFileIdentifier = ".zip#";

		public bool IsInArchive
		{
			get
			{
				return (Path.IndexOf(ZipFileIdentifier, StringComparison.InvariantCultureIgnoreCase) >= 0);
			}
		}

		public string ContainedArchivePath
		{
			get
			{
				int indexOfArchiveRoot = Path.IndexOf(ZipFileIdentifier, StringComparison.InvariantCultureIgnoreCase);
				if(indexOfArchiveRoot < 0)
					throw new InvalidOperationException("This File is not archive. Use IsInArchive Property to avoid this exception.");

				// Adding 4 keeps ".zip" and drops "#". For "C:\a\b.zip#x\y" this returns
				// "C:\a\b.zip".
				return Path.Substring(0, indexOfArchiveRoot + 4);
			}
		}

		public string PathInArchive
		{
			get
			{
				int indexOfArchiveRoot = Path.IndexOf(ZipFileIdentifier, StringComparison.InvariantCultureIgnoreCase);
				if(indexOfArchiveRoot < 0)
					throw new InvalidOperationException("This File is not archive. Use IsInArchive Property to avoid this exception.");

				// Adding 5 skips the whole marker. For "C:\a\b.zip#x\y" this returns "x\y".
				return Path.Substring(indexOfArchiveRoot + 5);
			}
		}

		public string FilePath
		{
			get
			{
				// Only the entity's own path passes the archive flag; RetainedResourceFilePath
				// always goes through CombinePath.
				return GetFullPath(Path, FileName, IsInArchive);
			}
		}

		public string RetainedResourceFilePath
		{
			get
			{
				if(RetainedResourcePath == null)
					return null;

				return GetFullPath(RetainedResourcePath, RetainedResourceFileName);
			}
		}

		private string GetFullPath(string folderPath, string filename, bool isInArchive = false)
		{
			//Archive file names already have the ".zip#" string in them etc., so they must be added manually
			string fullPath;
			// With folder "C:\a\b.zip#" and file "c.txt" the result is "C:\a\b.zip#c.txt",
			// bypassing CombinePath; both branches then pass through GetDisplay.
			if (isInArchive && folderPath.EndsWith(ZipFileIdentifier, StringComparison.InvariantCultureIgnoreCase))
			{
				fullPath = folderPath + filename;
			}
			else
			{
				fullPath = PathUtils.CombinePath(folderPath, filename);
			}

			return PathUtils.GetDisplay(fullPath);
		}

		public string DecodedFileName
		{
			get
			{
				return UriString.Decode(this.FileName, false);
			}
		}

		public bool CreateShortCutToRetainedFile
		{
			get
			{
				// Both null and -1 mean there is no retained resource to link to.
				return RetainedResourceId != null && RetainedResourceId != -1;
			}
		}

		/// <summary>
		/// This class never sets it; it must be assigned before FilePath or
		/// RetainedResourceFilePath is read.
		/// </summary>
		public IPathUtils PathUtils{ get; set;} 

		public override bool Equals(object obj)
		{
			return obj is ActionDataEntity && this.Equals(obj as ActionDataEntity);
		}

		public bool Equals(ActionDataEntity other)
		{
			// Entities with the same Id are equal even when their paths differ, which keeps this
			// consistent with GetHashCode.
			return this.Id == other.Id;
		}

		public override int GetHashCode()
		{
			return this.Id.GetHashCode();
		}
	}
}
