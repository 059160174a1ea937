/*
 * Says whether a conditional analysis filter includes or excludes; Uninitialized is the zero
 * default.
 */
namespace CydeTec.Model.Indexing
{
    public enum ConditionalAnalysisFilterType
    {
        Uninitialized,
        Include,
        Exclude
    }
}
