/*
 * Carries the columns an action's output should include: basic metadata properties, calculated
 * field ids, and whether total and distinct match scores are added.
 */
using CydeTec.Model.MetaData;
using System.Collections.Generic;

namespace CydeTec.Model.Actions.Dto
{
    public class ActionColumnFilterDto
    {
        public IEnumerable<BasicMetadataProperties> BasicMetadata { get; set; }

        public IEnumerable<int> CalculatedFields { get; set; }

        public bool IncludeTotalMatchScores { get; set; }

        public bool IncludeDistinctMatchScores { get; set; }
    }
}
