/*
 * Base class for search terms tied to a FieldDefinition; its static GetUniqueName turns field
 * names into the unique names used by the derived terms.
 */
using CydeTec.Model.MetaData;

namespace CydeTec.Model.Search
{
    public abstract class FieldSearchTerm : SearchTerm
    {
        protected FieldSearchTerm(SearchTermType searchTermType)
            : base(searchTermType)
        { }

        /// <summary>
        /// Gets the field being represented by this search term.
        /// </summary>
        public FieldDefinition Field { get; protected set; }

        public static string GetUniqueName(string original, string template = null)
        {
            // Trims, replaces spaces with underscores and lowercases; " Credit Card " becomes
            // "credit_card", and the template "intensity_{0}" then gives "intensity_credit_card".
            // A null original throws.
            var name = original.Trim().Replace(" ", "_").ToLower();

            if (!string.IsNullOrWhiteSpace(template))
            {
                return string.Format(template, name);
            }
            return name;
        }
    }

}
