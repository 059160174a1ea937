namespace CydeTec.Model.Data.DataBaseManagement
{
	/// <summary>
	/// CollectGarbage takes a time limit in seconds for the cleanup run.
	/// </summary>
	public interface IDataCleansingRepository
	{
        /// <summary>
        /// Runs the sp_updatestats command against the archive database
        /// </summary>
        void OptimizeIndexes();

        /// <summary>
        /// Gets the cleanup string from the database and runs it if it is not null
        /// </summary>
        void CollectGarbage(int maxSeconds);

        /// <summary>
        /// Cleans up the database of records older than 30 days
        /// </summary>
        void CleanupElmah();
    }
}
