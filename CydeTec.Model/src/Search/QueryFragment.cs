using System;
using System.Collections.Generic;

namespace CydeTec.Model.Search
{
    /// <summary>
    /// A portion of an overall query that is made up of clauses and operations.
    /// </summary>
    /// <remarks>
    /// For example, if I need to encapsulate more than one entity which have a single
    /// association with a query result (a value with a set of matching files, for example),
    /// I'll need to join a query fragment to the result using a collection.
    /// <para>
    /// Similarly, if the needs here are more complex.  For example, I need to execute a query
    /// to get a list of terms, but then perform subsequent searches to see the counts for
    /// folder and files then I can use the query fragment to collect the subsequent searches
    /// together while still maing them linked to the overall parent query.
    /// </para>
    /// </remarks>
    public class QueryFragment
    {
        /// <summary>
        /// The child list starts empty, so adding fragments never needs a null check.
        /// </summary>
        public QueryFragment()
        {
            QueryFragments = new List<QueryFragment>();
        }

        public QueryFragment(string query)
            : this()
        {
            Query = query;
        }

        /// <summary>
        /// Gets and sets the query text making up this part of the overall query.
        /// </summary>
        public string Query { get; set; }

        /// <summary>
        /// Gets and sets the amount of time it took to execute this portion of the query.
        /// </summary>
        public TimeSpan ExecutionTime { get; set; }

        /// <summary>
        /// Gets and sets the total number of results obtained from the execution of this portion of the query.
        /// </summary>
        public int TotalResults { get; set; }

        /// <summary>
        /// Gets and sets the query fragments which are no more specialised that this query that need
        /// to me traversed such that we can find out specifics.
        /// </summary>
        public List<QueryFragment> QueryFragments { get; set; }

        /// <summary>
        /// Gets and sets up a place to put comments on a result.
        /// </summary>
        /// <remarks>
        /// If the reason why something did not happen is because XYZ validation step
        /// threw a wobbner, xyz set the text in here to inform everyone.
        /// </remarks>
        public string Notes { get; set; }
    }
}
