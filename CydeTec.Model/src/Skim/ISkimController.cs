using CydeTec.ConnectorsFramework;
using CydeTec.Core;
using CydeTec.Model.Configuration;
using CydeTec.Model.MetaData;
using System.Collections.Generic;

namespace CydeTec.Model.Skim
{
    /// <summary>
    ///     Contract for a Skim controller
    /// </summary>
    public interface ISkimController : IReportProgress
    {
        /// <summary>
        /// Has a setter so the caller can supply or read back the statistics object for the current
        /// run.
        /// </summary>
        ISkimStatistics CurrentSkimStatistics { get; set; }

        /// <summary>
        /// Sets the connector used by later Skim calls, so it should be set before a skim starts.
        /// </summary>
        void SetConnector(IConnector connector);

        /// <summary>
        /// Execute a resource skim at a specified location
        /// </summary>
        /// <param name="location">Start location</param>
        /// <param name="type">Type of skim to be executed</param>
        void Skim(string location, string type);

        /// <summary>
        /// Execute a resource skim at a specified location
        /// </summary>
        /// <param name="location">Start location</param>
        /// <param name="type">Type of skim to be executed</param>
        void Skim(string location, SkimType type);

        /// <summary>
        /// Execute a resource skim at a specified location
        /// </summary>
        /// <param name="location">Start location</param>
        /// <param name="type">Type of skim to be executed</param>
        /// <param name="repositoryRules"></param>
        /// <param name="settings"></param>
        /// <param name="ignoredLocations"></param>
        void Skim(string location, SkimType type, IEnumerable<ExtractionRule> repositoryRules, ISettingsPackage settings, IEnumerable<string> ignoredLocations);

        /// <summary>
        ///     If an operation is currently running then cancel that operation
        /// </summary>
        void CancelSkim();

        /// <summary>
        /// Whether the operation has been cancelled
        /// </summary>
        bool Cancelled { get; }
    }
}
