/*
 * Integer score term for a field's total matches: for a field named "File Owner", Name becomes
 * "Total Matches File Owner" and UniqueName becomes "intensity_file_owner".
 */
using CydeTec.Model.MetaData;

namespace CydeTec.Model.Search
{
    public class FieldTotalScoreSearchTerm : FieldScoreSearchTerm
    {
        private const string TotalMatchesNameTemplate = "Total Matches {0}";
        private const string TotalMatchesUniqueNameTemplate = "intensity_{0}";

        public FieldTotalScoreSearchTerm(FieldDefinition field) 
            : base(field, TotalMatchesNameTemplate, TotalMatchesUniqueNameTemplate)
        { }

        /// <summary>
        /// Gives the same unique name from a raw field name without creating a term.
        /// </summary>
        public static string GetUniqueName(string original)
        {
            return FieldSearchTerm.GetUniqueName(original, FieldTotalScoreSearchTerm.TotalMatchesUniqueNameTemplate);
        }
    }
}
