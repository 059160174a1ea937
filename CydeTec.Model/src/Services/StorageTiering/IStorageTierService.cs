/*
 * Declares storage tier access, with every operation in a synchronous and a Task-returning form.
 * The operations are listing, lookup by id, the default tier, the tier a container inherits, name
 * uniqueness, saving and deleting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CydeTec.Model.StorageTiering;

namespace CydeTec.Model.Services.StorageTiering
{
    public interface IStorageTierService
    {
        IEnumerable<StorageTier> Get();

        Task<IEnumerable<StorageTier>> GetAsync();

        StorageTier GetById(int id);

        Task<StorageTier> GetByIdAsync(int id);

        StorageTier GetDefault();

        Task<StorageTier> GetDefaultAsync();

        StorageTier GetInheritedTier(int containerId);

        Task<StorageTier> GetInheritedTierAsync(int containerId);

        /// <summary>
        /// The name comes before the id here.
        /// </summary>
        bool IsNameUnique(string name, int id);

        Task<bool> IsNameUniqueAsync(string name, int id);

        void Save(StorageTier tier);

        Task SaveAsync(StorageTier tier);

        void Delete(IEnumerable<int> ids);

        Task DeleteAsync(IEnumerable<int> ids);
    }
}
