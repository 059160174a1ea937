using System;
using System.Collections.Generic;
using CydeTec.ConnectorsFramework;
using CydeTec.Model.MetaData;

namespace CydeTec.Model.Skim
{
    /// <summary>
    /// Walks a location tree and feeds resources into an IResourceCache. It must be set up with
    /// Initialise before Skim is called.
    /// </summary>
    public interface IResourceSkimmer : IDisposable
    {
        /// <summary>
        /// Read-only here; the statistics object comes in through Initialise.
        /// </summary>
        ISkimStatistics Statistics { get; }

        /// <summary>
        /// Execute the resource skim
        /// </summary>
        /// <param name="location">Starting point for the resource skim</param>
        void Skim(string location);

        /// <summary>
        /// Whether archives are opened as containers during the skim.
        /// </summary>
        bool ProcessArchives { set; get; }

        /// <summary>
        /// Cancel the current skim operation, if one has been started
        /// </summary>
        void CancelSkim();

        /// <summary>
        /// Whether file owner details are fetched, which costs an extra lookup per file.
        /// </summary>
        bool RetrieveFileOwner { set; get; }

        /// <summary>
        /// Whether administrative shares are included when enumerating a server.
        /// </summary>
        bool IncludeAdminShares { set; get; }

        /// <summary>
        /// Extraction rules passed on when files are added to the cache.
        /// </summary>
        IEnumerable<ExtractionRule> RepositoryRules { set; get; }

        /// <summary>
        /// Binds the cache and statistics that the skim writes into; call this before Skim.
        /// </summary>
        void Initialise(IResourceCache resourceCache, ISkimStatistics statistics);
    }
}
