/*
 * Supplies the quarantine location as a Location, or all quarantine locations as a map from int to
 * string.
 */
using CydeTec.Model.Topology;
using System.Collections.Generic;

namespace CydeTec.Model.Providers.Actions
{
    /// <summary>
    /// Retrieves the quarantine location
    /// </summary>
    public interface IQuarantineLocationProvider
    {
        Location GetQuarantineLocation();
        Dictionary<int, string> GetQuarantineLocations();
    }
}
