/*
 * Kinds of credential, numbered implicitly from NotInitialized at 0 to the last member at 3.
 */
namespace CydeTec.Model.CredentialManagement
{
    public enum CredentialType
    {
        NotInitialized,
        UsernameAndPassword,
        Certificate,
        CyberArkAIM
    }
}
