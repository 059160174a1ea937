/*
 * Factory methods for the four AnalysisTerm subclasses, whose constructors are internal; each
 * method runs Guard checks on its name and counts, then sets the properties.
 */
using CydeTec.Core;
namespace CydeTec.Model.Analysis
{
    public static class AnalysisTermBuilder
    {
        public static ThemeAnalysisTerm BuildThemeTerm(string name, int count)
        {
            Guard.ArgumentNullOrEmpty(name, "name");
            Guard.ArgumentNegative(count, "count");

            return new ThemeAnalysisTerm()
            {
                Name = name,
                Count = count
            };
        }

        /// <summary>
        /// Unlike the other builders, this one also checks id, using the same negative-value guard
        /// that is applied to count.
        /// </summary>
        public static MetadataAnalysisTerm BuildMetadataTerm(int id, string name, int count)
        {
            Guard.ArgumentNegative(id, "id");
            Guard.ArgumentNullOrEmpty(name, "name");
            Guard.ArgumentNegative(count, "count");

            return new MetadataAnalysisTerm()
            {
                Id = id,
                Name = name,
                Count = count
            };
        }

        /// <summary>
        /// FileCount is checked and stored separately from Count; both go through the same
        /// negative-value guard.
        /// </summary>
        public static FolderAnalysisTerm BuildFolderTerm(string name, int count, int fileCount)
        {
            Guard.ArgumentNullOrEmpty(name, "name");
            Guard.ArgumentNegative(count, "count");
            Guard.ArgumentNegative(fileCount, "fileCount");

            return new FolderAnalysisTerm()
            {
                Name = name,
                Count = count,
                FileCount = fileCount
            };
        }

        /// <summary>
        /// name goes through Guard.ArgumentNull instead of the ArgumentNullOrEmpty check that the
        /// other three builders use.
        /// </summary>
        public static MetadataAnalysisValue BuildMetadataValue(string name, int count)
        {
            Guard.ArgumentNull(name, "name");
            Guard.ArgumentNegative(count, "count");

            return new MetadataAnalysisValue()
            {
                Name = name,
                Count = count
            };
        }
    }
}
