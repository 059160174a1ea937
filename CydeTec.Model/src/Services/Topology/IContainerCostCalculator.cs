/*
 * Calculates a container's cost from its id, either synchronously or as a Task.
 */
using System.Threading.Tasks;
using CydeTec.Model.StorageTiering;

namespace CydeTec.Model.Services.Topology
{
    public interface IContainerCostCalculator
    {
        ContainerCost Calculate(int containerId);

        Task<ContainerCost> CalculateAsync(int containerId);
    }
}
