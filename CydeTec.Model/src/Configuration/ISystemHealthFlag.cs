/*
 * A typed health check that reports a status message alongside its boolean result.
 */
namespace CydeTec.Model.Configuration
{
    public interface ISystemHealthFlag
    {
        SystemHealthFlagType Type { get; }
        string StatusMessage { get; }
        bool CheckHealth();
    }
}
