using System.ComponentModel;

namespace CydeTec.Model.Data.Taxonomy.CoverageResponse
{
    /// <summary>
    /// Outcome of a taxonomy coverage run. The error members are distinct bits, from 2 to 8.
    /// </summary>
    public enum TaxonomyCoverageStatus
    {
        /// <summary>
        /// Zero is kept apart from Ok, so a default-initialised value never reads as success.
        /// </summary>
        Uninitialized = 0, //unknown (non-zero value guard against accidental initialisation as OK)
        Ok = 1,
        /// <summary>
        /// Starts the bit sequence at 2, because 1 is already taken by Ok.
        /// </summary>
        [Description("Taxonomy Format Error")]      TaxonomyFormatError = 1 << 1,     //could not parse taxonomy
        [Description("Invalid Query Format")]       InvalidQueryStringFormat = 1 << 2,//invalid search query format
        [Description("Taxonomy Result Error")]      TaxonomyResultError = 1 << 3      //error reading the query results

    }
}
