using CydeTec.Core.Permissions;
using System.Collections.Generic;
using System.Security.Permissions;

namespace CydeTec.Model.Services.DataCleansing
{
    /// <summary>
    /// Defines what should be provided as one of the AN DB cleanup services.
    /// </summary>
    public interface IDataCleansingService
    {
        /// <summary>
        /// Both operations return a collection of messages about the work performed.
        /// </summary>
        IEnumerable<string> PerformCleanUp();

        IEnumerable<string> OptimiseDatabase();
    }
}
