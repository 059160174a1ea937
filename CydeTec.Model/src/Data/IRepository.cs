namespace CydeTec.Model.Data
{
    /// <summary>
    /// Connection and transaction control; the connection should be opened before beginning a
    /// transaction.
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// Opens the connection.
        /// </summary>
        void OpenConnection();

        /// <summary>
        /// Closes the connection.
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Begins the transaction.
        /// </summary>
        void BeginTransaction();

        /// <summary>
        /// Commits the transaction.
        /// </summary>
        void CommitTransaction();

        /// <summary>
        /// Rollbacks the transaction.
        /// </summary>
        void RollbackTransaction();
    }
}
