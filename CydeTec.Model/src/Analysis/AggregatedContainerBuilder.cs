/*
 * Creates AggregatedContainer objects, whose constructor is internal, from a flat argument list.
 * Only id, path and connector are passed through Guard checks before every value is copied onto
 * its property.
 */
using System;
using CydeTec.Core;

namespace CydeTec.Model.Analysis
{
    public static class AggregatedContainerBuilder
    {
        public static AggregatedContainer Build(int parentId, int id, Uri path, string folderName,
            string connector, long size, long totalSize, int files, int totalFiles, 
            int totalFolders, int matchedPercentageFiles, int matchedPercentageSize, string owner)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.NotNull(() => path, path);
            Guard.ArgumentNullOrEmpty(connector, "connector");

            // The size and files arguments fill MatchedSize and MatchedFiles, not the totals. Both
            // percentages are stored exactly as passed and are never computed from the counts
            // here.
            return new AggregatedContainer()
            {                
                ParentId = parentId,
                Id = id,
                Path = path,
                FolderName = folderName,
                ConnectorName = connector,
                MatchedFiles = files,
                MatchedSize = size,
                TotalSize = totalSize,
                TotalFolders = totalFolders,
                MatchedPercentageFiles = matchedPercentageFiles,
                MatchedPercentageSize = matchedPercentageSize,
                TotalFiles = totalFiles,
                Owner = owner
            };
        }
    }
}
