namespace CydeTec.Model.Data.DbModel
{
    /// <summary>
    /// This class provides an equivalent of the DBNull.Value, for saved view configurations
    /// </summary>
    public static class DbNullSavedViewConfiguration
    {
        /// <summary>
        /// Stands in for a missing configuration; int.MaxValue ids keep it from matching a real
        /// row.
        /// </summary>
        public static readonly DbSavedViewConfiguration Instance = new DbSavedViewConfiguration
        {
            ConfigurationId = int.MaxValue,
            ConfigurationName = "Configuration Not Available",
            TypeId = int.MaxValue,
            TypeName = "Deleted"
        };
    }

}
