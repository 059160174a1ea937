using System.Collections.Generic;
using CydeTec.Model.StorageTiering;

namespace CydeTec.Model.Data.StorageTiering
{
    /// <summary>
    /// GetInheritedTier returns null when no tier is inherited. Save and Delete also cover
    /// thresholds and container links.
    /// </summary>
    public interface IStorageTierRepository
    {
        /// <summary>
        /// Returns a list of storage tiers
        /// </summary>
        /// <returns></returns>
        IEnumerable<StorageTier> Get();

        /// <summary>
        /// Returns a storage tier with given id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        StorageTier GetById(int id);

        /// <summary>
        /// Returns the correct container for the given container id, or null if nothing inherited
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns></returns>
        StorageTier GetInheritedTier(int containerId);

        /// <summary>
        /// Returns the default storage tier
        /// </summary>
        /// <returns></returns>
        StorageTier GetDefault();

        /// <summary>
        /// Saves a new storage tier along with it's threshold and container associations
        /// </summary>
        /// <param name="tier"></param>
        void Save( StorageTier tier );

        /// <summary>
        /// Removes a storage tier, associated thresholds and container associations
        /// </summary>
        /// <param name="ids"></param>
        void Delete(IEnumerable<int> ids);
    }
}
