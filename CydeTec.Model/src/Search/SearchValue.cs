/*
 * Base class pairing a SearchTerm with one value string; subclasses add counts.
 */
namespace CydeTec.Model.Search
{
    public abstract class SearchValue
    {
        public SearchTerm Term { get; set; }

        public string Value { get; set; }
    }
}
