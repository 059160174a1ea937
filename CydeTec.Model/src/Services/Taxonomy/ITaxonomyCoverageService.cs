/*
 * Analyzes classification coverage for a set of container ids, paged by pageSize. The taxonomy is
 * given either by name or as a structure with a facet list.
 */
using System.Collections.Generic;
using CydeTec.Model.Data.Taxonomy;
using CydeTec.Model.Data.Taxonomy.CoverageResponse;

namespace CydeTec.Model.Services.Taxonomy
{
    public interface ITaxonomyCoverageService
    {
        ClassificationCoverageResult AnalyzeCoverage(int[] containerIds, string taxonomyName, string securityString, int pageSize);

        ClassificationCoverageResult AnalyzeCoverage(int[] containerIds, Model.Data.Taxonomy.Taxonomy classificationStructure, IEnumerable<string> facetList, string securityString, int pageSize);
    }

}
