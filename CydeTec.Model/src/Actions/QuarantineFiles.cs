/*
 * Says whether files are quarantined. None is 1, so Quarantine is implicitly 2.
 */
namespace CydeTec.Model.Actions
{
    public enum QuarantineFiles
    {
        None = 1,

        Quarantine
    }
}
