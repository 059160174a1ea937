namespace CydeTec.Model.Data
{
    /// <summary>
    /// Supplies the ids and tables an item depends on.
    /// </summary>
    public interface IProvideDependencies
    {
        /// <summary>
        /// Gets 'IDs' and database tables involved in this action.
        /// </summary>
        /// <returns>The IDs and associated tables for this action.</returns>
        Dependencies GetDependencies();
    }
}
