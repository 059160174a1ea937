/*
 * Integer score term for a field's distinct matches: for a field named "File Owner", Name becomes
 * "Distinct File Owner" and UniqueName becomes "diversity_file_owner".
 */
using CydeTec.Model.MetaData;

namespace CydeTec.Model.Search
{
    public class FieldDistinctScoreSearchTerm : FieldScoreSearchTerm
    {
        private const string DistinctMatchesNameTemplate = "Distinct {0}";
        private const string DistinctMatchesUniqueNameTemplate = "diversity_{0}";
        
        public FieldDistinctScoreSearchTerm(FieldDefinition field) 
            : base(field, DistinctMatchesNameTemplate, DistinctMatchesUniqueNameTemplate)
        { }

        /// <summary>
        /// Gives the same unique name from a raw field name without creating a term.
        /// </summary>
        public static string GetUniqueName(string original)
        {
            return FieldSearchTerm.GetUniqueName(original, FieldDistinctScoreSearchTerm.DistinctMatchesUniqueNameTemplate);
        }
    }
}
