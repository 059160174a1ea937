/*
 * Anything that exposes a read-only numeric identifier and name.
 */
namespace CydeTec.Model.CredentialManagement
{
    public interface ISecurable
    {
        int Id { get; }
        string Name { get;  }
    }
}
