using System;

namespace CydeTec.Model.Data.Search.Response
{
    /// <summary>
    /// Populate Indexes Service result
    /// </summary>
    public enum PopulateIndexStatus
    {
        ///<summary>
        /// Index population was done OK
        /// </summary>
        OK = 0,

        ///<summary>
        /// General Error occured when indexing population
        /// </summary>
        GENERAL_ERROR = 1
    }
}
