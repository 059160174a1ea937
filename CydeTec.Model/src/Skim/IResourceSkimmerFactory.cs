using CydeTec.ConnectorsFramework;
using CydeTec.Model.Configuration;
using CydeTec.Model.MetaData;
using System.Collections.Generic;

namespace CydeTec.Model.Skim
{
    /// <summary>
    /// Defines the behaviour for a resource skimmer creation class
    /// </summary>
    public interface IResourceSkimmerFactory
    {
        /// <summary>
        /// Creates a new resource skimmer
        /// </summary>
        /// <param name="type">Type of skimmer to create: "Regular" or "UltraLight"</param>
        /// <param name="settings">Settings used in the skimmer creation</param>
        /// <param name="ignoredLocations">Locations that should be treated as ignored</param>
        /// <param name="connector">Connector used to interact with the host system</param>
        /// <returns>New resource skimmer</returns>
        IResourceSkimmer CreateSkimmer(string type, ISettingsPackage settings, IEnumerable<string> ignoredLocations, IConnector connector);

        /// <summary>
        /// Creates a new resource skimmer
        /// </summary>
        /// <param name="type">Type of skimmer to create: Invalid, Regular, UltraLightOnlyNetwork or UltraLightWithFolders</param>
        /// <param name="repositoryRules"></param>
        /// <param name="settings">Settings used in the skimmer creation</param>
        /// <param name="ignoredLocations">Locations that should be treated as ignored</param>
        /// <param name="connector">Connector used to interact with the host system</param>
        /// <returns>New resource skimmer</returns>
        IResourceSkimmer CreateSkimmer(SkimType type, IEnumerable<ExtractionRule> repositoryRules, ISettingsPackage settings, IEnumerable<string> ignoredLocations, IConnector connector);
    }
}
