namespace CydeTec.Model.Security
{
    /// <summary>
    /// Identifies the type of security principals that can be assigned some form of 
    /// access within AN or on data.
    /// </summary>
    public enum PrincipalType
    {
        /// <summary>
        /// Values are explicit, so stored numbers do not depend on member order.
        /// </summary>
        Uninitialized = 0,
        User = 1,
        Group = 2
    }
}
