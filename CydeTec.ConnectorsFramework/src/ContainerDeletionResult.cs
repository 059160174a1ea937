/*
 * Outcomes of deleting a container; zero is the unset Unknown value.
 */
namespace CydeTec.ConnectorsFramework
{
    public enum ContainerDeletionResult
    {
        Unknown = 0,
        Success = 1,
        UnexpectedError = 2,
        NotAllowed = 3
    }
}
