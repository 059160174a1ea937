namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// The account a connector works as.
    /// </summary>
    public interface IConnectorCredential
    {
        string UserName { get; }

        string Password { get; }
    }
}
