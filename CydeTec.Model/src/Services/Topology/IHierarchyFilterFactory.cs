/*
 * Builds an IHierarchyFilter from a filter name and an optional show-all flag.
 */
namespace CydeTec.Model.Services.Topology
{
    public interface IHierarchyFilterFactory
    {
        IHierarchyFilter Create(string filterName, bool showAll = false);
    }
}
